/*
 * WPF report control that fetches hall check-in and check-out rows for a date range and shows them
 * in a grid whose columns come from saved configuration or a built-in default layout. The
 * constructor loads the configuration once and stores its parts in fields: grouping keys and
 * values, filter conditions, the formula element and colored columns. Later calls read those
 * fields: the View click, print, export, email, pivot and chart. A View click builds a filter
 * element from the dates held in _summaryData and fetches rows through a stored procedure. It then
 * filters by conditions, groups, applies formulas, and binds the result to the grid.
 */
namespace AlneVel
{
    using GarlaRex;
    using GarlaRex.ControlFactory;
    using GarlaRex.Helpers;
    using TalleTor.Constants;
    using TalleTor.DataModel;
    using TalleTor.LandevelEnums;
    using TalleTor.Helpers;
    using TalleTor.Rules;
    using CalneRio;

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml.Linq;

    /// <summary>
    /// Interaction logic for HallOutReportUC.xaml
    /// </summary>
    public partial class HallOutReportUC : UserControl, IReport
    {
        #region Data Members

        /// <summary>
        /// Menu item this control was opened for; it supplies the menu item id and name, becomes
        /// the grid's Tag, and is passed to the configuration, pivot and chart helpers.
        /// </summary>
        private LandevelMenuItemData _fmData;

        /// <summary>
        /// Copy of the menu item id, used by the print, print design and email helpers.
        /// </summary>
        private int _menuItemId;

        /// <summary>
        /// Rows currently bound to the grid; after a View click it refers to the same list instance
        /// as filterList.
        /// </summary>
        private List<HallReportData> classList;

        /// <summary>
        /// Holds the From and To dates read on View as yyyyMMdd strings; it is the options panel's
        /// DataContext and is passed to print and export.
        /// </summary>
        private HallReportData _summaryData;

        /// <summary>
        /// One-element list wrapping the same _summaryData instance, passed to export and email as
        /// their summary source.
        /// </summary>
        private List<HallReportData> _summaryDataSource;

        ReportConfigHelper _rch;

        DevExpGCHelper _gch;

        DataConnHelper dch;

        /// <summary>
        /// Formula configuration; set only when the saved FormulaColumn element has children, and
        /// stays null otherwise, which skips the formula step on View.
        /// </summary>
        XElement FormulaEle;

        /// <summary>
        /// Grouping keys from GroupByKeys; grouping on View runs only when this and valuesList are
        /// non-null and valuesList is non-empty.
        /// </summary>
        List<string> keysList;

        List<string> valuesList;

        /// <summary>
        /// The constructor's call to ApplyingConfiguration replaces this initial ColumnsData
        /// element with a new Columns element, so the initializer's value is never the one used.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");

        /// <summary>
        /// Filter conditions from the saved Conditions element; an empty list skips condition
        /// filtering on View.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;

        /// <summary>
        /// Saved StandardColumns element, or null when the saved configuration has no such element;
        /// passed to the print helpers.
        /// </summary>
        XElement configColumnsListXEle;

        ReportConfigGroupByHelper gbh;

        MSGHelper msh;

        List<XElement> userRequiredColumnsList;

        /// <summary>
        /// Rows from the latest fetch after conditions, grouping and formulas are applied.
        /// </summary>
        List<HallReportData> filterList;

        #endregion Data Members

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the HallOutReportUC class.
        /// </summary>
        /// <param name="fmData"></param>
        public HallOutReportUC(LandevelMenuItemData fmData)
        {
            // Must run first, because the following lines use dynamicReport and spOptions, which
            // InitializeComponent creates.
            this.InitializeComponent();
            this._fmData = fmData;
            this._menuItemId = fmData.MenuItemId;
            this.dynamicReport.Tag = this._fmData;
            this.classList = new List<HallReportData>();
            this._summaryData = new HallReportData();
            this.keysList = new List<string>();
            this.valuesList = new List<string>();
            this.conditionsList = new List<ReportConfigConditionsData>();
            this._rch = new ReportConfigHelper();
            dch = new DataConnHelper();
            msh = new MSGHelper();
            gbh = new ReportConfigGroupByHelper();
            _summaryDataSource = new List<HallReportData>();
            // The list holds the same object as _summaryData, so date changes made through the
            // options panel are also seen by export and email.
            this._summaryDataSource.Add(this._summaryData);
            // Loaded before ApplyingConfiguration, which merges these user-required columns into
            // every column set it adds to the grid.
            userRequiredColumnsList = _rch.GetUserRequiredColumnsList(_fmData);
            // Clears a static, session-wide report element each time this control is constructed.
            LoginUserSession.reportXElement = null;
            // Adds the grid columns and fills the grouping, condition, formula and color fields;
            // this happens before the grid helper is created at the next lines.
            this.ApplyingConfiguration();
            this.spOptions.DataContext = this._summaryData;
            this._gch = new DevExpGCHelper(this.dynamicReport);
            this.Loaded += HallOutReportUC_Loaded;
            // Runs after ApplyingConfiguration, so the Tag gets the Columns element holding the
            // colored columns, not the field's initial value.
            this.Tag = colorsColumnXEle;
        }

