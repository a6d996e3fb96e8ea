/*
 * Shows the rejected-stock-received-from-branches listing report in a WPF user control, with grid
 * columns built from a saved report configuration or from a built-in default layout. The
 * constructor reads the configuration once and keeps its standard columns, formula column,
 * group-by keys and values, conditions and colour columns in fields. Every later action reads
 * those fields. The view button fetches rows for the chosen dates through a stored procedure, then
 * filters them by conditions, groups them, applies formulas and binds the result to the grid.
 * Print, export, email, pivot and chart pass the grid, the summary data and both column layouts to
 * ConfigurationHelper.
 */
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

namespace RalbeFen.LandevelDynamicReports
{
    public partial class RejectedStockReceivedFromBranchesReportUC : UserControl, IReport
    {
        #region " Properties "

        /// <summary>
        /// Menu item passed to the constructor. Its MenuItemId and MenuItemName are used for the
        /// configuration lookup, printing, exporting and emailing, and it is also stored in the
        /// report's Tag.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Holds _summaryData, which is the DataContext of spOptions and carries the date strings
        /// the view button checks. ClearReportData replaces this instance, so spOptions must be
        /// rebound each time that happens.
        /// </summary>
        PurchaseListingReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows last bound to the grid by the view button. PrintMechanism prints only when this
        /// list has at least one row.
        /// </summary>
        List<PurchaseListingReportData> classList;

        ConfigurationHelper ch;
        /// <summary>
        /// Set only when the configuration has a FormulaColumn element with children. While it is
        /// null, the view button skips the formula step.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys from the configuration. Grouping runs only when valuesList is non-null and
        /// non-empty, so keys alone cause no grouping.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Filter conditions from the configuration, starting empty. The view button applies them
        /// only when the list has at least one entry.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Saved StandardColumns element, or null when the configuration has none. It is passed to
        /// print, advanced print and PrintMechanism alongside the default layout.
        /// </summary>
        XElement configColumnsListXEle;

        /// <summary>
        /// Replaced by a new "Columns" element inside ApplyingConfiguration. The constructor stores
        /// it in Tag only after that call, so Tag receives the rebuilt element and not this initial
        /// one.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        ReportConfigGroupByHelper gbh;

        TrailVersionHelper tvh;

        /// <summary>
        /// Columns the user chose for this menu item. They are merged with the saved or default
        /// columns whenever the grid, pivot or chart needs a column list.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        DataConnHelper dch;
        MSGHelper msh;

        public int ReportID { get; set; }

        #endregion

        #region " Constructors "

        /// <summary>
        /// Builds the control from menu data, then builds the grid columns from configuration
        /// before the control is shown.
        /// </summary>
        public RejectedStockReceivedFromBranchesReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            dch = new DataConnHelper();
            _menuItemId = _fmData.MenuItemId;
            tvh = new TrailVersionHelper();

            _viewModel = new PurchaseListingReportViewModel();
            classList = new List<PurchaseListingReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();

            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            msh = new MSGHelper();
            gbh = new ReportConfigGroupByHelper();
            // Loaded before ApplyingConfiguration, because that method merges this list into every
            // column set it adds to the grid.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            ApplyingConfiguration();
            // Runs after ApplyingConfiguration, so the summary panel binds to the view model
            // created just above.
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.Tag = _fmData;

            this.Loaded += RejectedStockReceivedFromBranchesReportUC_Loaded;
            // Stores the colour columns collected by ApplyingConfiguration so that code holding
            // only the control can reach them.
            this.Tag = colorsColumnXEle;

        }

        /// <summary>
        /// Once the control is in the visual tree, lets the helper set focus handling on the option
        /// controls in spOptions.
        /// </summary>
        private void RejectedStockReceivedFromBranchesReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Does not call InitializeComponent and leaves every field at its default value.
        /// </summary>
        public RejectedStockReceivedFromBranchesReportUC()
        {
        }

        #endregion

