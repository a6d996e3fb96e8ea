/*
 * Saves the column layout of a WPF DataGrid as report configuration XML, and lets the user build
 * up to five computed formula columns for that report. GetXElementForReportLayout snapshots the
 * grid's columns through DataGridLayoutSavingProcess and writes those that differ from their
 * design settings into a ReportConfiguration element. Adding a formula starts in btnAdd_Click_1,
 * which validates the typed expression and tokenizes it into the shared strList field. XEleList
 * then reduces those tokens into FormulaData XML in formulaXElement, and FinalXElementPreparation
 * merges that into storedFormulaXEle. ExistingFormulasBinding redraws the stored formulas in
 * read-only slots, while the new formula also becomes a row of bodyDataSource bound to
 * dgConfiguration.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using TalleTor.DataModel;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using GarlaRex;


namespace RalbeFen.Tools
{
    public partial class DevExpressReportConfigurationWithHeader : UserControl
    {
        /// <summary>
        /// Builds a ReportConfiguration element tagged with the menu item id and the logged-in role
        /// id, with one Data child per qualifying column under ReportData; ReportData is attached
        /// only when at least one column qualifies.
        /// </summary>
        public XElement GetXElementForReportLayout(DataGrid dg, int reportId)
        {

            List<string> columns = new List<string>();
            List<string> Qtycolumns = new List<string>();
            //Create XElement having all datagrid columns information
            XElement xEle = new XElement("ReportConfiguration", new XAttribute("MenuItemId", reportId), new XAttribute("UserRoleId", LoginUserSession._userRoleId));
            XElement xEle2 = new XElement("ReportData");
            // i is the 1-based RNo written on each emitted Data element; it advances only for
            // columns that pass the filter, so RNo values stay consecutive even when columns are
            // skipped.
            int i = 0;
            //normal datagridsaving with bounded data
            ObservableCollection<DevExpReportConfigurationData> data = DataGridLayoutSavingProcess(dg);
            foreach (var dtObj in data)
            {
                if (i < data.Count)
                {
                    if (dtObj.ConfigTypeId == 0)
                    {
                        // A ConfigTypeId 0 column is skipped when it has no custom caption, keeps
                        // its design width, is visible and sits at its recorded position
                        // (RNoPosition -1); any one difference, or a move, keeps it. Example:
                        // caption empty, widths 100 and 100, visible, RNoPosition -1 is dropped;
                        // the same column widened to 120 is written.
                        if (!(string.IsNullOrEmpty(dtObj.Caption) && dtObj.DesignWidth == dtObj.Width && !dtObj.IsHidden) || dtObj.RNoPosition > -1)
                        {
                            i++;
                            // Widths and the IsHidden flag are written as integers, so IsHidden
                            // appears as 0 or 1.
                            XElement newXEle2 = new XElement("Data", new XAttribute("RNo", i), new XAttribute("ConfigTypeId", dtObj.ConfigTypeId), new XAttribute("RNoPosition", dtObj.RNoPosition), new XAttribute("ColumnName", dtObj.ColumnName), new XAttribute("BindingMember", dtObj.BindingMember), new XAttribute("Caption", dtObj.Caption), new XAttribute("DesignWidth", Convert.ToInt32(dtObj.DesignWidth)), new XAttribute("Width", Convert.ToInt32(dtObj.Width)), new XAttribute("IsHidden", Convert.ToInt32(dtObj.IsHidden)));

                            xEle2.Add(newXEle2);
                        }
                    }
                    else if (dtObj.ConfigTypeId == 1)
                    {
                        // For ConfigTypeId 1 the skip test uses IsHidden rather than !IsHidden:
                        // such a column is dropped only when it has no custom caption, keeps its
                        // design width and is hidden, unless it was moved. Columns with any other
                        // ConfigTypeId are not written.
                        if (!(string.IsNullOrEmpty(dtObj.Caption) && dtObj.DesignWidth == dtObj.Width && dtObj.IsHidden) || dtObj.RNoPosition > -1)
                        {
                            i++;
                            XElement newXEle2 = new XElement("Data", new XAttribute("RNo", i), new XAttribute("ConfigTypeId", dtObj.ConfigTypeId), new XAttribute("RNoPosition", dtObj.RNoPosition), new XAttribute("ColumnName", dtObj.ColumnName), new XAttribute("BindingMember", dtObj.BindingMember), new XAttribute("Caption", dtObj.Caption), new XAttribute("DesignWidth", Convert.ToInt32(dtObj.DesignWidth)), new XAttribute("Width", Convert.ToInt32(dtObj.Width)), new XAttribute("IsHidden", Convert.ToInt32(dtObj.IsHidden)));

                            xEle2.Add(newXEle2);
                        }
                    }
                }
            }
            if (xEle2.HasElements)
            {
                xEle.Add(xEle2);
            }
            // The returned element replaces xEle, so whatever GetGroupByColXEle adds or rebuilds
            // is what the caller receives.
            xEle = GetGroupByColXEle(columns, Qtycolumns, xEle);
            
            return xEle;
        }

        /// <summary>
        /// Snapshots each grid column with a non-zero width into a DevExpReportConfigurationData
        /// row, storing the new collection in the class's list field and also returning it.
        /// </summary>
        private ObservableCollection<DevExpReportConfigurationData> DataGridLayoutSavingProcess(DataGrid dg)
        {
             list = new ObservableCollection<DevExpReportConfigurationData>();

            // The foreach casts each column to EntryDataGridTextColumn, so a column of an
            // unrelated type would throw InvalidCastException here.
            foreach (EntryDataGridTextColumn dgrdCol in dg.Columns)
            {
                // Zero-width columns are left out entirely, so they never reach the saved layout.
                if (dgrdCol.Width != 0)
                {
                    DevExpReportConfigurationData data = new DevExpReportConfigurationData();

                    // Qty, Rate and Amount column types mark the row as numeric.
                    if (dgrdCol is EntryDataGridQtyColumn || dgrdCol is EntryDataGridRateColumn || dgrdCol is EntryDataGridAmountColumn)
                    {
                        data.IsNumericCol = true;
                    }

                    data.BindingMember = dgrdCol.BindingMember;

                    // A caption is stored only when the header was renamed away from the design
                    // name; an empty caption means the header is unchanged, which the skip tests
                    // in GetXElementForReportLayout rely on.
                    if (dgrdCol.DesignName.ToString() != dgrdCol.Header.ToString())
                        data.Caption = dgrdCol.Header.ToString();
                    else
                        data.Caption = string.Empty;
                    data.ConfigTypeId = dgrdCol.ConfigTypeId;
                    data.ColumnName = dgrdCol.DesignName.ToString();
                    // Widths are rounded to whole units by Convert.ToInt32, which rounds halves to
                    // even: 120.5 becomes 120 and 121.5 becomes 122.
                    data.DesignWidth = Convert.ToInt32(Convert.ToDouble(dgrdCol.DesignWidth));
                    data.Width = Convert.ToInt32(Convert.ToDouble(dgrdCol.Width.Value));
                    // RNoPosition -1 means the column still sits at its recorded position;
                    // otherwise the current DisplayIndex is saved. Example: RNoPosition 3 with
                    // DisplayIndex 3 gives -1, and the same column dragged to DisplayIndex 1 gives
                    // 1.
                    if (dgrdCol.RNoPosition == dgrdCol.DisplayIndex)
                        data.RNoPosition = -1;
                    else
                        data.RNoPosition = dgrdCol.DisplayIndex;

                    // Both Hidden and Collapsed count as hidden.
                    if (dgrdCol.Visibility == Visibility.Visible)
                    {
                        data.IsHidden = false;
                    }
                    else
                    {
                        data.IsHidden = true;
                    }

                    list.Add(data);
                }
            }
            return list;
        }

        /// <summary>
        /// Validates the typed formula and tokenizes it into strList. If the parentheses balance,
        /// it turns the tokens into formula XML, adds a grid row for the new formula column and
        /// refreshes the stored formula slots.
        /// </summary>
        private void btnAdd_Click_1(object sender, RoutedEventArgs e)
        {
            // ColumnNameForLable also puts the next free Formula1 to Formula5 name into
            // lblFormulaAdd; false means all five are taken.
            if (ColumnNameForLable())
            {
                // The whole input is wrapped in one extra pair of parentheses, so the last operand
                // is flushed by a closing ')' and XEleList finds at least one group. Example:
                // Qty*Rate becomes (Qty*Rate).
                string text = "(" + txtFormulaAdd.Text + ")";
                strList = new List<string>();
                // Each '(' adds one entry and each ')' removes one; the list must be empty at the
                // end, and a ')' with nothing to remove is rejected at once.
                List<int> braces = new List<int>();//this list is for paranthesis  
                // prevOperator holds the previous character of any kind and drives all ordering
                // checks; bindingName collects the characters of the current operand until a
                // parenthesis or operator ends it.
                string prevOperator = string.Empty;
                string operater = string.Empty;
                string bindingName = string.Empty;
                bool isValReplace = false;
                // With no grid rows nothing is parsed, isValReplace stays false and the method
                // ends without any message.
                if (bodyDataSource.Count > 0)
                {
                    foreach (var c in text.ToArray())
                    {
                        if (c == '(')
                        {
                            // An opening parenthesis directly after ')' is rejected, so
                            // (Qty)(Rate) fails.
                            if (prevOperator == ")")
                            {
                                MessageBox.Show("Enter Valid Formula");
                                return;
                            }
                            braces.Add(1);
                            prevOperator = c.ToString();
                            // A pending operand right before '(' is validated and emitted ahead of
                            // the '(' token.
                            if (!string.IsNullOrEmpty(bindingName))
                            {
                                // An operand is accepted when it parses as a decimal, is one of
                                // the two date keywords, or equals the BindingMember of exactly
                                // one row in bodyDataSource (case-sensitive); zero or several
                                // matching rows reject it.
                                List<DevExpReportConfigurationData> list = bodyDataSource.Where(x => x.BindingMember.Equals(bindingName)).ToList();
                                decimal num;
                                if (decimal.TryParse(bindingName, out num))
                                    strList.Add(bindingName);
                                else if (bindingName == "DateTime.Now")//assuming as at date
                                {
                                    // DateTime.Now is replaced by today's date at midnight,
                                    // formatted with the current culture, so the stored token is a
                                    // date string rather than the keyword.
                                    DateTime dateValue;
                                    dateValue = DateTime.Now;
                                    dateValue = dateValue.Date;
                                    bindingName = dateValue.ToString();
                                    strList.Add(bindingName);
                                }
                                else if (bindingName == "AsAtDate")//assuming as at date
                                {
                                    // AsAtDate is kept as the keyword itself.
                                    strList.Add(bindingName);
                                }
                                else if (list != null && list.Count == 1)
                                    strList.Add(bindingName);
                                else
                                {
                                    MessageBox.Show("Enter Valid Column Name");
                                    return;
                                }
                                strList.Add(c.ToString());
                                bindingName = string.Empty;
                            }
                            else
                                strList.Add(c.ToString());
                        }
                        else if (c == ')')
                        {
                            // A ')' may not follow '(' or an operator, so () and (Qty+) are
                            // rejected.
                            if (prevOperator == "(" || (prevOperator == "+" || prevOperator == "-" || prevOperator == "*" || prevOperator == "/"))
                            {
                                MessageBox.Show("Enter Valid Formula");
                                return;
                            }
                            prevOperator = c.ToString();
                            // Every entry holds 1, so removing one entry just lowers the open
                            // count by one.
                            if (braces.Count > 0)
                                braces.Remove(1);
                            else
                            {
                                MessageBox.Show("Enter Valid Formula");
                                return;
                            }
                            if (!string.IsNullOrEmpty(bindingName))
                            {
                                List<DevExpReportConfigurationData> list = bodyDataSource.Where(x => x.BindingMember.Equals(bindingName)).ToList();
                                decimal num;
                                if (decimal.TryParse(bindingName, out num))
                                    strList.Add(bindingName);
                                else if (bindingName == "DateTime.Now")//assuming as at date
                                {
                                    DateTime dateValue;
                                    dateValue = DateTime.Now;
                                    dateValue = dateValue.Date;
                                    bindingName = dateValue.ToString();
                                    strList.Add(bindingName);
                                }
                                else if (bindingName == "AsAtDate")//assuming as at date
                                {
                                    strList.Add(bindingName);
                                }
                                else if (list != null && list.Count == 1)
                                    strList.Add(bindingName);
                                else
                                {
                                    MessageBox.Show("Enter Valid Column Name");
                                    return;
                                }
                                strList.Add(c.ToString());
                                bindingName = string.Empty;
                            }
                            else
                                strList.Add(c.ToString());
                        }
                        else if (c == '+' || c == '*' || c == '-' || c == '/')
                        {
                            // Minus is allowed after '(' as a sign and after operands, but never
                            // after another operator; the other operators are also refused right
                            // after '('. Example: (-5+Qty) passes, while Qty*-5 and *Qty fail.
                            if (c == '-')
                            {
                                if (prevOperator == "+" || prevOperator == "-" || prevOperator == "*" || prevOperator == "/")
                                {
                                    MessageBox.Show("Enter Valid Formula");
                                    return;
                                }
                            }
                            else if (prevOperator == "(" || (prevOperator == "+" || prevOperator == "-" || prevOperator == "*" || prevOperator == "/"))
                            {
                                MessageBox.Show("Enter Valid Formula");
                                return;
                            }
                            // A sign after '(' is not stored as an operator but prefixed onto the
                            // operand, so -5 becomes one token; a signed name such as -Qty is then
                            // looked up as a column and rejected.
                            if (prevOperator == "(" && c == '-')
                            {
                                bindingName = bindingName + c.ToString();
                            }
                            else
                                operater = c.ToString();

                            prevOperator = c.ToString();
                            // Flushes the pending operand before the operator, appending both
                            // together.
                            if (!string.IsNullOrEmpty(bindingName))
                            {
                                List<DevExpReportConfigurationData> list = bodyDataSource.Where(x => x.BindingMember.Equals(bindingName)).ToList();
                                decimal num;
                                if (decimal.TryParse(bindingName, out num))
                                {
                                    strList.Add(bindingName);
                                    strList.Add(operater);
                                    bindingName = string.Empty;
                                }
                                else if (bindingName == "DateTime.Now")//assuming as at date
                                {
                                    DateTime dateValue;
                                    dateValue = DateTime.Now;
                                    dateValue = dateValue.Date;
                                    bindingName = dateValue.ToString();
                                    strList.Add(bindingName);
                                    strList.Add(operater);
                                    bindingName = string.Empty;
                                }
                                else if (bindingName == "AsAtDate")//assuming as at date
                                {
                                    strList.Add(bindingName);
                                    strList.Add(operater);
                                    bindingName = string.Empty;
                                }
                                else if (list != null && list.Count == 1)
                                {
                                    strList.Add(bindingName);
                                    strList.Add(operater);
                                    bindingName = string.Empty;
                                }
                                else if (bindingName != ("-"))
                                {
                                    MessageBox.Show("Enter Valid Column Name");
                                    return;
                                }
                            }
                            else
                            {
                                // With no pending operand, as right after ')', only the operator
                                // is appended; for (Qty*Rate)+Amount this gives ')' then '+'.
                                strList.Add(operater);
                            }
                        }
                        else
                        {
                            // Any other character (digit, letter, '.') extends the current
                            // operand; an operand directly after ')' is rejected.
                            if (prevOperator == ")")
                            {
                                MessageBox.Show("Enter Valid Formula");
                                return;
                            }
                            bindingName = bindingName + c.ToString();
                            prevOperator = c.ToString();
                        }
                    }
                    // Reached only when every character passed its checks.
                    isValReplace = true;
                }
                //calculation of two nos and adding new elements to xelement.
                if (braces.Count == 0 & isValReplace)
                {
                    // With balanced parentheses, XEleList reduces strList into a FormulaData
                    // element appended to formulaXElement, and the token list is then reset for
                    // the next formula.
                    XEleList();
                    strList = new List<string>();
                    //prepare binding data..................................................

                    DevExpReportConfigurationData devExpdt = new DevExpReportConfigurationData();
                    // The new grid row takes the slot name chosen by ColumnNameForLable as both
                    // ColumnName and BindingMember.
                    devExpdt.ColumnName = lblFormulaAdd.Content.ToString();
                    devExpdt.Caption = txtFormulaCaptionAdd.Text;
                    devExpdt.ColumnType = comboTypeAdd.Text;
                    devExpdt.DataType =  comboTypeAdd.Text;
                    // Only Amount, Qty, Rate and Int types count as numeric, and only numeric rows
                    // can receive totals below.
                    if(devExpdt.ColumnType.Equals("Amount") || devExpdt.ColumnType.Equals("Qty") || devExpdt.ColumnType.Equals("Rate") || devExpdt.ColumnType.Equals("Int"))
                    {
                        devExpdt.IsNumericCol = true;
                    }
                    devExpdt.BindingMember = devExpdt.ColumnName;
                    // RNoPosition is the row count before the add, which is the new row's index at
                    // the end of the list; the width defaults to 150.
                    devExpdt.RNoPosition = bodyDataSource.Count;
                    devExpdt.Width = 150;
                    if (chbxTotal.IsChecked == true && devExpdt.IsNumericCol == true)
                    {
                        devExpdt.Total = true;
                        devExpdt.TotalSum = true;
                    }
                    bodyDataSource.Add(devExpdt);
                    // Rows are re-sorted with visible rows (IsHidden false, 0) ahead of hidden
                    // ones; OrderBy is stable, so rows keep their relative order within each
                    // group. A new collection replaces bodyDataSource, and the grid is detached
                    // and reattached so it shows the new instance.
                    ObservableCollection<DevExpReportConfigurationData> shulPriceList = new ObservableCollection<DevExpReportConfigurationData>(bodyDataSource.OrderBy(x => Convert.ToInt32(x.IsHidden)));
                    bodyDataSource = null;
                    bodyDataSource = shulPriceList;
                    dgConfiguration.ItemsSource = null;
                    dgConfiguration.ItemsSource = bodyDataSource;

                    //prepare binding data..................................................

                    FinalXElementPreparation();

                    // Runs after FinalXElementPreparation, so the read-only slots include the
                    // formula just added.
                    ExistingFormulasBinding();
                }
                else if (isValReplace)
                {
                    // Parentheses did not balance, meaning some '(' was never closed, since an
                    // extra ')' is rejected during parsing.
                    MessageBox.Show("Enter Valid Formula");
                    return;
                }
            }
            else
            {
                // All five slots are used; the input boxes are cleared and nothing is added.
                msh.MessageBox(MessageType.Warning,"User can add 5 Formula Columns only.");
                txtFormulaCaptionAdd.Text = string.Empty;
                txtFormulaAdd.Text = string.Empty;
                return;
            }
        }

        /// <summary>
        /// Reduces strList into Data children of a new FormulaData element, handling the leftmost
        /// innermost group first and removing its tokens from strList before moving on to the next
        /// one.
        /// </summary>
        private XElement XEleList()
        {
            // Called again so lblFormulaAdd holds the slot name that FormulaXElement reads.
            ColumnNameForLable();
            XElement formulaXEle = FormulaXElement();
            //addition of two nos calculation will be done here at the end
            bool isOperatorok = false;
            // FS is the value written into an operand slot that the current group does not supply;
            // the traced examples below show where it appears.
            string opt1 = "FS";
            string opt2 = "FS";
            string operater = string.Empty;
            // The outer loop runs once per '(' token. Each pass handles one group and then breaks
            // out of the inner loop, because strList is modified and enumerating it further would
            // throw.
            List<string> anotherList = strList.Where(p => p.Equals("(")).ToList();
            if (anotherList.Count > 0)
            {
                //checking three list items and replacing as newxelestring
                foreach (string st in anotherList)
                {
                    List<int> braces2 = new List<int>();
                    List<string> anotherList1 = new List<string>();

                    if (strList != null)
                    {
                        int index = -1;
                        foreach (string dd in strList)
                        { //checking front or back minus condition
                            index = index + 1;
                            // A '(' starts a new group unless the next token is a negative integer
                            // such as -5 in (-5+Qty); in that case the '(' joins the group being
                            // collected instead of resetting it.
                            if (dd == ("("))
                            {
                                bool isMinus = false;
                                if (strList.Count > index + 1)
                                {
                                    int frontIsMinus = 0;
                                    // Only whole numbers count here: -2.5 fails int.TryParse,
                                    // frontIsMinus stays 0 and the group is reset as usual.
                                    bool isParseInt = int.TryParse(strList[index + 1], out frontIsMinus);
                                    if (frontIsMinus < 0)
                                    {
                                        isMinus = true;
                                    }
                                }
                                if (isMinus == false)
                                {
                                    anotherList1 = new List<string>();
                                    braces2 = new List<int>();
                                }
                                anotherList1.Add(dd);
                                braces2.Add(index);

                            }
                            else if (dd != "(" && dd != ")")
                            {
                                anotherList1.Add(dd);
                                braces2.Add(index);

                            }
                            else if (dd == ")")
                            {
                                bool isMinus = false;
                                // A ')' at index 2 or later that follows a negative integer does
                                // not close the group; it is collected and scanning goes on to the
                                // next ')'. Example: ((-5)) is consumed as one group and yields no
                                // Data.
                                if (index - 1 > 0)
                                {
                                    int rearIsMinus = 0;
                                    bool isParseInt = int.TryParse(strList[index - 1], out rearIsMinus);
                                    if (rearIsMinus < 0)
                                    {
                                        isMinus = true;
                                    }
                                }
                                if (isMinus == false)
                                {
                                    anotherList1.Add(dd);
                                    braces2.Add(index);
                                    opt1 = "FS";
                                    opt2 = "FS";
                                    operater = string.Empty;
                                    // Groups of four or more tokens are evaluated; shorter ones,
                                    // such as ( Qty ) or a leftover ( ), are only removed from
                                    // strList.
                                    if (anotherList1 != null && anotherList1.Count > 3)
                                    {
                                        bool isComplete = false;
                                        bool isck = false;
                                        List<int> bObjcount = new List<int>();
                                        foreach (string s1 in anotherList1)
                                        {
                                            // Walks the group using isOperatorok to tell whether
                                            // an operator was seen: an operand before it becomes
                                            // opt1, and one after it becomes opt2 and completes
                                            // the pair.
                                            if (s1 != "+" && s1 != "-" && s1 != "*" && s1 != "/" && s1 != "(" && s1 != ")" && isOperatorok == false)
                                            {
                                                opt1 = s1;
                                                bObjcount.Add(1);
                                            }
                                            else if (s1 == "+" || s1 == "-" || s1 == "*" || s1 == "/" && isOperatorok == false)
                                            {
                                                operater = s1;
                                                isOperatorok = true;
                                                bObjcount.Add(1);
                                            }
                                            else if ((s1 != "+" && s1 != "-" && s1 != "*" && s1 != "/" && s1 != "(" && s1 != ")") && isOperatorok == true)
                                            {
                                                opt2 = s1;
                                                isOperatorok = false;
                                                bObjcount.Add(1);
                                                isComplete = true;
                                            }
                                            // The first complete pair of a group emits a Data
                                            // element; if only opt1 was set it moves to Value2 and
                                            // Value1 becomes FS. Example: (Qty*Rate) gives Value1
                                            // Qty, Value2 Rate, Operator *; then
                                            // ((Qty*Rate)+Amount) gives Value1 FS, Value2 Amount,
                                            // Operator + on its second pass.
                                            if (bObjcount.Count > 1 && bObjcount.Count < 4 && isComplete == true && isck == false)
                                            {
                                                bObjcount = new List<int>();
                                                if (opt1 != "FS" && opt2 == "FS")
                                                {
                                                    opt2 = opt1;
                                                    opt1 = "FS";
                                                }
                                                formulaXEle.Add(PrepareXElement(opt1, opt2, operater));
                                                isck = true;
                                                opt1 = "FS";
                                                opt2 = "FS";
                                            }

                                            else if (bObjcount.Count == 2 && isck == true)
                                            {
                                                // After the first pair, each further operator and
                                                // operand emit another Data with FS in Value1:
                                                // (Qty+Rate-Amount) yields Qty + Rate, then FS -
                                                // Amount.
                                                bObjcount = new List<int>();
                                                if (opt1 != "FS" && opt2 == "FS")
                                                {
                                                    opt2 = opt1;
                                                    opt1 = "FS";
                                                }
                                                formulaXEle.Add(PrepareXElement(opt1, opt2, operater));
                                                opt1 = "FS";
                                                opt2 = "FS";
                                            }
                                            else if (bObjcount.Count == 2 && isck == false && s1 == ")")
                                            {
                                                // Handles an operand and operator closed by ')'
                                                // without a second operand; for (Amount+(Qty*Rate)),
                                                // once the inner group is gone, this emits Value1
                                                // FS, Value2 Amount, Operator +.
                                                bObjcount = new List<int>();
                                                if (opt1 != "FS" && opt2 == "FS")
                                                {
                                                    opt2 = opt1;
                                                    opt1 = "FS";
                                                }
                                                formulaXEle.Add(PrepareXElement(opt1, opt2, operater));
                                                opt1 = "FS";
                                                opt2 = "FS";
                                            }
                                        }
                                        // Indices are removed highest first, so the lower indices
                                        // still to be removed stay valid.
                                        braces2.Reverse();
                                        foreach (int itm in braces2)
                                        {
                                            strList.RemoveAt(itm);
                                        }
                                        break;
                                    }
                                    else
                                    {
                                        if (braces2.Count > 0)
                                        {
                                            braces2.Reverse();
                                            foreach (int itm in braces2)
                                            {
                                                strList.RemoveAt(itm);
                                            }
                                        }
                                        break;
                                    }
                                }
                                else
                                {
                                    anotherList1.Add(dd);
                                    braces2.Add(index);
                                }
                            }
                        }
                    }
                }
            }
            // The new FormulaData element is appended to the formulaXElement field, which is also
            // what is returned.
            formulaXElement.Add(formulaXEle);

            return formulaXElement;
        }

        private XElement FormulaXElement()
        {
            // Holds the slot name, caption, type and the formula text as typed, without the
            // wrapping parentheses; Total is 1 when checked and 0 when unchecked or indeterminate,
            // since a null converts to 0.
            XElement newXEle2 = new XElement("FormulaData", new XAttribute("ColumnName", lblFormulaAdd.Content), new XAttribute("Caption", txtFormulaCaptionAdd.Text), new XAttribute("ColumnType", comboTypeAdd.Text), new XAttribute("Formula", txtFormulaAdd.Text), new XAttribute("Total", Convert.ToInt32(chbxTotal.IsChecked)));
            return newXEle2;
        }

        private XElement PrepareXElement(string val1, string val2, string oprat)
        {
            // One evaluation step: two operands (names, numbers, date values or FS) and the
            // operator joining them.
            XElement newXEle2 = new XElement("Data", new XAttribute("Value1", val1), new XAttribute("Value2", val2), new XAttribute("Operator", oprat));
            return newXEle2;
        }

        /// <summary>
        /// Merges the FormulaData entries of formulaXElement into storedFormulaXEle by ColumnName:
        /// a stored entry with the same name is removed and the new one appended, otherwise the new
        /// one is just appended. When nothing is stored yet, formulaXElement itself becomes the
        /// stored element, so both fields then refer to the same instance.
        /// </summary>
        private XElement FinalXElementPreparation()
        {
            if (storedFormulaXEle != null)
            {
                foreach (XElement xele in formulaXElement.Elements())
                {
                    string colName = xele.Attribute("ColumnName").Value;
                    List<XElement> formulaXEles = (from x in storedFormulaXEle.Elements() where x.Attribute("ColumnName").Value.Equals(colName) select x).ToList();
                    if (formulaXEles != null && formulaXEles.Count > 0)
                    {
                        (from x in storedFormulaXEle.Elements() where x.Attribute("ColumnName").Value.Equals(colName) select x).Remove();
                        storedFormulaXEle.Add(xele);
                    }
                    else if (formulaXEles.Count == 0)
                        storedFormulaXEle.Add(xele);
                }
            }
            else
                storedFormulaXEle = formulaXElement;

            return storedFormulaXEle;
        }

        /// <summary>
        /// Shows in lblFormulaAdd the first of Formula1 to Formula5 not present in
        /// storedFormulaXEle. It returns false only when all five are present, leaving the label
        /// unchanged. Example: with Formula1 and Formula3 stored, it picks Formula2 and returns
        /// true.
        /// </summary>
        private bool ColumnNameForLable()
        {
            if (storedFormulaXEle != null)
            {
                //to check which formula column is not added to make it label.
                int formulaColumnExists = 0;
                foreach (string s in FormulaColumnList())
                {
                    List<XElement> formulaXEles = (from x in storedFormulaXEle.Elements() where x.Attribute("ColumnName").Value.Equals(s) select x).ToList();
                    if (formulaXEles == null || formulaXEles.Count == 0)
                    {
                        lblFormulaAdd.Content = s;
                        break;
                    }
                    else
                        formulaColumnExists = formulaColumnExists + 1;
                }

                if (formulaColumnExists == 5)
                    return false;
                else
                    return true;
            }
            else
                lblFormulaAdd.Content = "Formula1";
            return true;
        }

        /// <summary>
        /// Fixed slot names in the order they are filled; the five entries match the limit of 5
        /// checked in ColumnNameForLable.
        /// </summary>
        private List<string> FormulaColumnList()
        {
            List<string> listFormulaColumns = new List<string>();

            listFormulaColumns.Add("Formula1");
            listFormulaColumns.Add("Formula2");
            listFormulaColumns.Add("Formula3");
            listFormulaColumns.Add("Formula4");
            listFormulaColumns.Add("Formula5");
            return listFormulaColumns;
        }

        /// <summary>
        /// Redraws the read-only formula slots from storedFormulaXEle: it clears them, then shows
        /// and fills the slot matching each stored ColumnName, ignoring names outside Formula1 to
        /// Formula5. The details panel becomes visible only when at least one formula is stored.
        /// </summary>
        private void ExistingFormulasBinding()
        {
            if (storedFormulaXEle != null)
            {
                ClearExistingFormulaColumns();
                foreach (XElement xele in storedFormulaXEle.Elements())
                {
                    spFormulaDetials.Visibility = Visibility.Visible;
                    if (xele.Attribute("ColumnName").Value == "Formula1")
                    {
                        wpFormula1.Visibility = Visibility.Visible;

                        // Stored formulas are shown disabled, so they can be viewed here but not
                        // edited.
                        txtFormula1.IsEnabled = false;
                        txtFormulaCaption1.IsEnabled = false;
                        comboType1.IsEnabled = false;

                        comboType1.Text = xele.Attribute("ColumnType").Value;
                        txtFormula1.Text = xele.Attribute("Formula").Value;
                        txtFormulaCaption1.Text = xele.Attribute("Caption").Value;
                    }
                    else if (xele.Attribute("ColumnName").Value == "Formula2")
                    {
                        wpFormula2.Visibility = Visibility.Visible;

                        txtFormula2.IsEnabled = false;
                        txtFormulaCaption2.IsEnabled = false;
                        comboType2.IsEnabled = false;

                        txtFormula2.Text = xele.Attribute("Formula").Value;
                        comboType2.Text = xele.Attribute("ColumnType").Value;
                        txtFormulaCaption2.Text = xele.Attribute("Caption").Value;

                    }
                    else if (xele.Attribute("ColumnName").Value == "Formula3")
                    {
                        wpFormula3.Visibility = Visibility.Visible;

                        txtFormula3.IsEnabled = false;
                        comboType3.IsEnabled = false;
                        txtFormulaCaption3.IsEnabled = false;

                        txtFormula3.Text = xele.Attribute("Formula").Value;
                        comboType3.Text = xele.Attribute("ColumnType").Value;
                        txtFormulaCaption3.Text = xele.Attribute("Caption").Value;
                    }
                    else if (xele.Attribute("ColumnName").Value == "Formula4")
                    {
                        wpFormula4.Visibility = Visibility.Visible;

                        txtFormula4.IsEnabled = false;
                        comboType4.IsEnabled = false;
                        txtFormulaCaption4.IsEnabled = false;

                        txtFormula4.Text = xele.Attribute("Formula").Value;
                        comboType4.Text = xele.Attribute("ColumnType").Value;
                        txtFormulaCaption4.Text = xele.Attribute("Caption").Value;
                    }
                    else if (xele.Attribute("ColumnName").Value == "Formula5")
                    {
                        wpFormula5.Visibility = Visibility.Visible;

                        txtFormula5.IsEnabled = false;
                        comboType5.IsEnabled = false;
                        txtFormulaCaption5.IsEnabled = false;

                        txtFormula5.Text = xele.Attribute("Formula").Value;
                        comboType5.Text = xele.Attribute("ColumnType").Value;
                        txtFormulaCaption5.Text = xele.Attribute("Caption").Value;
                    }
                }

            }
        }



        /// <summary>
        /// Opens the add-formula panel only when the configuration grid has rows, since
        /// btnAdd_Click_1 needs them to validate column names.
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
        /// Lets through only characters the parser in btnAdd_Click_1 understands: digits, letters,
        /// '.', parentheses and the four operators. Any other typed character is marked handled and
        /// never reaches the box.
        /// </summary>
        private void txtFormula_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

            if (!string.IsNullOrEmpty(e.Text))
            {
                char c = System.Convert.ToChar(e.Text);
                if ((char.IsDigit(c) || char.IsLetter(c) || e.Text == "." || e.Text == "(" || e.Text == ")" || e.Text == "*" || e.Text == "-" || e.Text == "+" || e.Text == "/"))
                {
                    e.Handled = false;
                }
                else
                    e.Handled = true;
            }
        }
    }
}