        private void HallOutReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Done on Loaded rather than in the constructor, so focus is applied once the options
            // panel is part of the loaded visual tree.
            new FocusHelper().ControlFocusApplying(this.spOptions);
        }

        /// <summary>
        /// Initializes a new instance of the HallOutReportUC class.
        /// </summary>
        public HallOutReportUC()
        {
        }

        /// <summary>
        /// Reads the saved configuration for this menu item and handles each child element by its
        /// name. Elements with other names are ignored. Grid columns are added only by the
        /// StandardColumns branch or by the no-configuration fallback. A configuration that has
        /// children but no StandardColumns element therefore adds no columns.
        /// </summary>
        private void ApplyingConfiguration()
        {
            var xele = this._rch.GetConfigurationData(this._fmData, this._fmData.MenuItemId);
            // Fresh container, so only colored columns from this configuration are collected.
            colorsColumnXEle = new XElement("Columns");

            if (xele != null && xele.HasElements)
            {
                foreach (var xe in xele.Elements())
                {
                    if (xe.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, which is the current
                        // element when only one is present.
                        var stdcolsXele = xele.Element("StandardColumns");
                        this.configColumnsListXEle = stdcolsXele;

                        if (stdcolsXele != null && stdcolsXele.HasElements)
                        {
                            this.dynamicReport.AddDataGridColumns(this._rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, stdcolsXele.Elements().ToList()));
                            foreach (var item in stdcolsXele.Elements())
                            {
                                if (item.Element("ColumnColor") != null && item.HasElements)
                                {
                                    // LINQ to XML copies an element that already has a parent when
                                    // it is added, so the saved configuration tree is left
                                    // unchanged.
                                    colorsColumnXEle.Add(item);
                                }
                            }
                        }

                        else
                        {
                            // An empty StandardColumns element falls back to the built-in layout;
                            // the two Elements calls step from the root through StandardColumns to
                            // the Column elements.
                            this.dynamicReport.AddDataGridColumns(this._rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if(xe.Name.ToString().Equals("FormulaColumn"))
                    {
                        var formulaEle = xele.Element("FormulaColumn");
                        if(formulaEle != null && formulaEle.HasElements)
                        {
                            FormulaEle = formulaEle;
                        }
                    }
                    else if(xe.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; a missing one
                        // leaves its list as it was set in the constructor.
                        foreach(var item in xe.Elements())
                        {
                            if(item.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = this.gbh.GetKeysList(item);
                            }
                            else if(item.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = this.gbh.GetValuesList(item);
                            }
                        }
                    }
                    else if (xe.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xe);
                    }
                }
            }
            else
            {
                // No saved configuration, or one with no children, uses the built-in default
                // columns merged with the user-required ones.
                this.dynamicReport.AddDataGridColumns(this._rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Get Column XElement List
        /// </summary>
        /// <returns></returns>
        public XElement GetColumnXElementList()
        {
            // Built-in layout of 21 columns, RNo 0 to 20. Month, VS, VN, the check-in user name,
            // Duration, Base fare, CGST, SGST and Round off start hidden. Total, GroupSum and
            // TotalSum are set to 1 only on the seven Amount columns from RNo 14 to 20.
            string xml = "<ReportConfigurationData>" +
                            " <StandardColumns> " +
                                "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
                                "<Column RNo='1' Binding='Month' ColumnName='Month' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                "<Column RNo='2' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                "<Column RNo='3' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                "<Column RNo='4' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                "<Column RNo='5' Binding='CheckInDate' ColumnName='Check In Date' Caption='' DataType='Date'  Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
                                "<Column RNo='6' Binding='CheckInTime' ColumnName='Check In Time' Caption='' DataType='Text'  Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                "<Column RNo='7' Binding='CheckInVoucherNo' ColumnName='Check In Voucher No' Caption='' DataType='Text'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                "<Column RNo='8' Binding='CheckInUserName' ColumnName='Check In User Name' Caption='' DataType='Text'  Width='120' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                "<Column RNo='9' Binding='CheckOutDate' ColumnName='Check Out Date' Caption='' DataType='Date'  Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
                                "<Column RNo='10' Binding='CheckOutTime' ColumnName='Check Out Time' Caption='' DataType='Text'  Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                "<Column RNo='11' Binding='Duration' ColumnName='Duration' Caption='' DataType='Amount'  Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='12' Binding='TotalDuration' ColumnName='Total Duration' Caption='' DataType='Text'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='13' Binding='CheckOutUserName' ColumnName='User Name' Caption='' DataType='Text'  Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                "<Column RNo='14' Binding='AssVal' ColumnName='Base fare' Caption='' DataType='Amount'  Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='15' Binding='CGST' ColumnName='CGST' Caption='' DataType='Amount'  Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='16' Binding='SGST' ColumnName='SGST' Caption='' DataType='Amount'  Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='17' Binding='BalanceAmount' ColumnName='Paid Amount' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='18' Binding='Roundoff' ColumnName='Round off' Caption='' DataType='Amount'  Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='19' Binding='PaidAmount' ColumnName='Previously Paid Amount' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='20' Binding='FinalAmount' ColumnName='Final Amount' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                            "</StandardColumns>" +
                        " </ReportConfigurationData>";
            // Parsed again on each call, so every caller (print, export, pivot, chart, save) gets
            // its own new tree rooted at ReportConfigurationData.
            return XElement.Parse(xml);
        }

        /// <summary>
        /// Get Report Filter XElement
        /// </summary>
        /// <param name="menuItemId"></param>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <returns></returns>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            // Produces ReportData with one Options child carrying the menu item id, the two date
            // strings exactly as passed, and the logged-in user's id from the static session.
            var xele = new XElement("ReportData",
                           new XElement("Options",
                                       new XAttribute("MenuItemId", menuItemId),
                                       new XAttribute("FromDate", fromDate),
                                       new XAttribute("ToDate", toDate),
                                       new XAttribute("UserId", LoginUserSession._userId)));

            return xele;
        }
        #endregion Constructor

        #region View Button Click event
        /// <summary>
        /// View Button Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell styles are applied on every View click from the colored columns collected when
            // the configuration was loaded.
            _rch.AssignCellStyle(dynamicReport, colorsColumnXEle);

            this.GetReportValuesWhenViewClick();
        }

        #endregion View Button Click event

        #region View Details Methods

        /// <summary>
        /// Get Report Values When View Button Clicked
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // Both dates must be present as non-empty yyyyMMdd strings; otherwise no fetch runs
            // and the date messages below are shown.
            if (!string.IsNullOrEmpty(this._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(this._summaryData.ToDateAsyyyyMMdd))
            {
                // The fetch uses a fixed menu item id from the enum, not _menuItemId.
                int menuItemId = Convert.ToInt32(MenuItemId.CustomerCheckInandOutTransactionRegister);

                string fromDate = this._summaryData.FromDateAsyyyyMMdd;

                string toDate = this._summaryData.ToDateAsyyyyMMdd;

                XElement xele = this.GetReportFilterXElement(menuItemId, fromDate, toDate);

                // Cast throws InvalidCastException if the data helper returns any item that is not
                // a HallReportData.
                filterList = dch.GetReportDataList(SPName.usp_R_HallData.ToString(), xele, TransType.Report.ToString(), new HallReportData()).Cast<HallReportData>().ToList();


                // A null or empty result clears the grid and classList instead of binding.
                if (filterList != null && filterList.Count > 0)
                {
                    // Order matters: conditions filter the raw rows first, grouping then runs on
                    // the remaining rows, and formulas run on the grouped rows.
                    if (conditionsList.Count > 0)
                    {
                        filterList = this.gbh.GetConditionsDataList(filterList, conditionsList).Cast<HallReportData>().ToList();
                    }

                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        filterList = gbh.GroupingTheGivenListByUsingKeysAndValues(filterList, keysList, valuesList, new HallReportData()).Cast<HallReportData>().ToList();
                    }

                    if(FormulaEle != null)
                    {
                       // Select is used only to call the formula helper on each row; ToList forces
                       // the lazy query to run, and its result is discarded. Without ToList the
                       // helper would never be called.
                       filterList.Select(x =>
                        {
                            _rch.GetFormulaXeleData(x,FormulaEle);
                           return x;
                        }).ToList();
                    }
                    
                     // classList now refers to the same list as filterList, so a later
                     // ClearReportData also empties filterList.
                     classList = filterList;
                     _gch.SetDevExpGridControlItemSourceNull();
                     _gch.SetDevExpGridControlItemSource(this.classList);
                    
                    // The count can reach zero here when the conditions or grouping remove every
                    // fetched row.
                    if (this.classList.Count == 0)
                    {
                        this.ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    this.ClearReportData();
                }
            }
            else
            {
                // Chooses the message from the date pickers. If both are empty, both dates are
                // requested. If only From is set, To is requested. Otherwise From is requested.
                if (this.dpFromDate.SelectedDate == null && this.dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date and To Date.");
                }
                else if (this.dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(MessageType.Error, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date.");
                }
            }
        }

        /// <summary>
        /// Clear and Add new Row For Report Data Grid
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only unbinds the grid's item source; no new row is added.
            this._gch.SetDevExpGridControlItemSourceNull();
        }
        #endregion View Details Methods

        #region Interface Methods

        /// <summary>
        /// Gets or sets the report id.
        /// </summary>
        public int ReportID { get; set; }

        /// <summary>
        /// Get the report print options
        /// </summary>
        /// <returns>int</returns>
        public int ReportOptions()
        {
            // Returns the constant 1 for every report of this type.
            return 1;
        }

        /// <summary>
        /// Classic View and Pivot View Report.
        /// </summary>
        /// <returns></returns>
        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Prints the Report Design.
        /// </summary>
        /// <returns></returns>
        public void PrintDesign()
        { 
            NewPrintDesignHelper nps = new NewPrintDesignHelper(this._menuItemId);
            // Print design is started with three new, empty HallReportData instances.
            nps.PrintDesignProcess(new HallReportData(), new HallReportData(), new HallReportData());
        }

        /// <summary>
        /// Normal Print
        /// </summary>
        /// <returns></returns>
        public bool PrintReport()
        {
            // Normal print receives this control, the default layout, the formula element, the
            // saved columns, the date summary and the options panel.
            return this._rch.PrintMechanismForDevExpressReports(this._menuItemId, this, this.dynamicReport, this.GetColumnXElementList(), this.FormulaEle , this.configColumnsListXEle, this._summaryData, this.spOptions);
        }

        /// <summary>
        /// Adcanced Print
        /// </summary>
        /// <returns></returns>
        public bool AdvPrintReport()
        {
            // Unlike normal print, advanced print is given neither this control nor the formula
            // element.
            return this._rch.AdvancedPrintMechanismForDevExpressReports(this._menuItemId, this.dynamicReport, this.GetColumnXElementList(), this.configColumnsListXEle, this._summaryData, this.spOptions);
        }


        /// <summary>
        /// Export Report To Excel File
        /// </summary>
        /// <returns>string</returns>
        public string ExportReport()
        {
            // The exported file uses the menu item name along with the one-element summary list
            // and the formula element.
            return this._rch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport, _summaryDataSource, GetColumnXElementList(),FormulaEle, this._fmData.MenuItemName, _summaryData, spOptions);
        }

        /// <summary>
        /// Send To EMail.
        /// </summary>
        /// <param name="xele"></param>
        /// <returns></returns>
        public bool EmailReport(XElement xele)
        {
            return this._rch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport, _summaryDataSource, GetColumnXElementList(),FormulaEle, this._fmData.MenuItemName, _summaryData, spOptions);
        }

