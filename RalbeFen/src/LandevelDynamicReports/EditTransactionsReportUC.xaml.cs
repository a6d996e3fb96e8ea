/*
 * Shows a date-bounded list of recorded transaction edits in a grid, lets the user filter it
 * column by column, tick rows, and delete the ticked records through the same stored procedure
 * that loads them. The constructor builds the columns from saved configuration, or from a built-in
 * default layout, and binds a single summary object to the options panel and footer. The View
 * button fetches rows, then applies configured conditions, grouping and formulas, and keeps the
 * result in _reportDataSource. Column filters always narrow a copy of that full list into
 * classList, which is what the grid, print, export and email use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.LandevelDynamicReports
{
    public partial class EditTransactionsReportUC : UserControl, IReport
    {
        LandevelMenuItemData _fmData;
        int _menuItemId = 0;
        /// <summary>
        /// Single object that carries both the From/To dates typed in the options panel and the
        /// footer totals written by SummaryData.
        /// </summary>
        EditTransactionsReportData _summaryData;
        /// <summary>
        /// Holds only _summaryData; it is shared by the footer grid and, when there is no data, by
        /// the body grid.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<EditTransactionsReportData> _summaryDataSource;
        /// <summary>
        /// Full processed result of the last View, before column filters; filtering, Check All and
        /// delete selection all start from this list.
        /// </summary>
        List<EditTransactionsReportData> _reportDataSource;
        /// <summary>
        /// Column filter text keyed by grid column name, for example "dgCreatedUser", with values
        /// stored lower-cased.
        /// </summary>
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently shown after column filters; print, export, email and the row count read
        /// this list.
        /// </summary>
        List<EditTransactionsReportData> classList = new List<EditTransactionsReportData>();
        ConfigurationHelper ch;
        XElement FormulaEle = null;
        List<string> keysList;
        List<string> valuesList;
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// StandardColumns element from the saved configuration; it stays null when the
        /// configuration has none, and printing then falls back to the default columns.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh = null;
        DataConnHelper dch = null;
        MSGHelper msh;

        public EditTransactionsReportUC()
        {

        }
        public EditTransactionsReportUC(LandevelMenuItemData fmData)
        {
            // Must run first so that spOptions and dynamicReport exist before columns and bindings
            // are added to them.
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();

            _summaryData = new EditTransactionsReportData();
            _reportDataSource = new List<EditTransactionsReportData>();
            _summaryDataSource = new System.Collections.ObjectModel.ObservableCollection<EditTransactionsReportData>();
            // The summary collection starts with its one element, so the footer and the empty body
            // grid show a row before any data is loaded.
            _summaryDataSource.Add(_summaryData);
            this.classList = new List<EditTransactionsReportData>();
            spOptions.DataContext = _summaryData;
            filterDict = new Dictionary<string, string>();
            this.keysList = new List<string>();
            this.valuesList = new List<string>();
            this.conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            // Columns, formulas, grouping and conditions are read here, before the grids are
            // bound, so the bound rows meet their final column set.
            ApplyingConfiguration();
            this.spOptions.DataContext = _summaryData;
            this.dynamicReport.dgReport.ItemsSource = _summaryDataSource;
            this.dynamicReport.dgFooter.ItemsSource = _summaryDataSource;
            dynamicReport.dgReport.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgReport_LoadingRow);
            dynamicReport.dgReport.PreviewKeyUp += new System.Windows.Input.KeyEventHandler(dgReport_PreviewKeyUp);
            // The grid stays editable as a whole; ApplyReadOnley locks every column except the
            // Select check box.
            dynamicReport.dgReport.IsReadOnly = false;

        }

        void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show one-based positions, so the row at index 0 is labelled "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();

        }

        void dgReport_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Enter)
            {

                // The Enter key only searches when the static flag on DynamicReportDataGrid is
                // set; it is reset afterwards so one key press leads to one search.
                if (DynamicReportDataGrid.enterKeyChecked)
                {
                    DoSearch();
                    DynamicReportDataGrid.enterKeyChecked = false;
                    DynamicReportDataGrid.ReportTextBox.Focus();
                }
            }
        }

        void DoSearch()
        {
            // The column name and typed text come from static members of DynamicReportDataGrid,
            // which the filter text boxes fill in.
            string key = DynamicReportDataGrid.textBoxName;
            string value = DynamicReportDataGrid.textBoxtest.ToLower();

            // Non-empty text adds or replaces that column's filter; empty text removes it, and
            // Remove on a key that is absent simply does nothing.
            if (!string.IsNullOrEmpty(value))
            {
                if (filterDict.ContainsKey(key))
                {
                    filterDict[key] = value;
                }
                else
                {
                    filterDict.Add(key, value);
                }
            }
            else
            {
                filterDict.Remove(key);
            }
            // Filters are re-applied to the full list, so clearing one column's text brings back
            // rows that only that filter had hidden.
            this.classList = GetFilterList();
            dynamicReport.dgReport.ItemsSource = classList;
            ch.TotalRowCountUpdation(dynamicReport, classList.Count);
            // When the filters match nothing, the grid gets one blank row instead of an empty
            // list.
            if (classList.Count == 0)
            {
                ClearandAddNewRowForReportDataGrid();
            }
        }
        /// <summary>
        /// Walks the saved configuration's child elements and routes each known element name to its
        /// setting; unrecognised names are skipped.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configDataXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (configDataXele != null && configDataXele.HasElements)
            {
                foreach (XElement ele in configDataXele.Elements())
                {
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement standadEle = configDataXele.Element("StandardColumns");
                        this.configColumnsListXEle = standadEle;
                        if (standadEle != null && standadEle.HasElements)
                        {
                            // The check-box column is added before the configured columns, so it
                            // is always the first column in both grids.
                            checkBoxColun();
                            // The whole configuration element is passed, not just StandardColumns,
                            // so AddDataGridColumns reads the column list from it.
                            dynamicReport.AddDataGridColumns(configDataXele);
                            this.ApplyReadOnley();
                        }
                        else
                        {
                            checkBoxColun();
                            // A StandardColumns element with no children still gets the eight
                            // default columns from GetColumnXElementList.
                            dynamicReport.AddDataGridColumns(GetColumnXElementList());
                            this.ApplyReadOnley();
                        }


                    }
                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement FormulaeELe = configDataXele.Element("FormulaColumn");
                        if (FormulaeELe != null && FormulaeELe.HasElements)
                        {
                            FormulaEle = FormulaeELe;
                        }

                    }
                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        // Grouping needs both lists; ViewButtonClickProcess only groups when the
                        // value list is non-empty.
                        foreach (XElement sEle in ele.Elements())
                        {
                            if (sEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(sEle);
                            }
                            else if (sEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(sEle);
                            }
                        }
                    }
                    else if (ele.Name.ToString().Equals("Conditions"))
                    {
                        this.conditionsList = gbh.GetConditionsDataList(ele);
                    }

                }



            }
            else
            {
                // Without any saved configuration the report uses the default layout.
                checkBoxColun();
                dynamicReport.AddDataGridColumns(GetColumnXElementList());
                this.ApplyReadOnley();
            }

        }
        private void ApplyReadOnley()
        {
            // Makes every column read-only except the check-box column, so users can only change
            // the Select flag.
            foreach (DataGridColumn dgc in dynamicReport.dgReport.Columns)
            {
                if (dgc is EntryDataGridCheckBoxColumn)
                {
                }
                else
                {
                    dgc.IsReadOnly = true;
                }

            }
        }
        private void checkBoxColun()
        {

            // Footer spacer of the same 70 width as the Select column, so the footer's columns
            // start at the same position as the body's.
            EntryDataGridTextColumn tc = new EntryDataGridTextColumn();
            tc.Width = 70.0;
            EntryDataGridCheckBoxColumn dg = new EntryDataGridCheckBoxColumn();
            dg.Width = 70;
            dg.Header = "Select";
            // Two-way binding with a PropertyChanged trigger writes each tick straight into the
            // row's Select value, which GetXElementForSave later reads.
            Binding b = new Binding("Select");
            b.Mode = BindingMode.TwoWay;
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            dg.Binding = b;
            dg.IsReadOnly = false;
            dynamicReport.dgReport.Columns.Add(dg);
            dynamicReport.dgFooter.Columns.Add(tc);

            MenuItem MenuItemParentCheckAll = new MenuItem() { Header = "Check All" };
            MenuItemParentCheckAll.Click += new RoutedEventHandler(miReportSelectCheckAll_Click);
            MenuItem MenuItemParentUncheckAll = new MenuItem() { Header = "Uncheck All" };
            MenuItemParentUncheckAll.Click += new RoutedEventHandler(miReportSelectUnCheckAll_Click);

            ContextMenu ReportContextMenu = new ContextMenu();
            ReportContextMenu.Items.Add(MenuItemParentCheckAll);
            ReportContextMenu.Items.Add(MenuItemParentUncheckAll);

            // The plain "Select" header is replaced by a text block carrying the Check All /
            // Uncheck All context menu, so the menu opens by right-clicking the header.
            TextBlock tb = new TextBlock() { Text = "Select" };
            tb.Margin = new Thickness(20, 0, 0, 0);
            tb.ContextMenu = ReportContextMenu;
            dg.Header = tb;
        }
        /// <summary>
        /// Default layout of eight text columns. It is used when no saved columns exist, and as the
        /// reference list for printing and for saving the layout.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xmlstring = "<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='TransactionName' ColumnName='Transaction Name' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' /><Column RNo='1' Binding='EditedVNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' /><Column RNo='2' Binding='CreatedUser' ColumnName='Created User' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' /><Column RNo='3' Binding='CreatedDate' ColumnName='Created Date' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' /><Column RNo='4' Binding='CreatedTime' ColumnName='Created Time' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' /><Column RNo='5' Binding='EditedUser' ColumnName='Edited User' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' /><Column RNo='6' Binding='EditedDate' ColumnName='Edited Date' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' /><Column RNo='7' Binding='EditedTime' ColumnName='Edited Time' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' /></StandardColumns></ReportConfigurationData>  ";

            return XElement.Parse(xmlstring);
        }
        /// <summary>
        /// Builds the request sent to the stored procedure, shaped as ReportData/Options with
        /// MenuItemId, FromDate and ToDate attributes; the dates arrive already in yyyyMMdd form.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement reportFilterXele = new XElement(
                                                  "ReportData",
                                                  new XElement("Options",
                                                          new XAttribute("MenuItemId", menuItemId),
                                                          new XAttribute("FromDate", fromDate),
                                                          new XAttribute("ToDate", toDate)
                                                          )
                                                      );
            return reportFilterXele;
        }
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ViewButtonClickProcess();
        }

        void ViewButtonClickProcess()
        {
            // Nothing happens, not even a row count update, unless both dates are filled in.
            if (!string.IsNullOrEmpty(_summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_summaryData.ToDateAsyyyyMMdd))
            {
                XElement reportFilterXEle = GetReportFilterXElement(_fmData.MenuItemId, _summaryData.FromDateAsyyyyMMdd, _summaryData.ToDateAsyyyyMMdd);
                List<EditTransactionsReportData> dataList = new List<EditTransactionsReportData>();
                // Same stored procedure as the delete in btnClearData_Click, chosen here by the
                // Select transaction type.
                dataList = dch.GetReportDataList(SPName.USP_GET_ReportData_For_ActionRecord.ToString(), reportFilterXEle, TransType.Select.ToString(), new EditTransactionsReportData()).Cast<EditTransactionsReportData>().ToList();
                if (dataList != null && dataList.Count > 0)
                {
                    
                    // Order matters: conditions drop rows first, grouping then merges what is
                    // left, and formulas are computed on the grouped rows.
                    if (this.conditionsList.Count > 0)
                    {
                        dataList = gbh.GetConditionsDataList(dataList, this.conditionsList).Cast<EditTransactionsReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        dataList = gbh.GroupingTheGivenListByUsingKeysAndValues(dataList, keysList, valuesList, new EditTransactionsReportData()).Cast<EditTransactionsReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // The Select is enumerated with ToList only to run the formula on each
                        // row; the projected list itself is discarded.
                        dataList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    // The processed list becomes the base for later filtering, so filters typed
                    // before View are applied straight away to the new data.
                    _reportDataSource = dataList;
                    classList = GetFilterList();

                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Totals are computed from the filtered rows, not from the full list.
                    SummaryData(classList, FormulaEle);
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // On an empty result the base list is reset, so later filter changes and Check
                    // All work on no rows.
                    _reportDataSource = new List<EditTransactionsReportData>();
                    ClearReportData();
                }
                ch.TotalRowCountUpdation(dynamicReport, classList.Count);
            }
        }
        /// <summary>
        /// Uses reflection to sum every decimal property of the rows into the same property of
        /// _summaryData; for example, two rows with 10.5 and 4 give 14.5. Non-decimal properties
        /// are left unchanged.
        /// </summary>
        public void SummaryData(List<EditTransactionsReportData> list, XElement formulaXEle)
        {
            var props = _summaryData.GetType().GetProperties();

            foreach (System.Reflection.PropertyInfo info in props)
            {
                string typName = info.PropertyType.Name.ToString();

                if (typName.Equals("Decimal"))
                {
                    // Convert.ToDecimal turns a null value into 0, so empty cells do not stop the
                    // sum.
                    _summaryData.GetType().GetProperty(info.Name).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(info.Name).GetValue(x, null))), null);
                }
            }
            ListHelper lsth = new ListHelper();
            // Formula-column totals are filled in afterwards, on top of the plain sums.
            lsth.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);

        }
        /// <summary>
        /// Copies the full list and narrows it once per active filter, so several filters combine,
        /// each one keeping only rows that passed the ones before.
        /// </summary>
        List<EditTransactionsReportData> GetFilterList()
        {
            List<EditTransactionsReportData> filteredList = _reportDataSource.ToList();
            ReportFilterHelper rfh = new ReportFilterHelper();
            string dgName = string.Empty;
            if (filterDict.Keys.Count > 0)
            {
                foreach (var key in filterDict.Keys)
                {
                    // Keys not listed in the switch fall to default and filter nothing.
                    string name = key.ToString();
                    switch (name)
                    {
                        case "dgTransactionName":
                            // The column is found by its name in the grid; its ButtonContent is
                            // passed to the filter helper along with the filter text.
                            dgName = (dynamicReport.dgReport.FindName(name) as ReportDataGridTextColumnNew).ButtonContent;
                            // Removing the two-character "dg" prefix gives the row property name,
                            // so "dgTransactionName" filters on TransactionName.
                            filteredList = rfh.GetStringFilterList(dgName, filteredList, name.Remove(0, 2), filterDict[name]).Cast<EditTransactionsReportData>().ToList();
                            break;
                        case "dgEditedVNo":
                            dgName = (dynamicReport.dgReport.FindName(name) as ReportDataGridTextColumnNew).ButtonContent;
                            filteredList = rfh.GetStringFilterList(dgName, filteredList, name.Remove(0, 2), filterDict[name]).Cast<EditTransactionsReportData>().ToList();
                            break;
                        case "dgCreatedDate":
                            dgName = (dynamicReport.dgReport.FindName(name) as ReportDataGridTextColumnNew).ButtonContent;
                            filteredList = rfh.GetStringFilterList(dgName, filteredList, name.Remove(0, 2), filterDict[name]).Cast<EditTransactionsReportData>().ToList();
                            break;
                        case "dgCreatedTime":
                            dgName = (dynamicReport.dgReport.FindName(name) as ReportDataGridTextColumnNew).ButtonContent;
                            filteredList = rfh.GetStringFilterList(dgName, filteredList, name.Remove(0, 2), filterDict[name]).Cast<EditTransactionsReportData>().ToList();
                            break;
                        case "dgCreatedUser":
                            dgName = (dynamicReport.dgReport.FindName(name) as ReportDataGridTextColumnNew).ButtonContent;
                            filteredList = rfh.GetStringFilterList(dgName, filteredList, name.Remove(0, 2), filterDict[name]).Cast<EditTransactionsReportData>().ToList();
                            break;
                        case "dgEditedDate":
                            dgName = (dynamicReport.dgReport.FindName(name) as ReportDataGridTextColumnNew).ButtonContent;
                            filteredList = rfh.GetStringFilterList(dgName, filteredList, name.Remove(0, 2), filterDict[name]).Cast<EditTransactionsReportData>().ToList();
                            break;
                        case "dgEditedTime":
                            dgName = (dynamicReport.dgReport.FindName(name) as ReportDataGridTextColumnNew).ButtonContent;
                            filteredList = rfh.GetStringFilterList(dgName, filteredList, name.Remove(0, 2), filterDict[name]).Cast<EditTransactionsReportData>().ToList();
                            break;
                        case "dgEditedUser":
                            dgName = (dynamicReport.dgReport.FindName(name) as ReportDataGridTextColumnNew).ButtonContent;
                            filteredList = rfh.GetStringFilterList(dgName, filteredList, name.Remove(0, 2), filterDict[name]).Cast<EditTransactionsReportData>().ToList();
                            break;

                        default:
                            break;
                    }
                } /* ..end foreach.. */
            }    /* ..end if.. */

            return filteredList;
        }

        private void btnFilterClear_Click(object sender, RoutedEventArgs e)
        {
            // Clears the filter text boxes and the stored filters together, so the next search
            // does not bring back an old filter.
            DynamicReportDataGrid.FilterTextBoxClear();
            filterDict = new Dictionary<string, string>();
            classList = GetFilterList();
            // With filters gone this is the whole last result; when that is empty the grid is
            // reset to the summary row instead.
            if (classList.Count > 0)
            {
                dynamicReport.dgReport.ItemsSource = classList;
                dynamicReport.dgFooter.ItemsSource = _summaryDataSource;
                ch.TotalRowCountUpdation(dynamicReport, classList.Count);
            }
            else
            {
                ClearReportData();
            }

        }

        public int ReportID { get; set; }

        public int ReportOptions()
        {
            // Reports that this screen works on the current record option.
            return (int)ReportOption.CurrentRecord;
        }

        public bool ViewReport()
        {
            return true;
        }
        public bool AdvPrintReport()
        {
            return true;
        }
        /// <summary>
        /// Opens the print layout designer in listing mode, using empty report rows as the field
        /// templates.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper printHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.Listing.ToString());
            printHelper.PrintDesignProcess(new EditTransactionsReportData(), new EditTransactionsReportData(), new EditTransactionsReportData(), PrintMode.Listing.ToString());
        }

        public bool PrintReport()
        {
            return PrintMechanism();
        }
        bool PrintMechanism()
        {
            bool result = false;
            NewPrintHelper printHelper = new NewPrintHelper(_menuItemId);

            // Printing needs at least one visible row; otherwise the user gets a message and false
            // is returned.
            if (classList != null && classList.Count > 0)
            {
                // Visible columns come from the saved StandardColumns when present, otherwise from
                // the default layout.
                List<ReportColumnsData> printColumns = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());                
                result = printHelper.PrintProcessForReports(_summaryData, classList, _summaryData, true, printColumns);
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Select Body.");
            }
            return result;
        }
        public string ExportReport()
        {
            // Exports the grid with the filtered rows and the summary row, named after the menu
            // item.
            return ch.ExportReportWithSummaryForListingReport(dynamicReport.dgReport, classList, _summaryDataSource, _fmData.MenuItemName);
        }

        public bool EmailReport(XElement xele)
        {
            // Sends the same filtered rows and summary as the export.
            return ch.ExportedFileSendToEmailForListingReports(_menuItemId, dynamicReport.dgReport, classList, _summaryDataSource, _fmData.MenuItemName);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cfh = new ConfigHelperForTrans();
            // Stores the grid's current column layout for this menu item, with the default layout
            // passed as the reference.
            cfh.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            ClearReportData();
        }
        /// <summary>
        /// Resets the screen to its startup state, where the summary collection again holds only
        /// _summaryData and both grids show it.
        /// </summary>
        void ClearReportData()
        {
            // Clearing and re-adding keeps a single summary element even if the collection was
            // changed.
            _summaryDataSource.Clear();
            _summaryDataSource.Add(_summaryData);
            spOptions.DataContext = _summaryData;

            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = _summaryDataSource;
            dynamicReport.dgFooter.ItemsSource = _summaryDataSource;


            // Emptying classList makes printing refuse and sets the displayed row count to zero.
            classList.Clear();
            ch.TotalRowCountUpdation(dynamicReport, classList.Count);
        }
        void TotalRowCountUpdation()
        {
            dynamicReport.lblTotalRowsCount.Content = classList.Count;
        }
        private void btnClearData_Click(object sender, RoutedEventArgs e)
        {
            // Deletion works from the full base list, so ticked rows that a column filter hides
            // are deleted too.
            if (_reportDataSource != null && _reportDataSource.Count>0)
            {
                XElement xmlActionIds = GetXElementForSave();

                if (xmlActionIds.HasElements)
                {
                    // Sends the ticked TransIds to the stored procedure with the Dele transaction
                    // type.
                    string result = dch.GetResultFromDataBase(SPName.USP_GET_ReportData_For_ActionRecord.ToString(), xmlActionIds, TransType.Dele.ToString());
                    // An empty result string is taken as success; the report is then reloaded with
                    // the same dates so the deleted rows disappear.
                    if (string.IsNullOrEmpty(result))
                    {
                        msh.MessageBox(MessageType.Information, "Data Cleared SucessFully.");
                        ViewButtonClickProcess();
                    }
                }
            }

        }
        /// <summary>
        /// Builds a Report element with one ReportData child holding TransId for each row whose
        /// Select is above 0; with nothing ticked it has no children and no delete is sent.
        /// </summary>
        XElement GetXElementForSave()
        {
            XElement xmlActionIds = new XElement("Report");
            foreach (EditTransactionsReportData rdata in _reportDataSource)
            {
                if (rdata.Select > 0)
                {
                    XElement xmlrdata = new XElement("ReportData",
                                       new XAttribute("TransId", rdata.TransId));
                    xmlActionIds.Add(xmlrdata);
                }
            }
            return xmlActionIds;
        }
        /// <summary>
        /// Ticks every row of the full base list, including rows hidden by filters.
        /// </summary>
        private void miReportSelectCheckAll_Click(object sender, RoutedEventArgs e)
        {
            if (_reportDataSource.Count > 0)
            {
                foreach (EditTransactionsReportData rdata in _reportDataSource)
                {
                    rdata.Select = 1;
                }
            }
        }
        /// <summary>
        /// Unticks every row of the full base list, including rows hidden by filters.
        /// </summary>
        private void miReportSelectUnCheckAll_Click(object sender, RoutedEventArgs e)
        {
            if (_reportDataSource.Count > 0)
            {
                foreach (EditTransactionsReportData rdata in _reportDataSource)
                {
                    rdata.Select = 0;
                }
            }
        }
        /// <summary>
        /// Binds the body grid to a list holding one default-constructed row, so the grid still
        /// shows a row when no data matches.
        /// </summary>
        void ClearandAddNewRowForReportDataGrid()
        {
            List<EditTransactionsReportData> list = new List<EditTransactionsReportData>();
            list.Add(new EditTransactionsReportData());
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = list;

        }
    }
}
