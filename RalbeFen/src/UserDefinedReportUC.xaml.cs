/*
 * A WPF user control that shows a report of menu item rows for one menu item id. The user can
 * filter the rows by column text, tick rows and delete the ticked ones. The constructor builds the
 * grid columns from stored configuration, or from a built-in five-column layout, and binds one
 * blank row until View loads data. _reportDataSource is the master list from the database;
 * classList is what the grid shows, rebuilt from the master list through filterDict. Search input
 * reaches this control through static members of DynamicReportDataGrid (enterKeyChecked,
 * textBoxName, textBoxtest), so the grid control and this one share that state.
 */
using System;
using System.Collections.Generic;
using GarlaRex.ControlFactory;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using PrivoLia.DynamicReportsModel;
using GarlaRex.Helpers;
using System.Xml.Linq;
using TalleTor.DataModel;
using TalleTor;
using GarlaRex;
using System.Collections.ObjectModel;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;



namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for UserDefinedReportUC.xaml
    /// </summary>
    public partial class UserDefinedReportUC : UserControl
    {
        private FusilMenuItemData _fmData;
        private int _menuItemId;
        UserDefinedData _userData;
        ObservableCollection<UserDefinedData> _userDataSource;
        /// <summary>
        /// Master list of rows from the last View load; filtering, Check All, Uncheck All and
        /// delete all read from it.
        /// </summary>
        List<UserDefinedData> _reportDataSource;
        /// <summary>
        /// One lowercase search key per column name; an entry is replaced when the user searches
        /// the same column again.
        /// </summary>
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the report grid, either the whole master list or a filtered copy
        /// of it.
        /// </summary>
        List<UserDefinedData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// FormulaEle, keysList, valuesList and conditionsList are filled by ApplyingConfiguration
        /// from the matching configuration sections.
        /// </summary>
        XElement FormulaEle = null;
        List<string> keysList = null;
        List<string> valuesList = null;
        List<ReportConfigConditionsData> conditionsList = null;
        XElement configColumnsListXEle = null;
        ReportConfigGroupByHelper gbh = null;
        TrailVersionHelper tvh = null;
        DataConnHelper dch = null;
        MSGHelper msh;

        public UserDefinedReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();

            this._fmData = fmData;
            this._menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();

            _userData = new UserDefinedData();
            _reportDataSource = new List<UserDefinedData>();
            _userDataSource = new ObservableCollection<UserDefinedData>();
            // A one-item collection holding a blank row, so the grid and footer have a row to show
            // before any data is loaded.
            _userDataSource.Add(_userData);
            classList = new List<UserDefinedData>();
            spOptions.DataContext = _userDataSource;
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            // Runs after ch, gbh and the lists above are created, because it reads configuration
            // through ch and replaces keysList, valuesList and conditionsList.
            ApplyingConfiguration();

            spOptions.DataContext = _userData;
            // Grid and footer start on the same one-row collection; View and filtering later
            // rebind only the report grid.
            dynamicReport.dgReport.ItemsSource = _userDataSource;
            dynamicReport.dgFooter.ItemsSource = _userDataSource;
            this.dynamicReport.dgReport.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgReport_LoadingRow);
            this.dynamicReport.dgReport.PreviewKeyUp += dgReport_PreviewKeyUp;

            // The grid must be editable so the Select checkbox can change; ApplyReadOnley has
            // already locked every other column.
            this.dynamicReport.dgReport.IsReadOnly = false;
        }

        private void ApplyingConfiguration()
        {
            // Reads the report configuration for this menu item and dispatches on each child
            // element's name.
            XElement ReportConfigXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (ReportConfigXEle != null && ReportConfigXEle.HasElements)
            {
                foreach (XElement ele in ReportConfigXEle.Elements())
                {
                    if (ele.Name.ToString().Equals(ReportConfigControlDataXmlNames.StandardColumns))
                    {
                        XElement scrXEle = ReportConfigXEle.Element(ReportConfigControlDataXmlNames.StandardColumns);
                        configColumnsListXEle = scrXEle;
                        // The checkbox column is added before the configured columns, so it always
                        // comes first in the grid.
                        if (scrXEle != null && scrXEle.HasElements)
                        {
                            checkBoxColun();
                            // Passes the whole configuration root, not just the StandardColumns
                            // element, matching the root-level shape of the built-in layout.
                            dynamicReport.AddDataGridColumns(ReportConfigXEle);
                            ApplyReadOnley();
                        }
                        else
                        {
                            checkBoxColun();
                            // StandardColumns exists but is empty, so the built-in layout is used
                            // instead.
                            dynamicReport.AddDataGridColumns(GetColumnXElementList());
                            ApplyReadOnley();
                        }
                    }
                    else if (ele.Name.ToString().Equals(ReportConfigControlDataXmlNames.FormulaColumn))
                    {
                        XElement formulaColunXEle = ReportConfigXEle.Element(ReportConfigControlDataXmlNames.FormulaColumn);
                        if (formulaColunXEle != null && formulaColunXEle.HasElements)
                        {
                            this.FormulaEle = formulaColunXEle;
                        }

                    }
                    else if (ele.Name.ToString().Equals(ReportConfigControlDataXmlNames.GroupByData))
                    {
                        foreach (XElement eleGp in ele.Elements())
                        {
                            if (eleGp.Name.ToString().Equals(ReportConfigControlDataXmlNames.GroupByKeys))
                            {
                                // A GroupByData section can hold both keys and values; each child
                                // is checked separately, so either or both can be set.
                                keysList = gbh.GetKeysList(eleGp);
                            }

                            if (eleGp.Name.ToString().Equals(ReportConfigControlDataXmlNames.GroupByValues))
                            {
                                valuesList = gbh.GetValuesList(eleGp);
                            }
                        }
                    }
                    else if (ele.Name.ToString().Equals(ReportConfigControlDataXmlNames.Conditions))
                    {
                        conditionsList = gbh.GetConditionsDataList(ele);
                    }
                }
            }
            else
            {
                // No configuration, or configuration with no children, falls back to the checkbox
                // column plus the built-in layout. When configuration exists but has no
                // StandardColumns section, this method adds no columns.
                checkBoxColun();
                dynamicReport.AddDataGridColumns(GetColumnXElementList());
                ApplyReadOnley();
            }
        }

        /// <summary>
        /// Must run after the columns are added. Every column except checkbox columns becomes
        /// read-only, so only the Select ticks can be edited.
        /// </summary>
        private void ApplyReadOnley()
        {
            foreach (DataGridColumn dgColumn in dynamicReport.dgReport.Columns)
            {
                if (dgColumn is EntryDataGridCheckBoxColumn)
                { }
                else
                {
                    dgColumn.IsReadOnly = true;
                }

            }
        }

        /// <summary>
        /// Adds the Select checkbox column to the report grid and a plain 70-wide text column to
        /// the footer, so the footer gets a first column of the same width.
        /// </summary>
        private void checkBoxColun()
        {
            EntryDataGridTextColumn dgTextColumn = new EntryDataGridTextColumn();
            dgTextColumn.Width = 70;

            EntryDataGridCheckBoxColumn chChkColumn = new EntryDataGridCheckBoxColumn();
            chChkColumn.Width = 70;
            chChkColumn.Header = "Select";
            // A two-way binding updated on PropertyChanged writes each tick to the row's Select
            // value as soon as it is clicked, not only when the cell loses focus.
            Binding bind = new Binding("Select");
            bind.Mode = BindingMode.TwoWay;
            bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            chChkColumn.Binding = bind;
            chChkColumn.IsReadOnly = false;
            dynamicReport.dgReport.Columns.Add(chChkColumn);
            dynamicReport.dgFooter.Columns.Add(dgTextColumn);

            MenuItem miReportSelectCheckAll = new MenuItem() { Header = "Check All" };
            miReportSelectCheckAll.Click += new RoutedEventHandler(miReportSelectCheckAll_Click);
            MenuItem miReportSelectUnCheckAll = new MenuItem() { Header = "Uncheck All" };
            miReportSelectUnCheckAll.Click += new RoutedEventHandler(miReportSelectUnCheckAll_Click);

            ContextMenu contextMenu = new ContextMenu();
            contextMenu.Items.Add(miReportSelectCheckAll);
            contextMenu.Items.Add(miReportSelectUnCheckAll);

            TextBlock tb = new TextBlock() { Text = "Select" };
            tb.Margin = new Thickness(20, 0, 0, 0);
            tb.ContextMenu = contextMenu;
            // Replaces the string header set above with a TextBlock, so right-clicking the header
            // opens the Check All and Uncheck All menu.
            chChkColumn.Header = tb;
        }

        public XElement GetColumnXElementList()
        {
            // Built-in layout of five visible text columns (RNo 0 to 4) bound to UserMenuItemName,
            // BaseMenuItemName, UserRole, Position and ParentMenuItemName.
            string str = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='UserMenuItemName' ColumnName='User MenuItem ' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' /><Column RNo='1' Binding='BaseMenuItemName' ColumnName='Base MenuItem ' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' /><Column RNo='2' Binding='UserRole' ColumnName='User Role' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' /><Column RNo='3' Binding='Position' ColumnName='Postion MenuItem' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' /><Column RNo='4' Binding='ParentMenuItemName' ColumnName='Parent MenuItem' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' /></StandardColumns></ReportConfigurationData>  ";
            return XElement.Parse(str);
        }

        void dgReport_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Searches only when the grid control has set the static flag. The flag is then
                // cleared so the next Enter does not search again until the flag is set anew.
                if (GarlaRex.ControlFactory.DynamicReportDataGrid.enterKeyChecked == true)
                {
                    DoSearch();
                    GarlaRex.ControlFactory.DynamicReportDataGrid.enterKeyChecked = false;
                    GarlaRex.ControlFactory.DynamicReportDataGrid.ReportTextBox.Focus();
                }
            }
        }

        private void DoSearch()
        {
            // The column name and search text come from static members of DynamicReportDataGrid,
            // filled by its filter text boxes.
            string name = GarlaRex.ControlFactory.DynamicReportDataGrid.textBoxName;
            // Lowercased before storing, so typing "Admin" in a column stores "admin".
            string searchKey = GarlaRex.ControlFactory.DynamicReportDataGrid.textBoxtest.ToLower();

            if (!string.IsNullOrEmpty(searchKey))
            {
                if (filterDict.ContainsKey(name))
                {
                    filterDict[name] = searchKey;
                }
                else
                {
                    filterDict.Add(name, searchKey);
                }
            }
            else
            {
                // An empty search text removes that column's filter; removing a key that is absent
                // does nothing.
                filterDict.Remove(name);
            }
            // Rebuilds from the master list with every stored filter, so filters on several
            // columns combine.
            classList = GetFilterList();
            dynamicReport.dgReport.ItemsSource = classList;
            ch.TotalRowCountUpdation(dynamicReport, classList.Count);
            if (classList.Count == 0)
            {
                // With no matches the grid is unbound and left empty; the total count has already
                // been set to zero.
                ClearandAddNewRowForReportDataGrid();
            }
        }

        private List<UserDefinedData> GetFilterList()
        {
            // Works on a copy, so filtering never changes _reportDataSource; with no filters the
            // full copy is returned.
            List<UserDefinedData> rList = _reportDataSource.ToList();
            ReportFilterHelper rfh = new ReportFilterHelper();
            string filterName = string.Empty;
            if (filterDict.Keys.Count > 0)
            {
                // Each filter narrows the result of the previous one, so the result holds only
                // rows matching every stored key; keys not listed below are ignored.
                foreach (object k in filterDict.Keys)
                {
                    string key = k.ToString();
                    switch (key)
                    {
                        case ReportConstants.dgUserMenuItemName:
                            // The column is looked up by the same name used as the filter key, and
                            // its ButtonContent is passed as the filter name.
                            filterName = (dynamicReport.dgReport.FindName(key) as ReportDataGridTextColumnNew).ButtonContent;
                            // Removing the first two characters of the column name gives the field
                            // name passed to the filter helper.
                            rList = rfh.GetStringFilterList(filterName, rList, key.Remove(0, 2), filterDict[key]).Cast<UserDefinedData>().ToList();
                            break;
                        case ReportConstants.dgBaseMenuItemName:
                            filterName = (dynamicReport.dgReport.FindName(key) as ReportDataGridTextColumnNew).ButtonContent;
                            rList = rfh.GetStringFilterList(filterName, rList, key.Remove(0, 2), filterDict[key]).Cast<UserDefinedData>().ToList();
                            break;
                        case ReportConstants.dgUserRole:
                            filterName = (dynamicReport.dgReport.FindName(key) as ReportDataGridTextColumnNew).ButtonContent;
                            rList = rfh.GetStringFilterList(filterName, rList, key.Remove(0, 2), filterDict[key]).Cast<UserDefinedData>().ToList();
                            break;
                        case ReportConstants.dgPosition:
                            filterName = (dynamicReport.dgReport.FindName(key) as ReportDataGridTextColumnNew).ButtonContent;
                            rList = rfh.GetStringFilterList(filterName, rList, key.Remove(0, 2), filterDict[key]).Cast<UserDefinedData>().ToList();
                            break;
                        case ReportConstants.dgParentMenuItemName:
                            filterName = (dynamicReport.dgReport.FindName(key) as ReportDataGridTextColumnNew).ButtonContent;
                            rList = rfh.GetStringFilterList(filterName, rList, key.Remove(0, 2), filterDict[key]).Cast<UserDefinedData>().ToList();
                            break;
                    }
                }
            }
            return rList;
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Reloads the rows for the current menu item. When the query returns nothing, the grid
        /// is cleared and the total count is refreshed.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            XElement reportFilterXEle = GetReportFilterXElement();

            List<UserDefinedData> rList = dch.GetReportDataList(SPName.ReportGetView.ToString(), reportFilterXEle, TransType.Select.ToString(), new UserDefinedData()).Cast<UserDefinedData>().ToList();

            if (rList != null)
            {
                // The master list and the shown list are both replaced. Filter text stays in
                // filterDict but is not applied to the new rows until the next search.
                _reportDataSource = rList;
                classList = rList;
                // Clearing ItemsSource first forces the grid to rebind even when it receives the
                // same list instance.
                dynamicReport.dgReport.ItemsSource = null;
                dynamicReport.dgReport.ItemsSource = classList;
                if (classList.Count == 0)
                {
                    ClearandAddNewRowForReportDataGrid();
                }

            }
            ch.TotalRowCountUpdation(dynamicReport, classList.Count);
        }

        public XElement GetReportFilterXElement()
        {
            // Builds an XmlNames.ReportData element with one XmlNames.Options child that carries
            // the current menu item id, the only parameter the view query receives.
            XElement filterDataXEle = new XElement(XmlNames.ReportData,
                                    new XElement(XmlNames.Options,
                                        new XAttribute(XmlNames.MenuItemId, _fmData.MenuItemId)));
            return filterDataXEle;
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens until View has loaded at least one row.
            if (_reportDataSource != null && _reportDataSource.Count > 0)
            {
                XElement rXEle = GetXElementForDelete();
                // An element with no children means no row is ticked, so the database is not
                // called.
                if (rXEle.HasElements)
                {
                    string result = dch.GetResultFromDataBase(SPName.ReportGetView.ToString(), rXEle, TransType.WorkFlowReportItem.ToString());
                    // An empty result is treated as success: a message is shown and the grid
                    // reloads. Any other result shows nothing.
                    if (string.IsNullOrEmpty(result))
                    {
                        msh.MessageBox(MessageType.Information, "Data Cleared SucessFully.");
                        GetReportValuesWhenViewClick();
                    }
                }
            }
        }

        private XElement GetXElementForDelete()
        {
            XElement reportProcXEle = new XElement(XmlNames.Report);
            // Reads the master list, not the shown list, so ticked rows hidden by a filter are
            // also included.
            foreach (UserDefinedData udrData in _reportDataSource)
            {
                // Select counts as ticked for any value above zero; Check All sets 1 and Uncheck
                // All sets 0.
                if (udrData.Select > 0)
                {
                    XElement ProcXEle = new XElement(XmlNames.ReportData,
                                           new XAttribute(XmlNames.UserMenuItemId, udrData.UserMenuItemId));
                    reportProcXEle.Add(ProcXEle);

                }
            }
            return reportProcXEle;
        }

        private void btnFilterClear_Click(object sender, RoutedEventArgs e)
        {
            // Clears the filter text boxes in the grid control and drops all stored filters, so
            // GetFilterList returns a full copy of the master list.
            GarlaRex.ControlFactory.DynamicReportDataGrid.FilterTextBoxClear();
            filterDict = new Dictionary<string, string>();
            classList = GetFilterList();
            if (classList.Count > 0)
            {
                List<UserDefinedData> newList = new List<UserDefinedData>();
                newList.Add(new UserDefinedData());
                dynamicReport.dgReport.ItemsSource = null;
                // When rows exist, the grid is bound to a single blank row instead of them. The
                // total count still shows the size of the full list, and the footer is rebound to
                // its blank row.
                dynamicReport.dgReport.ItemsSource = newList;
                dynamicReport.dgFooter.ItemsSource = _userDataSource;
                ch.TotalRowCountUpdation(dynamicReport, classList.Count);
            }
            else
            {
            }
        }

        private void miReportSelectCheckAll_Click(object sender, RoutedEventArgs e)
        {
            if (_reportDataSource.Count > 0)
            {
                // Sets Select on every row of the master list, including rows hidden by the
                // current filter.
                foreach (UserDefinedData data in _reportDataSource)
                {
                    data.Select = 1;
                }
            }
        }

        private void miReportSelectUnCheckAll_Click(object sender, RoutedEventArgs e)
        {
            if (_reportDataSource.Count > 0)
            {
                foreach (UserDefinedData data in _reportDataSource)
                {
                    // Clears Select on every row of the master list, so a following delete sends
                    // nothing.
                    data.Select = 0;
                }
            }
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only unbinds the grid, leaving it empty; no blank row is added, and classList and
            // the master list are left unchanged.
            dynamicReport.dgReport.ItemsSource = null;
        }
    }
}