        /// <summary>
        /// Configuration Save.
        /// </summary>
        /// <returns></returns>
        public bool SaveConfigSettings()
        {
            // Saves the grid's current layout for this menu item against the default column
            // layout; the result is reported as true in every case.
            this._rch.DynamicConfigurationInReportsLayOut(this._fmData, this, this.dynamicReport, this.GetColumnXElementList());
            return true;
        }

        /// <summary>
        /// Refreshes the report.
        /// </summary>
        /// <returns></returns>
        public void RefreshReport()
        {
        }

        /// <summary>
        /// Clears the report UI.
        /// </summary>
        /// <returns></returns>
        public void ClearReport()
        {
            // Both dates are reset to the current moment before the grid and row list are cleared.
            this.dpFromDate.SelectedDate = DateTime.Now;
            this.dpToDate.SelectedDate = DateTime.Now;
            this.ClearReportData();
        }

        /// <summary>
        /// Clears the report data.
        /// </summary>
        /// <returns></returns>
        private void ClearReportData()
        {
            // Rebinding the options panel to the same _summaryData keeps the date inputs attached
            // to it.
            this.spOptions.DataContext = this._summaryData;
            this._gch.SetDevExpGridControlItemSourceNull();
            // This also empties filterList, because after a View click both fields refer to the
            // same list.
            this.classList.Clear();
        }

        #endregion Interface Methods

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot is built from the default layout merged with the user-required columns, not
            // from saved configuration columns, and it receives the formula element.
            this._rch.PivotProcess(this._fmData, this._rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport, this._summaryData, this.GetColumnXElementList(),FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
           // Chart uses the same merged default columns as pivot and also receives a new
           // HallReportData instance.
           this._rch.ChartProcess(this._fmData, this._rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport, this._summaryData, this.GetColumnXElementList(),FormulaEle, new HallReportData());
           
        }
    }
}
