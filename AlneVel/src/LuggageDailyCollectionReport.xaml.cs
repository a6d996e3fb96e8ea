/*
 * Runs a luggage daily collection report as a WPF user control. At construction it reads the saved
 * report configuration, or a built-in default column set, to add grid columns and to store an
 * optional formula element, grouping keys and values, and filter conditions. When View is clicked
 * it checks that both dates are set, builds a filter element and fetches rows from a stored
 * procedure. It then filters the rows by the conditions, groups them, applies the formula and
 * binds the result to the grid. Print, export, email, pivot, chart and settings calls hand the
 * grid, the default column XML, the formula element and the shared summary object to
 * ReportConfigHelper.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using CalneRio;
using AlneVel.Helpers;
using System;
using System.Linq;


namespace AlneVel
{
    /// <summary>
    /// Interaction logic for LuggageDailyCollectionReport.xaml
    /// </summary>
    public partial class LuggageDailyCollectionReport : UserControl, IReport
    {

        #region Private Member Variables for This Class
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        private ReportConfigHelper _rch;
        DataConnHelper dch;
        MSGHelper msh;
        ReportConfigGroupByHelper gbh;
        DevExpGCHelper gch;
        /// <summary>
        /// Shared summary object: it is the DataContext of the options panel, it supplies the From
        /// and To dates for the query, and it is passed to every print, export, pivot and chart
        /// call.
        /// </summary>
        private PrivoLia.LuggageBookingsReportData _summaryData;
        /// <summary>
        /// Single-item list that wraps _summaryData; export and email take it as their summary data
        /// source.
        /// </summary>
        private List<PrivoLia.LuggageBookingsReportData> _summaryDataSource;
        /// <summary>
        /// Holds the rows currently bound to the grid; it is replaced on each View and emptied by
        /// ClearReportData.
        /// </summary>
        List<PrivoLia.LuggageBookingsReportData> classList;
        /// <summary>
        /// Saved StandardColumns element. It stays null when the configuration has no
        /// StandardColumns entry, and it is passed to print and advanced print.
        /// </summary>
        XElement configColumnsListXEle;
        List<string> keysList;
        List<string> valuesList;
        List<ReportConfigConditionsData> conditionsList;
        XElement FormulaEle;
        List<XElement> userRequiredColumnsList;
        


        #endregion 

        #region Constructor

        public LuggageDailyCollectionReport(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            
            _fmData = fmData;
            _menuItemId = fmData.MenuItemId;
            _rch = new ReportConfigHelper();

            dch = new DataConnHelper();
            msh = new MSGHelper();
            gbh = new ReportConfigGroupByHelper();
            _summaryData = new PrivoLia.LuggageBookingsReportData();


            _summaryDataSource = new List<PrivoLia.LuggageBookingsReportData>();
            // The list holds the same instance as _summaryData, so date changes made through the
            // options panel are seen by export and email.
            _summaryDataSource.Add(_summaryData);
            classList = new List<PrivoLia.LuggageBookingsReportData>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();

            // Must run before ApplyingConfiguration, which merges these user-required columns into
            // every column set it adds.
            userRequiredColumnsList = _rch.GetUserRequiredColumnsList(_fmData);


            // Columns are added straight to dynamicReport here, so this step does not need gch,
            // which is created after it.
            ApplyingConfiguration();
            //Applying Default Coding Binding for this document
            spOptions.DataContext = _summaryData;
            // View and ClearReportData use this grid helper, so they depend on this line having
            // run.
            gch = new DevExpGCHelper(dynamicReport);

            this.Loaded += LuggageDailyCollectionReport_Loaded;
          
            dynamicReport.Tag = _fmData;



        }

        /// <summary>
        /// Runs no initialization, so every field stays null; the members below rely on the fields
        /// set by the other constructor.
        /// </summary>
        public LuggageDailyCollectionReport()
        {
        }

        #endregion 

        #region Events Handlers

        private void LuggageDailyCollectionReport_Loaded(object sender, RoutedEventArgs e)
        {
          FocusHelper fh=new FocusHelper();
            fh.ControlFocusApplying(spOptions);
        }

        #endregion 

        #region Applying Configuration

        //Applying Configuration Related Things for this document
        private void ApplyingConfiguration()
        {

          // A null or empty result sends control to the default-column branch at the end of this
          // method.
          XElement configEle= _rch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            if (configEle != null && configEle.HasElements)
            {

                // Children are matched by element name and unknown names are ignored. Grid columns
                // are added only when a StandardColumns child is present.
                foreach (XElement tableTypeLevel in configEle.Elements())
                {
                    if (tableTypeLevel.Name.ToString().Equals("StandardColumns"))
                    {

                        // Re-reads the first StandardColumns child by name rather than using the
                        // loop variable, and keeps it for the print helpers.
                        XElement columnListXEle = configEle.Element("StandardColumns");
                        configColumnsListXEle = columnListXEle;
                        if (columnListXEle != null && columnListXEle.HasElements)
                        {
                          dynamicReport.AddDataGridColumns(_rch.GetUserRequiredColumnsWithDefaultColumns( userRequiredColumnsList,columnListXEle.Elements().ToList()));
                        }
                        else //Runs for default coding values 
                        {
                            // The first Elements() yields StandardColumns and the second yields
                            // its Column elements, so the helper receives only the column
                            // definitions.
                            dynamicReport.AddDataGridColumns(_rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (tableTypeLevel.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaXele = configEle.Element("FormulaColumn");
                        if (formulaXele != null && formulaXele.HasElements)
                        {
                            // FormulaEle is assigned only when the element has children; otherwise
                            // it stays null and View skips the formula step.
                            FormulaEle = formulaXele;
                        }
                    }
                    else if (tableTypeLevel.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement groupByElements in tableTypeLevel.Elements())
                        {


                            if (groupByElements.Name.ToString().Equals("GroupByKeys"))
                            {
                                // Each matching element replaces the list, so a later GroupByKeys
                                // entry overrides an earlier one.
                                keysList = gbh.GetKeysList(groupByElements);
                            }
                            else if (groupByElements.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByElements);
                            }
                        }

                    }
                    else if (tableTypeLevel.Name.ToString().Equals("Conditions"))
                    {
                        // Replaces the empty list made in the constructor; View applies conditions
                        // only when this list has entries.
                        conditionsList = gbh.GetConditionsDataList(tableTypeLevel);
                    }
                }




            }
            else //Runs for default columns
            {
                dynamicReport.AddDataGridColumns(_rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        //Retrieves the Columns Details 
        public XElement GetColumnXElementList()
        {
            // Default columns are Date, Month (hidden), User Name and Amount. Only Amount has
            // totals and group sums turned on.
            string colWithDefaultValues = @"<ReportConfigurationData>
                                <StandardColumns>
                                <Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/><Column RNo='1' Binding='Month' ColumnName='Month' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='2' Binding='UserName' ColumnName='User Name' Caption='' DataType='Text'  Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='3' Binding='Amount' ColumnName='Amount' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /></StandardColumns>
                                </ReportConfigurationData>";

            // Parsed on every call, so each caller gets its own new element tree.
            return XElement.Parse(colWithDefaultValues);
        }

        #endregion 

        #region Report View Region

        //When View Button Clicks, Bind the data to Report
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClickForDevExpress();
        }


        public XElement GetReportFilterXElement()
        {
            // Filter sent to the stored procedure: the report's menu id, both dates as yyyyMMdd
            // strings and the logged-in user's id.
            XElement xEle = new XElement("ReportData",
               new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.LuggageDailyCollectionReport)),
               new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
               new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
               new XAttribute("UserId", LoginUserSession._userId));

            return xEle;
        }



        //Based on Configuration(1. BusinessLog:Get the Values Based on Conditions 2.BusinessLog:Grouping Using Keys and Values 3.DataLog:Get the Records From DB,4.Implementing Formula)
        //When View Button Clicks, Bind the data to Report
        private void GetReportValuesWhenViewClickForDevExpress()
        {
            //Applying From Date and To Date Filter Condition in First

            if (!string.IsNullOrEmpty(_summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_summaryData.ToDateAsyyyyMMdd))
            {
                // Empties the grid before the query, so an empty result never leaves the previous
                // rows on screen.
                gch.SetDevExpGridControlItemSourceNull();

              
                XElement xEle = GetReportFilterXElement();
                // The helper's result is cast to List<object> and then each item is cast to the
                // report type. A different return type would throw InvalidCastException.
                List<PrivoLia.LuggageBookingsReportData> list = ((List<object>)dch.GetReportDataList(SPName.USP_GEN_LuggageDailyCollectionReport.ToString(), xEle, TransType.GET.ToString(), new PrivoLia.LuggageBookingsReportData())).Cast<PrivoLia.LuggageBookingsReportData>().ToList();


                // A null or empty result clears the grid and classList through ClearReportData,
                // and no business steps run.
                if (list != null && list.Count > 0)
                {
                    //BL Logic Starts Here          
                    //Get Values Based On Conditions
                    if (conditionsList.Count > 0)
                    {
                        // Conditions run before grouping, so groups are built only from rows that
                        // pass them.
                        list = ((List<object>)gbh.GetConditionsDataList(list, conditionsList)).Cast<PrivoLia.LuggageBookingsReportData>().ToList();
                    }

                   
                    //New Linq Logic For Grouping Based on Keys and Values
                    if (keysList != null && valuesList != null && valuesList.Count>0)
                    {
                        list = ((List<object>)gbh.GroupingTheGivenListByUsingKeysAndValues(list, keysList, valuesList,new PrivoLia.LuggageBookingsReportData())).Cast<PrivoLia.LuggageBookingsReportData>().ToList();
                    }

                    //Formula Element Value Set
                    if (FormulaEle != null)
                    {
                        //Formula
                        list.Select(x =>
                        {
                            _rch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                   

                    //BL Logic Ends Here
                    classList = list;
                    gch.SetDevExpGridControlItemSource(classList);
                    // Conditions or grouping can reduce the rows to zero; in that case the grid
                    // source is set back to null.
                    if (classList.Count == 0)
                    {
                        gch.SetDevExpGridControlItemSourceNull();
                    }
                   
                }
                else
                {
                    ClearReportData();
                }


               

            }
            else
            {

                // This branch is reached when either date string is empty. The date pickers decide
                // which warning is shown: neither set, only From set (so To is missing), or
                // otherwise From missing.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date and To Date.");
                    return;
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select To Date.");
                    return;
                }
                else//To Date must be Empty
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date.");
                    return;
                }

            }
        }
        #endregion 

        #region Report Implementation Region

        public int ReportID { get; set; }

        // 0--ViewOnly 1--Standard(View/Print) 2--PrintOnly(e.g Retail Till)
        public int ReportOptions()
        {
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Configure Print Mechanism for Reports
        /// </summary>
        public void PrintDesign()
        {
            GarlaRex.Helpers.NewPrintDesignHelper pdh = new GarlaRex.Helpers.NewPrintDesignHelper(_menuItemId);
            // Three new empty report objects are passed as the print design's data samples.
            pdh.PrintDesignProcess(new PrivoLia.LuggageBookingsReportData(), new PrivoLia.LuggageBookingsReportData(),new PrivoLia.LuggageBookingsReportData());
        }


        // 1. Send to Default printer without showing print dialog.
        // 2. Cancel without showing the Print Dialog
        // 3. Show Print Dialog and changed the Paper Size
        /* <returns> bool: Has to return true if print dialog uses to print report. Otherwise false </returns> */
        public bool PrintReport()
        {
            // Both the built-in default columns and the saved configured columns go to the print
            // helper, along with the formula element and summary data.
            return _rch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _summaryData, spOptions);
        }


        /// <summary>
        /// Note:When Export Report Content will not show as Asked then FilePath empty string passing otherwise give filepath
        /// </summary>
        /// <returns>Returns the FilePath Whether it is Successed Otherwise returns empty string</returns> 
        public string ExportReport()
        {
            // Returns the helper's file path result. The menu item name and summary data supply
            // the export header.
            return _rch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport, _summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // The xele argument is not passed on; the helper gets the menu id, grid, summary
            // source, columns, formula and header data.
            return _rch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport, _summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _summaryData, spOptions);
        }

        /// <summary>
        /// Save or Edit the report setting.
        /// </summary>
        public bool SaveConfigSettings()
        {

            // The report page is re-added only when the layout helper reports success.
            // refreshClicked is set to true just for that call and then reset to false. The method
            // returns true in either case.
            if (_rch.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport, GetColumnXElementList()))
            {
                LoginUserSession.refreshClicked = true;
                OthersUCMenuHelper omh = new OthersUCMenuHelper() ;
                omh.AddReportPage(_fmData);
                LoginUserSession.refreshClicked = false;
            }

            return true;


        }

        /// <summary>
        /// Refresh the Report
        /// </summary>
        public void RefreshReport()
        {


        }


        /// <summary>
        /// Clear the report filter and data
        /// </summary>
        public void ClearReport()
        {
            // Both pickers are reset to today's date before the data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            //Clear Header
            spOptions.DataContext = _summaryData;
            gch.SetDevExpGridControlItemSourceNull();

            // The grid source is set to null before this list is emptied.
            classList.Clear();

        }

        /// <summary>
        /// Configure the Advanced Print Mechanism for Reports
        /// </summary>
        public bool AdvPrintReport()
        {
            // Unlike PrintReport, this passes no formula element and no control reference.
            return _rch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _summaryData, spOptions);
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {


            // Pivot columns come from the default column set merged with the user-required
            // columns, not from the saved StandardColumns.
            _rch.PivotProcess(_fmData, _rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport, _summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same column set as pivot and adds an empty report object as the chart's
            // data type.
            _rch.ChartProcess(_fmData, _rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport, _summaryData, GetColumnXElementList(), FormulaEle, new PrivoLia.LuggageBookingsReportData());

        }
        #endregion
    }


}
