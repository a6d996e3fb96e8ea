/*
 * Drives a report screen that lists checkout vouchers in a date range and lets the user
 * reverse-delete the linked transactions of the vouchers they select. The constructor reads the
 * saved report configuration to build the grid columns and to load the cell colours, formula,
 * grouping and condition settings. The View path then applies those settings to rows fetched from
 * a stored procedure. Each row's Select value holds its selection. Delete validates every selected
 * voucher with its own database call, sends all valid ones in one bulk request, and then either
 * reruns the view for the same dates or clears the screen. The IReport members pass the grid,
 * summary data and column XML to shared helpers for printing, export, email, pivot and chart.
 */
#region NameSpaces

using PrivoLia;
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;



#endregion NameSpaces

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for ReverseDeletionOfLinkedTransactionsInRoomServicesUC.xaml
    /// </summary>
    public partial class ReverseDeletionOfLinkedTransactionsInRoomServicesUC : UserControl, IReport
    {
        #region Variables

        /// <summary>
        /// Menu item data for this screen. The constructor overwrites it, and it also becomes the
        /// grid's Tag and the key for configuration lookups.
        /// </summary>
        FusilMenuItemData _fmData = new FusilMenuItemData();
        int _menuItemId;
        /// <summary>
        /// Holds the date range and summary values bound to spOptions. ClearReportData replaces the
        /// whole instance, so the DataContext has to be reassigned every time that happens.
        /// </summary>
        ReverseDeletionOfLinkedTransactionsInRSViewModel _viewModel = new ReverseDeletionOfLinkedTransactionsInRSViewModel();
        Dictionary<string, string> filterDict = new Dictionary<string, string>();
        /// <summary>
        /// Rows currently shown in the grid. It is the same list assigned as ItemsSource, so Select
        /// values changed through the grid's checkboxes are visible here when Delete runs.
        /// </summary>
        List<ReverseDeletionOfLinkedTransactionsInRSData> classList = new List<ReverseDeletionOfLinkedTransactionsInRSData>();
        ConfigurationHelper ch = new ConfigurationHelper();
        /// <summary>
        /// Stays null unless the configuration has a non-empty FormulaColumn element, and the View
        /// path skips formula evaluation while it is null.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys from the configuration. Grouping only happens when valuesList is
        /// non-empty, whatever this list holds.
        /// </summary>
        List<string> keysList = new List<string>();
        List<string> valuesList = new List<string>();
        /// <summary>
        /// Conditions read from the configuration. When the list is non-empty, they filter the
        /// fetched rows before grouping.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList = new List<ReportConfigConditionsData>();
        /// <summary>
        /// ApplyingConfiguration replaces this element with a fresh "Columns" element that holds
        /// only the configured columns that carry a ColumnColor child.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Stays null when the configuration has no StandardColumns element, and is passed to the
        /// print helpers as it is.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh = new ReportConfigGroupByHelper();
        TrailVersionHelper tvh = new TrailVersionHelper();
        /// <summary>
        /// Must be loaded before ApplyingConfiguration runs, because every column-building call
        /// combines it with the configured or default columns.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch = new DataConnHelper();
        MSGHelper msh = new MSGHelper();

        #endregion Variables

        #region Constructor

        /// <summary>
        /// Builds the XAML content, loads the user's required columns and the saved configuration,
        /// and binds the options panel to the view model's summary data.
        /// </summary>
        public ReverseDeletionOfLinkedTransactionsInRoomServicesUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;

            _menuItemId = _fmData.MenuItemId;
            // This has to come before ApplyingConfiguration, which reads userRequiredColumnsList
            // to build the grid columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);//To get the Data to bind the column names to gridcontrol

            ApplyingConfiguration();

            // The options panel binds to the summary data, which carries the From/To dates that
            // the View path requires.
            spOptions.DataContext = _viewModel._summaryData;
            this.Loaded += ReverseDeletionOfLinkedTransactionsInRoomServicesUC_Loaded;

            dynamicReport.Tag = _fmData;//To use this Tag for saving the Layout Changes
            // Set after ApplyingConfiguration so the Tag refers to the rebuilt colour element and
            // not the one created by the field initializer.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Leaves every field at its initializer and does not call InitializeComponent, so none of
        /// the named XAML elements exist on an instance built this way.
        /// </summary>
        public ReverseDeletionOfLinkedTransactionsInRoomServicesUC()
        {
        }

        #endregion Constructor

        #region Events
        /// <summary>
        /// The columns are created in code by AddDataGridColumns, so the Select checkbox cell and
        /// header templates and the LT button cell template are attached from the control's
        /// resources once it has loaded.
        /// </summary>
        private void ReverseDeletionOfLinkedTransactionsInRoomServicesUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);

            // The loop variable's type means every grid column is treated as a
            // DevExpGridTextColumn.
            foreach (DevExpGridTextColumn column in this.dynamicReport.dgReport.Columns)
            {
                if (column.FieldName.Equals("Select"))
                {
                    column.CellTemplate = (DataTemplate)this.Resources["Select"];
                    column.HeaderTemplate = (DataTemplate)this.Resources["HeaderSelect"];
                }
                else if (column.FieldName.Equals("LT"))
                {
                    column.CellTemplate = (DataTemplate)this.Resources["LT"];
                }
            }
        }

        #endregion Events

        #region Methods
        /// <summary>
        /// Walks the top-level children of the saved configuration and dispatches on each child's
        /// name. StandardColumns builds the grid columns, FormulaColumn sets FormulaEle,
        /// GroupByData fills keysList and valuesList, and Conditions fills conditionsList.
        /// </summary>
        void ApplyingConfiguration()
        {
            //Configured data loads here
            XElement XeleData = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            // Started fresh so that only colour-bearing columns from this configuration end up in
            // it.
            colorsColumnXEle = new XElement("Columns");

            if (XeleData != null && XeleData.HasElements)
            {
                foreach (var item in XeleData.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element() returns the first StandardColumns child, so if the name
                        // appears more than once, each matching iteration uses that first one.
                        XElement standardColumns = XeleData.Element("StandardColumns");
                        configColumnsListXEle = standardColumns;

                        // An empty StandardColumns element falls back to the six default columns
                        // from GetColumnXElementList, the same as a missing or empty
                        // configuration.
                        if (standardColumns != null && standardColumns.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumns.Elements().ToList()));

                            foreach (var columnWithColor in standardColumns.Elements())
                            {
                                // Only columns that have a ColumnColor child are collected. Adding
                                // an element that already has a parent stores a copy under the new
                                // parent, so the configuration tree itself is unchanged.
                                if (columnWithColor.Element("ColumnColor") != null && columnWithColor.HasElements)
                                {
                                    colorsColumnXEle.Add(columnWithColor);
                                }
                            }
                        }
                        else
                        {
                            //For empty xelement loading
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));

                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumnXEle = XeleData.Element("FormulaColumn");

                        if (formulaColumnXEle != null && formulaColumnXEle.HasElements)
                        {
                            FormulaEle = formulaColumnXEle;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        // A GroupByData element can hold GroupByKeys and GroupByValues children,
                        // and any other child names are ignored.
                        foreach (var element in item.Elements())
                        {
                            if (element.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(element);
                            }
                            else if (element.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(element);

                            }
                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(item);

                    }
                }
            }
            else
            {
                //For empty xelement loading
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));

            }
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ViewButtonClick();

        }

        /// <summary>
        /// Cell colour styles are applied to the grid before the data is fetched, so the new rows
        /// render with the configured colours.
        /// </summary>
        private void ViewButtonClick()
        {
            ch.AssignCellStyle(this.dynamicReport.dgReport, colorsColumnXEle);

            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Fetches rows for the entered date range, then narrows them by conditions, groups them
        /// and runs formulas, in that order, before binding them to the grid.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // Both dates must be non-empty. Otherwise nothing is fetched and an error message is
            // shown.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter is built from the checkout menu item id and the two dates in yyyyMMdd
                // form.
                XElement reportXele = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.CheckOutData), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                // The generic helper returns untyped objects, so the result is cast back to the
                // row type. The empty instance tells the helper which type to fill.
                List<ReverseDeletionOfLinkedTransactionsInRSData> reports = dch.GetReportDataList(SPName.FusilHms_Sp_GetUsrReportDetails.ToString(), reportXele, TransType.ReverseDeletionOfLinkedTransactionsInRSDetailsForDisplayInSP.ToString(), new ReverseDeletionOfLinkedTransactionsInRSData()).Cast<ReverseDeletionOfLinkedTransactionsInRSData>().ToList();

                // A null or empty result clears the grid and resets the view model instead of
                // binding.
                if (reports != null && reports.Count > 0)
                {
                    //If Conditions Having the Values,Then It will Enter this If loop here..
                    if (conditionsList.Count > 0)
                    {
                        // Rows that fail the configured conditions are removed here, so the list
                        // can become empty even though the fetch returned rows.
                        reports = gbh.GetConditionsDataList(reports, conditionsList).Cast<ReverseDeletionOfLinkedTransactionsInRSData>().ToList();

                    }
                    //For getting Grouping By Data from Xelement..
                    if (keysList != null && valuesList != null && valuesList.Count > 0)//values list is mandatory for grouping by purpose
                    {
                        // Grouping runs only when valuesList is non-empty, and the result replaces
                        // the row list with the grouped rows.
                        reports = gbh.GroupingTheGivenListByUsingKeysAndValues(reports, keysList, valuesList, new ReverseDeletionOfLinkedTransactionsInRSData()).Cast<ReverseDeletionOfLinkedTransactionsInRSData>().ToList();
                    }

                    //for Using Formula Column Values and Executing Formula on That Columns..
                    if (FormulaEle != null)
                    {
                        // The projection is forced with ToList only for its side effect.
                        // GetFormulaXeleData writes the formula results into each existing row
                        // object, and the returned list is discarded.
                        reports.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    classList = reports;

                    // Clearing the source first makes the grid reread the rows even when the same
                    // list instance is assigned again.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // Covers the case where condition filtering removed every fetched row.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    ClearReportData();
                }

            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please enter CheckOut Voucher No.");
            }
        }
        /// <summary>
        /// Asks the database whether one checkout voucher qualifies for reverse deletion. A result
        /// of exactly "0" means yes, and an empty, null or any other result means no.
        /// </summary>
        private bool ValidCheckoutVNo(long checkOutTransId)
        {
            XElement InputXele = new XElement("ReportData",
            new XElement("Options", new XAttribute("CheckOutMenuItemId", Convert.ToInt32(MenuItemId.CheckOutData))
                                    , new XAttribute("CheckInMenuItemId", Convert.ToInt32(MenuItemId.CheckInData))
                                    , new XAttribute("StatusUpdationMenuItemId", Convert.ToInt32(MenuItemId.GuestHouseReservationStatusUpdation))
                                    , new XAttribute("CheckOutTransId", checkOutTransId)));

            string tType = TransType.ReverseDeletionOfLinkedTransactionsInRSValidation.ToString();

            // The checkout, check-in and status-updation menu ids go with the transaction id so
            // the procedure can look up the linked records.
            string Result = dch.GetResultFromDataBase(SPName.FusilHms_Sp_GetUsrReportDetails.ToString(), InputXele, tType);

            if (!string.IsNullOrEmpty(Result))
            {
                if (Result == "0")
                {
                    return true;

                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Default layout of six columns (Select, Date, Voucher No, Ref Bill No, Remarks, LT), used
        /// when no saved layout exists and by the print, export, pivot and chart paths.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            //For default xml loading...

            string xEleString = "<ReportConfigurationData> <StandardColumns> " + Environment.NewLine +
            "<Column RNo='1' Binding='Select' ColumnName='Select' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
              "  <Column RNo='2' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
              "  <Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
              "<Column RNo='4' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
              "<Column RNo='5' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
              "<Column RNo='6' Binding='LT' ColumnName='LT' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
              "  </StandardColumns></ReportConfigurationData>";

            // Parsed again on every call, so each caller gets its own tree. Callers reach the
            // Column elements through Elements().Elements(), which goes from the root to
            // StandardColumns to each Column.
            XElement addXele = XElement.Parse(xEleString);

            return addXele;
        }

        #endregion Methods

        #region IReport
        public int ReportID { get; set; }

        public int ReportOptions()
        {
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// The helper receives three empty row instances, one per argument, and no fetched data.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper printHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.PrintDesign.ToString());
            printHelper.PrintDesignProcess(new ReverseDeletionOfLinkedTransactionsInRSData(), new ReverseDeletionOfLinkedTransactionsInRSData(), new ReverseDeletionOfLinkedTransactionsInRSData(), PrintMode.PrintDesign.ToString());
        }

        /// <summary>
        /// Passes both the default column XML and the configured columns, which may be null,
        /// together with FormulaEle, which may also be null.
        /// </summary>
        public bool PrintReport()
        {
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);

        }

        /// <summary>
        /// Saves the grid's current layout against this menu item, using the default columns as the
        /// base, and always reports success.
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

        /// <summary>
        /// Resets both date pickers to today and then clears the grid, the selection header and the
        /// view model.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;

            ClearReportData();
        }

        /// <summary>
        /// Replaces the view model, so the date range and summary values entered in the options
        /// panel are discarded unless the caller restores them.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new ReverseDeletionOfLinkedTransactionsInRSViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;

            // classList is the list the grid was bound to, so clearing it also drops the rows that
            // Delete would scan.
            classList.Clear();

            foreach (DevExpress.Xpf.Grid.GridColumn column in this.dynamicReport.dgReport.Columns)
            {
                if (column.FieldName.Equals("Select"))
                {
                    // Assigning the same template again would not register as a change, so the
                    // template is set to null first to force the header, and its select-all
                    // checkbox, to be rebuilt.
                    column.HeaderTemplate = null;
                    column.HeaderTemplate = (DataTemplate)this.Resources["HeaderSelect"];

                }

            }
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        #endregion IReport

        #region PivotandChart

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The column list is rebuilt from the user's required columns plus the six default
            // columns, not from the saved configuration, and the same holds for the chart.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ReverseDeletionOfLinkedTransactionsInRSData());
        }

        #endregion PivotandChart

        #region NewCode

        /// <summary>
        /// Handles the LT button in a grid row by fetching that voucher's linked transaction
        /// details with the row's TransId as the checkout id.
        /// </summary>
        private void btnLT_Click(object sender, RoutedEventArgs e)
        {

            var btn = sender as Button;

            if (btn != null)
            {

                // Resolves the data object of the grid row that contains the clicked button.
                ReverseDeletionOfLinkedTransactionsInRSData row = (ReverseDeletionOfLinkedTransactionsInRSData)EditGridCellDataHelper.GetButtonRowData(btn);

                if (row != null)
                {
                    XElement InputXele = new XElement("ReportData",
                    new XElement("Options", new XAttribute("CheckOutMenuItemId", Convert.ToInt32(MenuItemId.CheckOutData))
                                           , new XAttribute("CheckInMenuItemId", Convert.ToInt32(MenuItemId.CheckInData))
                                           , new XAttribute("StatusUpdationMenuItemId", Convert.ToInt32(MenuItemId.GuestHouseReservationStatusUpdation))
                                           , new XAttribute("CheckOutTransId", row.TransId)));

                    string tType = TransType.ReverseDeletionOfLinkedTransactionsInRSDetails.ToString();

                    List<ReverseDeletionOfLinkedTransactionsInRSData> reports = dch.GetReportDataList(SPName.FusilHms_Sp_GetUsrReportDetails.ToString(), InputXele, tType, new ReverseDeletionOfLinkedTransactionsInRSData()).Cast<ReverseDeletionOfLinkedTransactionsInRSData>().ToList();

                    if (reports != null && reports.Count > 0)
                    {
                        // The details control is constructed only when the fetch returned at least
                        // one row.
                        RCOLinkedTransactionsUC rcoLKT = new RCOLinkedTransactionsUC(reports);

                    }
                }
            }

        }
        /// <summary>
        /// Splits the selected rows into those that pass ValidCheckoutVNo and those that fail,
        /// deletes all passing vouchers in one request, and then reports any failures.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (classList != null && classList.Count > 0)
            {
                List<ReverseDeletionOfLinkedTransactionsInRSData> vNotDeletedList = new List<ReverseDeletionOfLinkedTransactionsInRSData>();
                List<long> rcoTransIdList = new List<long>();

                foreach (var item in classList)
                {
                    // Select is set to 1 by the row or header checkbox and to 0 when cleared, and
                    // any positive value counts as selected.
                    if (item.Select > 0)
                    {
                        // Each selected row costs one database round trip here, before any
                        // deletion happens.
                        if (!ValidCheckoutVNo(item.TransId))
                        {
                            vNotDeletedList.Add(item);
                        }
                        else
                        {
                            rcoTransIdList.Add(item.TransId);
                        }
                    }
                }

                // All passing vouchers go in a single request. If none passed, no delete request
                // is sent.
                if (rcoTransIdList != null && rcoTransIdList.Count > 0) BulkDeleteAllLinkedTransactions(rcoTransIdList);

                if (vNotDeletedList != null && vNotDeletedList.Count > 0)
                {
                    // Builds a comma-separated list of the rejected voucher numbers. For example,
                    // vouchers A, B and C give "A,B,C", with no comma after the last item because
                    // it matches the final list element.
                    string vNos = string.Empty;
                    foreach (var item in vNotDeletedList)
                    {
                        if (item == vNotDeletedList[vNotDeletedList.Count - 1])
                        {//For Comma
                            vNos += item.VoucherNo;
                        }
                        else
                            vNos += item.VoucherNo + ",";
                    }
                    msh.MessageBox(MessageType.Error, "CheckOut VoucherNos " + vNos + " can't be deleted.Since their pendings were executed or they are available for direct deletion.");
                    // ClearReportData replaces the view model. Saving and restoring it keeps the
                    // entered dates, so the rerun view uses the same range and shows what is left.
                    var viewModel = _viewModel;
                    ClearReportData();
                    _viewModel = viewModel;
                    spOptions.DataContext = _viewModel._summaryData;
                    ViewButtonClick();
                }
                else
                {
                    // This branch is reached only when every selected voucher passed validation,
                    // or when no row was selected at all.
                    msh.MessageBox(MessageType.Error, "All CheckOut Vouchers and its linked transactions are deleted.");
                    ClearReport();
                }
            }
        }

        private void DeleteAllLinkedTransactions(ReverseDeletionOfLinkedTransactionsInRSData data)
        {
            string timeFormat = string.Format("{0:HH:mm:ss}", DateTime.Now);
            XElement InputXele = new XElement("ReportData",
            new XElement("Options", new XAttribute("CheckOutMenuItemId", Convert.ToInt32(MenuItemId.CheckOutData))
                                    , new XAttribute("CheckInMenuItemId", Convert.ToInt32(MenuItemId.CheckInData))
                                    , new XAttribute("StatusUpdationMenuItemId", Convert.ToInt32(MenuItemId.GuestHouseReservationStatusUpdation))
                                    , new XAttribute("CheckOutTransId", data.TransId)
                                    , new XAttribute("MenuItemId", _fmData.MenuItemId)
                                    , new XAttribute("VS", "ARS")
                                    , new XAttribute("VN", 1)
                                    , new XAttribute("UserId", LoginUserSession._userId)
                                    , new XAttribute("DeletedDate", DateTime.Now.ToString("yyyy-MM-dd"))
                                    , new XAttribute("DeletedTime", timeFormat)
                                    ));

            string tType = TransType.ReverseDeletionOfLinkedTransactionsInRS.ToString();

            string Result = dch.GetResultFromDataBase(SPName.FusilHms_Sp_GetUsrReportDetails.ToString(), InputXele, tType);

            if (!string.IsNullOrEmpty(Result))
            {

            }
        }

        /// <summary>
        /// Sends one delete request for several checkout vouchers. Shared audit data (menu ids,
        /// user, deletion date and time) sits on the Options element, and each voucher id gets its
        /// own TransData element.
        /// </summary>
        private void BulkDeleteAllLinkedTransactions(List<long> rcoTransIdList)
        {
            // Uses a 24-hour time, for example 14:05:09. The date is read separately in yyyy-MM-dd
            // form.
            string timeFormat = string.Format("{0:HH:mm:ss}", DateTime.Now);
            XElement InputXele = new XElement("ReportData",
            new XElement("Options", new XAttribute("CheckOutMenuItemId", Convert.ToInt32(MenuItemId.CheckOutData))
                                    , new XAttribute("CheckInMenuItemId", Convert.ToInt32(MenuItemId.CheckInData))
                                    , new XAttribute("StatusUpdationMenuItemId", Convert.ToInt32(MenuItemId.GuestHouseReservationStatusUpdation))
                                    , new XAttribute("MenuItemId", _fmData.MenuItemId)
                                    , new XAttribute("VS", "ARS")
                                    , new XAttribute("VN", 1)
                                    , new XAttribute("UserId", LoginUserSession._userId)
                                    , new XAttribute("DeletedDate", DateTime.Now.ToString("yyyy-MM-dd"))
                                    , new XAttribute("DeletedTime", timeFormat)
                                    ));

            int count = 0;
            foreach (var TransId in rcoTransIdList)
            {
                count++;
                // TransData elements are added to the root beside Options and numbered from 1. For
                // example, ids 501 and 507 give TNo 1 and TNo 2.
                InputXele.Add(new XElement("TransData", new XAttribute("CheckOutTransId", TransId), new XAttribute("TNo", count)));
            }


            string tType = TransType.ReverseDeletionOfLinkedTransactionsInRS.ToString();

            // The same stored procedure is used, and the transaction type selects the
            // reverse-deletion action.
            string Result = dch.GetResultFromDataBase(SPName.FusilHms_Sp_GetUsrReportDetails.ToString(), InputXele, tType);

            if (!string.IsNullOrEmpty(Result))
            {

            }
        }
        #endregion NewCode

        #region Refresh Click
        /// <summary>
        /// Refresh does not refetch. It resets the dates to today and empties the grid.
        /// </summary>
        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            ClearReport();
        }
        #endregion Refresh Click

        #region IAdvancedPrint
        public bool AdvPrintReport()
        {
            // Unlike PrintReport, this path passes no formula element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        #endregion IAdvancedPrint

        #region HeaderSelect
        /// <summary>
        /// Select-all marks only the rows the grid currently shows, so rows hidden by a grid filter
        /// keep their previous Select value.
        /// </summary>
        private void chbxHeaderSelect_Checked(object sender, RoutedEventArgs e)
        {
            List<Object> _recordlist = new List<object>();
            // Row handles 0 to VisibleRowCount - 1 cover the visible rows, and a handle that
            // returns no row object is skipped.
            for (int Row = 0; Row < this.dynamicReport.dgReport.VisibleRowCount; Row++)
            {
                Object dataRow = this.dynamicReport.dgReport.GetRow(Row);
                if (dataRow != null)
                {
                    _recordlist.Add(this.dynamicReport.dgReport.GetRow(Row));
                }
            }

            foreach (ReverseDeletionOfLinkedTransactionsInRSData item in _recordlist)
            {
                // Sets the same value that the row checkbox sets, which is the value
                // btnDelete_Click checks.
                item.Select = 1;
            }
        }

        private void chbxHeaderSelect_Unchecked(object sender, RoutedEventArgs e)
        {
            List<Object> _recordlist = new List<object>();
            for (int Row = 0; Row < this.dynamicReport.dgReport.VisibleRowCount; Row++)
            {
                Object dataRow = this.dynamicReport.dgReport.GetRow(Row);
                if (dataRow != null)
                {
                    _recordlist.Add(this.dynamicReport.dgReport.GetRow(Row));
                }
            }

            foreach (ReverseDeletionOfLinkedTransactionsInRSData item in _recordlist)
            {
                // Clears the selection only on visible rows, mirroring the checked handler.
                item.Select = 0;
            }
        }
        #endregion HeaderSelect

    }
}
