/*
 * Builds a dialog for setting up a report, with a grid and a condition editor. In the grid, each
 * report column can be flagged as a group-by key or, for numeric columns, as a value. The control
 * creates its own CustomWindow with OK and Cancel, and when OK is reported it copies the flagged
 * binding members into keysList and valuesList. The condition editor appends operators, binding
 * members, criteria and values one token at a time, and each button checks the tokens already
 * entered before accepting a new one. Every accepted token goes both into txtCondition as shown
 * text and into conditionCoding as a tagged, space-separated code, and backspace and clear keep
 * the two and the parenthesis counters in step.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Interaction logic for DevExpressReportConfigurationSaveAsWindowNewUC.xaml
    /// </summary>
    public partial class DevExpressReportConfigurationSaveAsWindowNewUC : UserControl
    {
        /// <summary>
        /// The window this control wraps itself in, created in every constructor; its OK button is
        /// wired to btnOk_Click.
        /// </summary>
        public CustomWindow cwin;
        public CustomWindow cwinTemp;

        private ReportConfigGroupByValuesData _data;
        /// <summary>
        /// Data context of the condition panel; the operator, binding member, criterion and value
        /// handlers read the current choice from its properties and reset that property once the
        /// token is appended.
        /// </summary>
        private ReportConfigConditionsData _conditionData;
        /// <summary>
        /// One row per report column for the group-by grid; Key and Values hold 1 when the column
        /// is flagged, and btnOk_Click reads them.
        /// </summary>
        List<ReportConfigGroupByValuesData> _dataSource;
        /// <summary>
        /// These three lists feed the combo boxes and also serve as the vocabulary the buttons use
        /// to classify the last word of txtCondition, so each entry is matched as a single
        /// space-free word.
        /// </summary>
        List<String> _bindingList = new List<String>();
        List<String> _criteriaList = new List<String>();
        List<String> _operatorsList = new List<String>();

        public ObservableCollection<ReportConfigConditionsData> _conditionsDataSource;

        public List<String> checkedList;
        /// <summary>
        /// Filled on OK with the binding members flagged as keys, and valuesList likewise with
        /// those flagged as values; btnOk_Click appends to them without clearing.
        /// </summary>
        public List<string> keysList;
        public List<string> valuesList;
        /// <summary>
        /// Coded twin of txtCondition: choosing "(", Name, Contains and "New York" gives "
        /// Operator=( BindingMember=Name Criteria=Contains Value=New##York", one space-free element
        /// per token.
        /// </summary>
        public string conditionCoding =string.Empty;
        /// <summary>
        /// Counts of "(" and ")" entered; ")" is accepted only while noofopen exceeds noofClose,
        /// and backspace and clear adjust both.
        /// </summary>
        private int noofopen = 0;
        private int noofClose = 0;
        MSGHelper msh;

        /// <summary>
        /// Sets up a new report from scratch: no grid flags and an empty condition, with the grid
        /// and combo sources built from columnsList before the window is created.
        /// </summary>
        public DevExpressReportConfigurationSaveAsWindowNewUC(LandevelMenuItemData report,ObservableCollection<DevExpReportConfigurationData> columnsList)
        {
            InitializeComponent();
            _data = new ReportConfigGroupByValuesData();
            _conditionData = new ReportConfigConditionsData();

      
            keysList = new List<string>();
            valuesList = new List<string>();
            msh = new MSGHelper();

            _dataSource = new List<ReportConfigGroupByValuesData>();
            _conditionsDataSource = new ObservableCollection<ReportConfigConditionsData>();
            _conditionsDataSource.Add(new ReportConfigConditionsData());
            txtPosition.Text = report.MenuItemName;

            _dataSource = GetGroupByValuesData(columnsList);

            dgBody.ItemsSource = _dataSource;

            wpCondition.DataContext = _conditionData;

            _bindingList = GetConditiosDataList(columnsList);
            comboBindingName.ItemsSource = _bindingList;

            _criteriaList = GetCriteriaList();
            comboCriteria.ItemsSource = _criteriaList;

            _operatorsList = GetOperatorsList();
            comboOperators.ItemsSource = _operatorsList;

            // The window is created after the content is ready and gets the title for a new
            // report; its OK click then feeds btnOk_Click.
            cwin = new CustomWindow(this, "OK", "Cancel", "New Report Generation");
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);

       
            checkedList = new List<string>();
            cwin.Width = 585;
            cwin.Height = 600;
            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
        }


        /// <summary>
        /// Same set-up as the first constructor, but prefills the grid flags from defKeysList and
        /// defValuesList and the condition from defconditionsList; null or empty default lists are
        /// skipped.
        /// </summary>
        public DevExpressReportConfigurationSaveAsWindowNewUC(LandevelMenuItemData report, ObservableCollection<DevExpReportConfigurationData> columnsList,List<String> defKeysList, List<String> defValuesList,ObservableCollection<ReportConfigConditionsData> defconditionsList)
        {
            InitializeComponent();
            _data = new ReportConfigGroupByValuesData();
            _conditionData = new ReportConfigConditionsData();
          
            keysList = new List<String>();
            msh = new MSGHelper();
            valuesList = new List<string>();
            _dataSource = new List<ReportConfigGroupByValuesData>();
            _conditionsDataSource = new ObservableCollection<ReportConfigConditionsData>();
            _conditionsDataSource.Add(new ReportConfigConditionsData());
            txtPosition.Text = report.MenuItemName;

            _dataSource = GetGroupByValuesData(columnsList);
            // Flags are set on the row objects before the list is assigned to dgBody, so the grid
            // already finds them when it first reads the rows.
            if (defKeysList != null && defKeysList.Count > 0)
                SetDefaultGroupByKeys(defKeysList);

            if (defValuesList != null && defValuesList.Count > 0)
                SetDefalutGroupByValues(defValuesList);

            dgBody.ItemsSource = _dataSource;

            wpCondition.DataContext = _conditionData;

            _bindingList = GetConditiosDataList(columnsList);
            comboBindingName.ItemsSource = _bindingList;

            _criteriaList = GetCriteriaList();
            comboCriteria.ItemsSource = _criteriaList;

            _operatorsList = GetOperatorsList();
            if (defconditionsList != null && defconditionsList.Count > 0)
                  SetDefaultConditions(defconditionsList);
            comboOperators.ItemsSource = _operatorsList;

            cwin = new CustomWindow(this, "OK", "Cancel", "New Report Generation");
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);

            checkedList = new List<string>();
            cwin.Width = 585;
            cwin.Height = 600;
            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
            
        }

        /// <summary>
        /// Condition-only variant: it takes no report name, hides the name panel, gives dgBody no
        /// items and hides the group-by tab once loaded, leaving the condition editor with defaults
        /// from defconditionsList.
        /// </summary>
        public DevExpressReportConfigurationSaveAsWindowNewUC(ObservableCollection<DevExpReportConfigurationData> columnsList, List<String> defKeysList, List<String> defValuesList, ObservableCollection<ReportConfigConditionsData> defconditionsList)
        {
            InitializeComponent();

            _data = new ReportConfigGroupByValuesData();
            _conditionData = new ReportConfigConditionsData();
        
            keysList = new List<string>();
            msh = new MSGHelper();
            valuesList = new List<string>();
            _dataSource = new List<ReportConfigGroupByValuesData>();
            _conditionsDataSource = new ObservableCollection<ReportConfigConditionsData>();
            _conditionsDataSource.Add(new ReportConfigConditionsData());
            spName.Visibility = Visibility.Collapsed;

            wpCondition.DataContext = _conditionData;

            _bindingList = GetConditiosDataList(columnsList);
            comboBindingName.ItemsSource = _bindingList;

            _criteriaList = GetCriteriaList();
            comboCriteria.ItemsSource = _criteriaList;

            _operatorsList = GetOperatorsList();
            if (defconditionsList != null && defconditionsList.Count > 0)
                SetDefaultConditions(defconditionsList);
            comboOperators.ItemsSource = _operatorsList;

            cwin = new CustomWindow(this, "OK", "Cancel", "New Condition Generation");

            checkedList = new List<string>();
            cwin.Width = 585;
            cwin.Height = 600;
            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);

            // Focus only takes effect on an element in a loaded visual tree, so hiding the
            // group-by tab and focusing the condition tab wait for Loaded.
            this.Loaded += DevExpressReportConfigurationSaveAsWindowNewUC_Loaded;
        }

        private void DevExpressReportConfigurationSaveAsWindowNewUC_Loaded(object sender, RoutedEventArgs e)
        {
            tabItemGroupBy.Visibility = Visibility.Collapsed;
            tabItemCondition.Focus();
        }

        /// <summary>
        /// Restores a saved condition: BindingMember holds the shown text and Value the coded text.
        /// Each item overwrites the previous one, so only the last item in the list remains.
        /// </summary>
        private void SetDefaultConditions(ObservableCollection<ReportConfigConditionsData> defconditionsList)
        {
            foreach(var item in defconditionsList)
            {
                txtCondition.Text = item.BindingMember;
                conditionCoding = item.Value;
            }
            
        }

        /// <summary>
        /// Marks Key = 1 on the first row whose BindingMember equals each name, compared
        /// case-sensitively; names with no matching row are ignored.
        /// </summary>
        private void SetDefaultGroupByKeys(List<string> defKeysList)
        {
            foreach(var item in defKeysList)
            {
                foreach(var item1 in _dataSource)
                {
                    if (item1.BindingMember.Equals(item))
                    {
                        item1.Key = 1;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Same matching as SetDefaultGroupByKeys but sets Values = 1; it does not check
        /// isNumericColumn, so a default can flag a column whose checkbox is disabled.
        /// </summary>
        private void SetDefalutGroupByValues(List<string> defValuesList)
        {
            foreach (var item in defValuesList)
            {
                foreach (var item1 in _dataSource)
                {
                    if (item1.BindingMember.Equals(item))
                    {
                        item1.Values = 1;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Collects flagged columns only when cwin.OKClicked is true; a row flagged both ways lands
        /// in both lists.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (cwin.OKClicked)
            {
                foreach (var item in _dataSource)
                {
                    if (item.Key == 1)
                    {
                        keysList.Add(item.BindingMember);
                    }

                    if (item.Values == 1)
                    {
                        valuesList.Add(item.BindingMember);
                    }
                }
            }
        }

        /// <summary>
        /// Numbers row headers from 1, so the row at index 0 shows "1".
        /// </summary>
        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// The ten criterion words contain no spaces, which lets btCriteria_Click and btValue_Click
        /// recognise them as the last word of the split text.
        /// </summary>
        private List<String> GetCriteriaList()
        {
            var _criteriaList = new List<String>();
            _criteriaList.Add("Contains");
            _criteriaList.Add("Startswith");
            _criteriaList.Add("Endswith");
            _criteriaList.Add("Greaterthan");
            _criteriaList.Add("Smallerthan");
            _criteriaList.Add("Equalsto");
            _criteriaList.Add("Notequalsto");
            _criteriaList.Add("Between");
            _criteriaList.Add("Notbetween");
            _criteriaList.Add("Doesn'tcontains");
            
            
            return _criteriaList;
        }

        /// <summary>
        /// Both parentheses count as operators here, so a binding member may follow "(" or ")" as
        /// well as And and Or.
        /// </summary>
        private List<String> GetOperatorsList()
        {
            var _operatorsList = new List<String>();
            _operatorsList.Add("(");
            _operatorsList.Add(")");
            _operatorsList.Add("And");
            _operatorsList.Add("Or");

            return _operatorsList;
        }

        /// <summary>
        /// Builds one grid row per column, in order; isNumericColumn is set only for data types
        /// Rate, Amount and Qty, and chbxValues_Loaded uses it to decide whether the value checkbox
        /// is usable.
        /// </summary>
        private List<ReportConfigGroupByValuesData> GetGroupByValuesData(ObservableCollection<DevExpReportConfigurationData> columnsList)
        {
            var returnList = new List<ReportConfigGroupByValuesData>();
            foreach (var item in columnsList)
            {
                ReportConfigGroupByValuesData _data = new ReportConfigGroupByValuesData();
                _data.ColumnName = item.ColumnName;
                _data.BindingMember = item.BindingMember;

                if(item.DataType.Equals("Rate")|| item.DataType.Equals("Amount")|| item.DataType.Equals("Qty"))
                {
                    _data.isNumericColumn = true;
                }
                returnList.Add(_data);
            }
            return returnList;
        }

        private List<String> GetConditiosDataList(ObservableCollection<DevExpReportConfigurationData> columnsList)
        {
            var returnList = new List<String>();
            foreach (var item in columnsList)
            {
               returnList.Add(item.BindingMember);
            }
            return returnList;
        }
        /// <summary>
        /// Runs as each value checkbox loads and disables it for rows whose column is not numeric,
        /// so users can flag only numeric columns as values; rows with another data context are
        /// left alone.
        /// </summary>
        private void chbxValues_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox chbx = sender as CheckBox;
            ReportConfigGroupByValuesData pd = chbx.DataContext as ReportConfigGroupByValuesData;
            if (pd != null)
            {
                if (!pd.isNumericColumn)
                {
                    (sender as CheckBox).IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Appends the chosen operator after checking the last coded token. And, Or and ")" need
        /// the condition to end in a value or a ")"; "(" is refused only right after a value; ")"
        /// also needs more opens than closes. On an empty condition only "(" is accepted.
        /// </summary>
        private void btOperators_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(_conditionData.Operators))
            {
                if (!string.IsNullOrEmpty(txtCondition.Text))
                {
                    // Split always returns at least one element, and the leading space of
                    // conditionCoding only adds an empty first element, e.g. " Operator=(" splits
                    // into "" and "Operator=(", so the last element is the last token.
                    var cdng1 = conditionCoding.Split(' ');
                    if(cdng1 != null && cdng1.Length > 0)
                    {
                        
                        if (_conditionData.Operators.Equals("And"))
                        {
                            // With the coding ending in "Value=10", And is accepted; with it
                            // ending in "Criteria=Contains", it is refused.
                            if (cdng1[cdng1.Length - 1].Contains("Value=") || cdng1[cdng1.Length - 1].Contains("Operator=)"))
                             {
                                txtCondition.Text = txtCondition.Text + " " + _conditionData.Operators;
                                conditionCoding = conditionCoding +" Operator=" +_conditionData.Operators;
                                _conditionData.Operators = null;
                             }
                            else
                            {
                                msh.MessageBox(MessageType.Information, "'" + "And" + "'" + " can not be add here.");
                            }
                        }
                        else if (_conditionData.Operators.Equals("Or"))
                        {
                            if (cdng1[cdng1.Length - 1].Contains("Value=") || cdng1[cdng1.Length - 1].Contains("Operator=)"))
                            {
                                txtCondition.Text = txtCondition.Text + " " + _conditionData.Operators;
                                conditionCoding = conditionCoding + " Operator=" + _conditionData.Operators;
                                _conditionData.Operators = null;
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Information, "'" + "Or" + "'" + " can not be add here.");
                            }
                        }
                        else if (_conditionData.Operators.Equals("("))
                        {
                            // "(" is accepted after operators, binding members and criteria alike;
                            // only a value directly before it blocks it.
                            if (!cdng1[cdng1.Length - 1].Contains("Value="))
                            {
                                txtCondition.Text = txtCondition.Text + " " + _conditionData.Operators;
                                conditionCoding = conditionCoding + " Operator=" + _conditionData.Operators;
                                _conditionData.Operators = null;
                                noofopen = noofopen + 1;
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Information, "'" + "(" + "'" + " can not be add here.");
                            }
                        }
                        else if (_conditionData.Operators.Equals(")"))
                        {
                            if (cdng1[cdng1.Length - 1].Contains("Value=") || cdng1[cdng1.Length - 1].Contains("Operator=)"))
                            {
                                // With two "(" and one ")" entered, one more ")" is allowed and a
                                // further one is refused.
                                if (noofopen > noofClose)
                                {
                                    txtCondition.Text = txtCondition.Text + " " + _conditionData.Operators;
                                    conditionCoding = conditionCoding + " Operator=" + _conditionData.Operators;
                                    _conditionData.Operators = null;
                                    noofClose = noofClose + 1;
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Information, "All " + "'" + "(" + "'" + " are matched with " + "'" + ")" + "'" +" so it can not be added here.");
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Information, "'" + ")" + "'" + " can not be add here.");
                            }
                        }
                    }
                }
                else
                {
                    if (_conditionData.Operators.Equals("("))
                    {
                        // The first token goes into the shown text without a leading space, while
                        // the coding still gets one.
                        txtCondition.Text = _conditionData.Operators;
                        conditionCoding = conditionCoding + " Operator=" + _conditionData.Operators;
                        _conditionData.Operators = null;
                        noofopen = noofopen + 1;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, " '" + _conditionData.Operators + "' can not be add here.");
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Operator should not be empty.");
            }
        }

        /// <summary>
        /// A binding member may start the condition or follow an operator: the last shown word must
        /// be one of the four operators and neither a criterion nor a binding member.
        /// </summary>
        private void btBindingMember_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(_conditionData.BindingMember))
            {
                if (!string.IsNullOrEmpty(txtCondition.Text))
                {
                    // TrimEnd before Split keeps a trailing space from producing an empty last
                    // word.
                    var cdng1 = txtCondition.Text.TrimEnd().Split(' ');
                    if (cdng1 != null && cdng1.Length > 0)
                    {

                        if (!_criteriaList.Contains(cdng1[cdng1.Length - 1]) && !_bindingList.Contains(cdng1[cdng1.Length - 1])
                             && _operatorsList.Contains(cdng1[cdng1.Length - 1]))
                        {
                            txtCondition.Text = txtCondition.Text + " " + _conditionData.BindingMember;
                            conditionCoding = conditionCoding + " BindingMember=" + _conditionData.BindingMember;
                            _conditionData.BindingMember = null;
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Binding Member can not be add here.");
                        }
                    }
                }
                else
                {
                    // The shown text then begins with a space; later handlers look only at the
                    // last words, so it does not affect their checks.
                    txtCondition.Text = txtCondition.Text + " " + _conditionData.BindingMember;
                    conditionCoding = conditionCoding + " BindingMember=" + _conditionData.BindingMember;
                    _conditionData.BindingMember = null;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Binding Member should not be empty.");
            }
        }

        /// <summary>
        /// A criterion is accepted only straight after a binding member, so an empty condition
        /// refuses it.
        /// </summary>
        private void btCriteria_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(_conditionData.Criteria))
            {
                if (!string.IsNullOrEmpty(txtCondition.Text))
                {
                    var cdng1 = txtCondition.Text.TrimEnd().Split(' ');
                    if (cdng1 != null && cdng1.Length > 0)
                    {

                        if (!_criteriaList.Contains(cdng1[cdng1.Length - 1]) && _bindingList.Contains(cdng1[cdng1.Length - 1]))
                        {
                            txtCondition.Text = txtCondition.Text + " " + _conditionData.Criteria;
                            conditionCoding = conditionCoding + " Criteria=" + _conditionData.Criteria;
                            _conditionData.Criteria = null;
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Criteria can not be add here.");
                        }

                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Criteria can not be add here.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Criteria should not be empty.");
            }
        }

        /// <summary>
        /// A value needs at least two words, with the last two being a binding member followed by a
        /// criterion: "( Name Contains" accepts one, while "Name Contains 10" refuses a second
        /// because its last word is "10".
        /// </summary>
        private void btValue_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(_conditionData.Value))
            {
                if (!string.IsNullOrEmpty(txtCondition.Text))
                {
                    var cdng1 = txtCondition.Text.TrimEnd().Split(' ');
                    if (cdng1 != null && cdng1.Length > 1)
                    {

                        if (_criteriaList.Contains(cdng1[cdng1.Length - 1]) && _bindingList.Contains(cdng1[cdng1.Length - 2]))
                        {
                                txtCondition.Text = txtCondition.Text + " " + _conditionData.Value;
                                // Spaces in the value become "##" in the coding so the token stays
                                // one space-free element; "New York" is coded as "Value=New##York"
                                // but shown as typed.
                                conditionCoding = conditionCoding + " Value=" + _conditionData.Value.Replace(" ", "##");
                                _conditionData.Value = string.Empty;

                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Value can not be add here.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Value can not be add here.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Value can not be add here.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Value should not be empty.");
            }
        }

        /// <summary>
        /// Removes the last token from both txtCondition and conditionCoding: the last coded token
        /// says what was entered, and the matching shown text is cut from where it last occurs.
        /// </summary>
        private void txtBackSpace_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(txtCondition.Text))
                {
                    var cdng1 = conditionCoding.Split(' ');
                    var cdng = txtCondition.Text.TrimEnd().Split(' ');
                    if (cdng != null && cdng.Length > 0)
                    {
                        var stringwCoding = string.Empty;
                        stringwCoding = conditionCoding.TrimEnd();
                        var cdltStr = string.Empty;
                        var cdltStr1 = string.Empty;
                        // The last coded token, such as "Value=New##York" or "Operator=(", is the
                        // one removed from the coding.
                        cdltStr = cdng1[cdng1.Length - 1];

                        var stringwithoutCoding = string.Empty;
                        stringwithoutCoding = txtCondition.Text.TrimEnd();
                        if(cdltStr.Contains("Value="))
                        {
                            // Drops the 6-character "Value=" prefix, after "##" has been turned
                            // back into spaces. That gives the value as it appears in the trimmed
                            // txtCondition, even when the value spans several shown words. If the
                            // shown text does not end with it, the "##" was part of the value.
                            cdltStr1 = cdltStr.Replace("##", " ").Remove(0, 6).TrimEnd();
                            if (!stringwithoutCoding.EndsWith(cdltStr1))
                                cdltStr1 = cdltStr.Remove(0, 6).TrimEnd();
                        }
                        else
                            cdltStr1 = cdng[cdng.Length - 1];
                        // For tokens other than values, cdltStr1 is the last shown word, e.g.
                        // "And" for "Operator=And". When the trimmed text ends with cdltStr1,
                        // LastIndexOf finds that final occurrence, and an empty cdltStr1 gives the
                        // full length, so Remove cuts nothing. "( Name Contains New York" loses
                        // "New York" and becomes "( Name Contains".
                        var newLstChar = cdltStr1.Length == 0 ? stringwithoutCoding.Length : stringwithoutCoding.LastIndexOf(cdltStr1);
                        txtCondition.Text = stringwithoutCoding.Remove(newLstChar).TrimEnd();

                        // Same cut on the coding: " Operator=( BindingMember=Name
                        // Criteria=Contains Value=New##York" becomes " Operator=(
                        // BindingMember=Name Criteria=Contains".
                        var newLstCodingIds = stringwCoding.LastIndexOf(cdltStr);
                        conditionCoding = stringwCoding.Remove(newLstCodingIds).TrimEnd();

                        // Undoing a parenthesis lowers its counter so the ")" rule in
                        // btOperators_Click matches the text again.
                        if (cdltStr1.Equals("("))
                        {
                            noofopen--;
                        }
                        else if (cdltStr1.Equals(")"))
                        {
                            noofClose--;
                        }

                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Resets the shown and coded condition, every choice in _conditionData and both
        /// parenthesis counters, so the next token is checked as the first one.
        /// </summary>
        private void txtClear_Click(object sender, RoutedEventArgs e)
        {
            txtCondition.Text = String.Empty;
            _conditionData.Value = String.Empty;
            _conditionData.BindingMember = null;
            _conditionData.Criteria = null;
            _conditionData.Operators = null;
            conditionCoding = string.Empty;
            noofopen = 0;
            noofClose = 0;
        }
    }
}