        /// <summary>
        /// Numbers row headers from one, so the row at index 0 shows "1" and the row at index 4
        /// shows "5".
        /// </summary>
        private void dgReport_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Handles Return in the grid through static state on DynamicReportDataGrid.
        /// </summary>
        private void dgReport_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ReportDataGridTextColumnNew crdgn = null;
            if (e.Key == Key.Return)
            {
                if (DynamicReportDataGrid.ReportTextBox != null)
                {
                    if (DynamicReportDataGrid.ReportTextBox.Tag != null)
                    {
                        crdgn = DynamicReportDataGrid.ReportTextBox.Tag as ReportDataGridTextColumnNew;
                    }
                }
                // The flag is cleared before focus moves, so one Return consumes it. A later
                // Return refocuses the text box only if the flag has been set true again.
                if (DynamicReportDataGrid.enterKeyChecked)
                {
                    DynamicReportDataGrid.enterKeyChecked = false;
                    DynamicReportDataGrid.ReportTextBox.Focus();
                }
            }
        }


        /// <summary>
        /// Reads the saved configuration for this menu item and dispatches each top-level child by
        /// name to the matching field or grid step.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement allColumnsXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (allColumnsXEle != null && allColumnsXEle.HasElements)
            {
                // Children with names other than the four handled here are ignored. If the
                // configuration has children but none is StandardColumns, no columns are added to
                // the grid by this method.
                foreach (XElement ele in allColumnsXEle.Elements())
                {
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Looks up the first StandardColumns child of the root, which is this same
                        // element when only one exists.
                        XElement standColEle = allColumnsXEle.Element("StandardColumns");
                        configColumnsListXEle = standColEle;
                        if (standColEle != null && standColEle.HasElements)
                        {
                            // Adds the saved columns, merged with the user's required columns, in
                            // the saved order.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standColEle.Elements().ToList()));

                            foreach (XElement confeles in standColEle.Elements())
                            {
                                // Only saved columns carrying a ColumnColor or RowColor child are
                                // collected, for the row and cell styling applied on view.
                                if (confeles.Element("ColumnColor") != null || confeles.Element("RowColor") != null)
                                {
                                    if (confeles.HasElements)
                                    {
                                        // Adding an element that already has a parent stores a
                                        // copy in colorsColumnXEle, so the saved configuration
                                        // tree is left unchanged.
                                        colorsColumnXEle.Add(confeles);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no columns falls back to the default
                            // layout. The two Elements calls step from the root through
                            // StandardColumns down to the Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }

                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formColEle = allColumnsXEle.Element("FormulaColumn");
                        if (formColEle != null && formColEle.HasElements)
                        {
                            FormulaEle = formColEle;
                        }
                    }

                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        // Within GroupByData only GroupByKeys and GroupByValues are read, and a
                        // later child with the same name overwrites the earlier list.
                        foreach (XElement confChildele in ele.Elements())
                        {
                            if (confChildele.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(confChildele);
                            }
                            else if (confChildele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(confChildele);
                            }
                        }
                    }
                    else if (ele.Name.ToString().Equals("Conditions"))
                    {
                        // The same helper method name is used here with an XElement to parse
                        // conditions, and in the view button with a row list to apply them.
                        conditionsList = gbh.GetConditionsDataList(ele);
                    }
                }
            }
            else
            {
                // No configuration, or an empty one, gives the default layout merged with the
                // user's required columns.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Builds the default column layout. Each Column element sets the binding property, the
        /// header text, the data type, the width and whether the column starts hidden. TypeId ties
        /// a column to a master type taken from LandevelEnums.MstTypeId, and the string is parsed
        /// again on every call. Only Qty has GroupSum and TotalSum set to 1, so it is the only
        /// column summed in groups and totals by default.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Defines 29 columns numbered RNo 0 to 28. Columns with a TypeId have the enum value
            // concatenated into the text as an integer before parsing.
            var str = @"<ReportConfigurationData>  
<StandardColumns>
<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />
<Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
<Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
<Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />
<Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
<Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
<Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'  TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Company) + "'  />" +

"<Column RNo='7' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Zone) + "'  />" +
"<Column RNo='8' Binding='Currency' ColumnName='Trans Currency' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Currency) + "'  />" +
"<Column RNo='9' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.ExchangeRateType) + "'  />" +

"<Column RNo='10' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +


"<Column RNo='11' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Location) + "'  />" +
 "<Column RNo='12' Binding='FromBranch' ColumnName='From Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Company) + "'  />" +

"<Column RNo='13' Binding='FromBranchZone' ColumnName='From Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Zone) + "'   />" +


"<Column RNo='14' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

"<Column RNo='15' Binding='DueDate' ColumnName='V Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
"<Column RNo='16' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' />" +
"<Column RNo='17' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
"<Column RNo='18' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
"<Column RNo='19' Binding='ProductDescription' ColumnName='Product Description' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
"<Column RNo='20' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='21' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'   TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Unit) + "' />" +

"<Column RNo='22' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='0' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
"<Column RNo='23' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
"<Column RNo='24' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
"<Column RNo='25' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
"<Column RNo='26' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Executive) + "'  />" +
"<Column RNo='27' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'   TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.StorageBin) + " ' />" +
"<Column RNo='28' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
" </StandardColumns>" +
"</ReportConfigurationData>";
            // Returns the ReportConfigurationData root. Callers that need the Column elements go
            // two levels down with Elements().Elements().
            return XElement.Parse(str);

        }

        /// <summary>
        /// Always reports 1 as this report's option value.
        /// </summary>
        public int ReportOptions() { return 1; }

        /// <summary>
        /// Always returns true without loading anything. Data is loaded only by the view button.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens print design in WithOutHF mode, passing three empty row instances in place of real
        /// header, body and summary data.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.WithOutHF.ToString());
            pdh.PrintDesignProcess(new PurchaseListingReportData(), new PurchaseListingReportData(), new PurchaseListingReportData(), PrintMode.WithOutHF.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the default layout and the saved layout, which is null when nothing is
            // saved, with the formula element, the summary data and the option panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport,GetColumnXElementList(),FormulaEle,configColumnsListXEle,_viewModel._summaryData,spOptions);
        }

        /// <summary>
        /// Same inputs as PrintReport apart from the control itself and the formula element.
        /// </summary>
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId,dynamicReport,GetColumnXElementList(),configColumnsListXEle,_viewModel._summaryData,spOptions);
        }

        /// <summary>
        /// Builds the visible columns from the saved and default layouts and prints classList with
        /// the summary data. When there are no rows it shows a message and returns false.
        /// </summary>
        bool PrintMechanism()
        {
            bool isPrinted = false;
            NewPrintHelper nph = new NewPrintHelper(_menuItemId);
            if (classList != null && classList.Count > 0)
            {
                List<ReportColumnsData> reportcolumns = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                isPrinted = nph.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, reportcolumns, spOptions);
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select Body.");
            }
            return isPrinted;
        }

        /// <summary>
        /// Exports the grid with the summary source and header values, and names the output after
        /// the menu item.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(),FormulaEle,_fmData.MenuItemName,_viewModel._summaryData,spOptions);
        }

        /// <summary>
        /// Exports the report with the same inputs as ExportReport and sends the exported file by
        /// email.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(),FormulaEle,_fmData.MenuItemName,_viewModel._summaryData,spOptions);
        }

        /// <summary>
        /// Hands the current grid layout and the default layout to ConfigHelperForTrans for saving,
        /// and always returns true.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        #region " Functionalities "

        /// <summary>
        /// Sets both date pickers to the current date and time, then discards the loaded report
        /// data.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();

        }

        /// <summary>
        /// Drops all shown data by creating a new view model, rebinding the summary panel to it and
        /// unbinding the grid.
        /// </summary>
        void ClearReportData()
        {
            _viewModel = new PurchaseListingReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
        }

        #endregion

        /// <summary>
        /// Applies the colour styles, checks both dates, then loads, filters, groups and computes
        /// the rows before binding them.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            // Both date strings on the summary data must be non-empty. When either is empty, the
            // else branch picks a message from the date pickers instead.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                var filterXEle = _viewModel.GetReportFilterXElement(Convert.ToInt32(LandevelEnums.MenuItemId.LandevelDashboards__LandevelGraphicalBoards__SalesBarGraph), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                // Rows come from the stored procedure named by the enum, filtered by this report's
                // transaction type and cast to PurchaseListingReportData.
                var resultList = dch.GetReportDataList(LandevelEnums.SPName.prRPTFTransactionWithStockDetails.ToString(), filterXEle, LandevelEnums.TransType.Rejected_Stock_Received_From_Branches_Report.ToString(), new PurchaseListingReportData()).Cast<PurchaseListingReportData>().ToList();
                if (resultList != null && resultList.Count > 0)
                {
                    // The order matters: conditions filter the raw rows first, grouping then works
                    // on the filtered rows, and formulas are computed last on the final rows.
                    if (conditionsList.Count > 0)
                    {
                        resultList = gbh.GetConditionsDataList(resultList, conditionsList).Cast<PurchaseListingReportData>().ToList(); ;
                    }
                    
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        resultList = gbh.GroupingTheGivenListByUsingKeysAndValues(resultList, keysList, valuesList, new PurchaseListingReportData()).Cast<PurchaseListingReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // ToList forces the Select to run so each row is changed in place by the
                        // formula helper. The list it builds is thrown away.
                        resultList.Select(x =>
                                  {
                                      ch.GetFormulaXeleData(x, FormulaEle);
                                      return x;
                                  }).ToList();
                    }
                    classList = resultList;

                    // Clearing ItemsSource first makes the grid drop its old rows before the new
                    // list is bound.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // Conditions or grouping can reduce a non-empty result to zero rows, and in
                    // that case the grid is left unbound.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // An empty result clears the whole report, including the summary values.
                    ClearReportData();
                }

            }
            else
            {
                // Picks the message from the pickers. If both pickers hold values but a date
                // string is empty, the "To Date" message is shown.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select To Date.");

                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select From Date.");
                }
            }
        }

        /// <summary>
        /// Only unbinds the grid and adds no row.
        /// </summary>
        void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;

        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Opens the pivot view with the user's required columns merged into the default
            // layout, not the saved one, along with the grid, the summary data and the formula
            // element.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Opens the chart view with the same inputs as the pivot, plus an empty row instance.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new PurchaseListingReportData() { });
        }
    }
}
