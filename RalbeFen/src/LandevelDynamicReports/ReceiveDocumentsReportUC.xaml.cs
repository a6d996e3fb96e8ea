/*
 * Shows a date-range report of dynamic report rows in a grid, with columns and post-processing
 * taken from a stored configuration for the menu item. The constructor loads the user's required
 * columns and that configuration, which adds the grid columns and fills shared fields: color
 * rules, conditions, grouping keys and values, and a formula element. Clicking View fetches rows
 * through a stored procedure, turns type codes into names, filters, groups, filters again, applies
 * formulas and binds the result. The IReport members pass the grid, the default column XML, those
 * shared fields and the summary view model to helper classes for printing, export, email, pivot,
 * chart and layout saving.
 */
using PrivoLia;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using FenlaTra;
using RalbeFen.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DevExpress.Xpf.Grid;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen.LandevelDynamicReports
{
    public partial class ReceiveDocumentsReportUC : UserControl, IReport
    {
        private TalleTor.Constants.LandevelMenuItemData _fmData = null;
        private int _menuItemId;
        private DynamicAutoReportViewModel _viewModel;
        /// <summary>
        /// Holds copies of the configured columns that carry a ColumnColor child.
        /// ApplyingConfiguration replaces this initial element with a new "Columns" element, and
        /// btnView_Click passes it to AssignCellStyle.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");

        Dictionary<string, string> filterDict;
        private List<DynamicAutoReportData> classList;
        private ConfigurationHelper ch;
        /// <summary>
        /// Stays null unless the configuration has a FormulaColumn element with children. When it
        /// is null, the formula step in btnView_Click is skipped and the print and export helpers
        /// receive null.
        /// </summary>
        private XElement FormulaEle = null;
        /// <summary>
        /// The grouping keys and values start as empty lists and are replaced only when the
        /// configuration has GroupByKeys or GroupByValues. Grouping runs only when valuesList is
        /// non-empty.
        /// </summary>
        List<string> keysList = null;
        List<string> valuesList = null;
        /// <summary>
        /// When this list is non-empty, its conditions filter the fetched rows both before and
        /// after grouping.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList = null;
        /// <summary>
        /// Set to the configured StandardColumns element whenever one is present, even if it has no
        /// children. It stays null when the configuration has no such element, and in that case
        /// PrintReport and AdvPrintReport receive null for it.
        /// </summary>
        private XElement configColumnsListXEle;
        private ReportConfigGroupByHelper gbh;
        private TrailVersionHelper tvh;
        /// <summary>
        /// These are the columns the user requires for this menu item. Each call to
        /// GetUserRequiredColumnsWithDefaultColumns merges them with either the configured or the
        /// default column list.
        /// </summary>
        private List<XElement> userRequiredColumnsList;
        private DataConnHelper dch;

        public ReceiveDocumentsReportUC(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            // The named controls (dynamicReport, spOptions and the date pickers) exist only after
            // InitializeComponent, and ApplyingConfiguration adds columns to dynamicReport, so
            // this call must come first.
            InitializeComponent();

            this._fmData = fmData;
            this._menuItemId = this._fmData.MenuItemId;
            this.dch = new DataConnHelper();
            this.tvh = new TrailVersionHelper();
            _viewModel = new DynamicAutoReportViewModel();
            classList = new List<DynamicAutoReportData>();
              filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            // The required columns must be loaded before ApplyingConfiguration, because that
            // method merges them into every column list it adds to the grid.
            this.userRequiredColumnsList = ch.GetUserRequiredColumnsList(this._fmData);
            ApplyingConfiguration();
            // The summary panel binds to the view model's summary object. ClearReportData rebinds
            // it because it replaces the view model.
            this.spOptions.DataContext = _viewModel._summaryData;

            Loaded += PurchaseVouchersReportUC_Loaded;
            dynamicReport.Tag = _fmData;
            // This is set after ApplyingConfiguration, so the Tag refers to the new "Columns"
            // element built there and not to the field's initial element.
            this.Tag = colorsColumnXEle;
        }

        private void PurchaseVouchersReportUC_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Sets up nothing. The fields stay at their initializers, and neither InitializeComponent
        /// nor ApplyingConfiguration runs.
        /// </summary>
        public ReceiveDocumentsReportUC()
        {
        }


        #region Extra methods

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row's header shows "1" and the fifth row's
            // header shows "5".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

       

        private void ApplyingConfiguration()
        {
            // If the stored configuration is missing or has no children, the else branch adds the
            // built-in default columns instead.
            XElement configDataDbXEle =  this.ch.GetConfigurationData(this._fmData, this._fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configDataDbXEle != null && configDataDbXEle.HasElements)
            {

                foreach (XElement xele in configDataDbXEle.Elements())
                {

                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Each recognised child is read again by name with Element(), which
                        // returns the first matching child of the configuration root.
                        XElement configColumnsXEle = configDataDbXEle.Element("StandardColumns");
                        this.configColumnsListXEle = configColumnsXEle;
                        if (configColumnsXEle != null && configColumnsXEle.HasElements)
                        {

                            // Adds the configured columns merged with the user's required columns
                            // to the grid.
                            this.dynamicReport.AddDataGridColumns(this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, configColumnsXEle.Elements().ToList()));

                            foreach (XElement xele1 in configColumnsXEle.Elements())
                            {
                                if (xele1.Element("ColumnColor") != null && xele1.HasElements)
                                {
                                    // LINQ to XML clones an element that already has a parent when
                                    // it is added, so the configuration tree keeps its original
                                    // children.
                                    colorsColumnXEle.Add(xele1);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no children falls back to the default
                            // layout. The two Elements() calls step from the
                            // ReportConfigurationData root through StandardColumns down to the
                            // Column elements.
                            this.dynamicReport.AddDataGridColumns(this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement FormulaColumnXEle = configDataDbXEle.Element("FormulaColumn");
                        if (FormulaColumnXEle != null && FormulaColumnXEle.HasElements)
                        {
                            FormulaEle = FormulaColumnXEle;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {

                        foreach (XElement xele1 in xele.Elements())
                        {
                            if (xele1.Name.ToString().Equals("GroupByKeys"))
                            {
                                this.keysList = this.gbh.GetKeysList(xele1);
                            }
                            else if (xele1.Name.ToString().Equals("GroupByValues"))
                            {
                                this.valuesList = this.gbh.GetValuesList(xele1);
                            }
                        }

                    }
                    else if (xele.Name.ToString().Equals("Conditions"))
                    {


                        // Conditions are parsed from the whole Conditions element and replace the
                        // empty list created in the constructor.
                        this.conditionsList = this.gbh.GetConditionsDataList(xele);

                    }


                }
            }
            else
            {
                this.dynamicReport.AddDataGridColumns(this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList()));
            }
        }


        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell styles are assigned before the date check, so they are applied even when no
            // data is fetched.
            this.ch.AssignCellStyle(this.dynamicReport.dgReport, this.colorsColumnXEle);
            // Nothing is fetched unless both dates are selected. With either date empty, the grid
            // keeps whatever it showed before.
            if (this.dpFromDate.SelectedDate != null && this.dpToDate.SelectedDate != null)
            {
                XElement reportFilterXele = this._viewModel.GetReportFilterXElement(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.OTServiceVouchers), this.dpFromDate.SeleDateAsStr, this.dpToDate.SeleDateAsStr);
                // The result comes back as objects and is cast element by element to
                // DynamicAutoReportData. Every row comes from one stored-procedure call filtered
                // by the two dates.
                List<DynamicAutoReportData> dispList = this.dch.GetReportDataList(TalleTor.LandevelEnums.SPName.GetAutoDynamicReportData.ToString(), reportFilterXele, TalleTor.LandevelEnums.TransType.ServiceReports.ToString(), new DynamicAutoReportData()).Cast<DynamicAutoReportData>().ToList();
                if (dispList != null && dispList.Count > 0)
                {
                    // Select is lazy, and ToList forces it to run so that each row is changed in
                    // place. The returned list is discarded. The code-to-name conversion writes
                    // over the raw codes, so it must run only on freshly fetched rows.
                    dispList.Select(x => {
                        this._viewModel.SetInclFields(x);
                        x.IssueType = this.GetIssueTypeName(x.IssueType);
                        x.ServiceType = this.GetServiceTypeName(x.ServiceType);
                        return x;
                    }).ToList();
                    if (this.conditionsList.Count > 0)
                    {
                        // This first pass filters the raw rows, so grouping sees only rows that
                        // meet the conditions.
                        dispList = this.gbh.GetConditionsDataList(dispList, this.conditionsList).Cast<DynamicAutoReportData>().ToList();
                    }
                    if (this.keysList != null && this.valuesList != null && this.valuesList.Count > 0)
                    {
                        // Grouping runs only when value fields are configured. The grouped list
                        // replaces the row list, so the later steps work on grouped rows.
                        dispList = this.gbh.GroupingTheGivenListByUsingKeysAndValues(dispList, this.keysList, this.valuesList, new DynamicAutoReportData()).Cast<DynamicAutoReportData>().ToList();
                    }
                    if (this.conditionsList.Count > 0)
                    {
                        // The same conditions run again, this time on the grouped rows, using a
                        // new helper instance.
                        dispList = new ReportConfigGroupByHelper().GetConditionsDataList(dispList, this.conditionsList).Cast<DynamicAutoReportData>().ToList();
                    }
                    if (this.FormulaEle != null)
                    {
                        dispList.Select(x => {
                            // Formula columns are computed on each final row in place, after
                            // filtering and grouping, so they see grouped values.
                            this.ch.GetFormulaXeleData(x, this.FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = dispList;
                    // Clearing ItemsSource before assigning it makes the grid drop its old
                    // binding, so the new list is shown.
                    this.dynamicReport.dgReport.ItemsSource = null;
                    this.dynamicReport.dgReport.ItemsSource = this.classList;
                    // Filtering can remove every fetched row. In that case the grid is emptied,
                    // but the list bound just before stays in classList.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // An empty or null fetch result resets the view model, the summary binding and
                    // the grid.
                    this.ClearReportData();
                }

            }
        }

        /// <summary>
        /// Maps "1", "2" and "3" to "Free", "Paid" and "Accidental". Null, empty, "0" and any other
        /// code all give an empty string; for example, "5" returns "".
        /// </summary>
        private string GetServiceTypeName(string serviceType)
        {
            string serviceTypeName = string.Empty;
            if (!string.IsNullOrEmpty(serviceType))
            {
                if (serviceType == "1") serviceTypeName = "Free"; else if (serviceType == "2") serviceTypeName = "Paid";
                else if (serviceType == "3") serviceTypeName = "Accidental"; else if(serviceType =="0") serviceTypeName = "";
            }
            return serviceTypeName;
        }

        /// <summary>
        /// Maps "1" to "Warranty" and "2" to "Paid". Any other code, as well as null or empty,
        /// gives an empty string.
        /// </summary>
        private string GetIssueTypeName(string issueType)
        {
            string issueTypeName = string.Empty;
            if (!string.IsNullOrEmpty(issueType))
            {
                if (issueType == "1") issueTypeName = "Warranty";
                else if (issueType == "2") issueTypeName = "Paid"; else issueTypeName = "";
            }
            return issueTypeName;
        }

      
        #endregion
        

        #region IReport Members

    


        /// <summary>
        /// Builds the default layout of 25 Column elements, with RNo 0 to 24, under
        /// ReportConfigurationData and StandardColumns. VS, VN and TransactionStatus are hidden,
        /// and Balance is the only column with Total and TotalSum set. The Branch and Executive
        /// TypeId values are taken from enum values when the string is built, so the XML is rebuilt
        /// and parsed again on every call.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string myXml = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'   /><Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /><Column RNo='4' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'   TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BranchName).ToString() + "' /><Column RNo='5' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Executive).ToString() + "' /><Column RNo='6' Binding='JobcardNo' ColumnName='Jobcard No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'   /><Column RNo='7' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /><Column RNo='8' Binding='ModelNo' ColumnName='Model No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='9' Binding='EngNo' ColumnName='Eng No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /><Column RNo='10' Binding='ChassisNo' ColumnName='Chassis No' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /><Column RNo='11' Binding='Customer' ColumnName='Customer' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /><Column RNo='12' Binding='Balance' ColumnName='Balance' Caption='' DataType='Amount' Width='150' IsHidden='0'   Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='13' Binding='MobileNo' ColumnName='Mobile No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /><Column RNo='14' Binding='Address' ColumnName='Address' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /><Column RNo='15' Binding='PhoneNo' ColumnName='Phone No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /><Column RNo='16' Binding='Email' ColumnName='Email' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /><Column RNo='17' Binding='ServiceType' ColumnName='Service Type' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='18' Binding='DocumentStructure' ColumnName='Document Structure' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='19' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /><Column RNo='20' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /><Column RNo='21' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /><Column RNo='22' Binding='DocumentType' ColumnName='DocumentType' Caption='' DataType='Text' Width='200' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> <Column RNo='23' Binding='Status' ColumnName='Status' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  <Column RNo='24' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/> </StandardColumns></ReportConfigurationData>  ";
            return XElement.Parse(myXml);
        }

        public int ReportID
        {
            get;
            set;
        }

        public int ReportOptions()
        {
            // Returns the PrintReport enum value as an int.
            return (int)TalleTor.LandevelEnums.ReportOptions.PrintReport;
        }

        public bool ViewReport()
        {
            return true;
        }
        public void PrintDesign()
        {
            // The print designer is opened for this menu item and is given three new, empty
            // DynamicAutoReportData objects.
            NewPrintDesignHelper ph = new NewPrintDesignHelper(this._menuItemId, PrintMode.PrintDesign.ToString());
            ph.PrintDesignProcess(new DynamicAutoReportData(), new DynamicAutoReportData(), new DynamicAutoReportData(), PrintMode.PrintDesign.ToString());
        }
        public bool PrintReport()
        {
            // Both the default column XML and the configured StandardColumns element are passed,
            // and the configured one may be null.
            return ch.PrintMechanismForDevExpressReports(this._menuItemId, this, dynamicReport, this.GetColumnXElementList(), 
                this.FormulaEle, this.configColumnsListXEle, this._viewModel._summaryData, this.spOptions);
        }
       

        public string ExportReport()
        {
           // The export uses the grid's current rows together with the view model's summary data,
           // so it reflects the last View or Clear.
           return this.ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport, this._viewModel._summaryDataSource,
               this.GetColumnXElementList(), FormulaEle, this._fmData.MenuItemName, this._viewModel._summaryData, this.spOptions);
        }


        public bool EmailReport(XElement xele)
        {
            return this.ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(this._menuItemId, this.dynamicReport.dgReport, 
                this._viewModel._summaryDataSource,
                this.GetColumnXElementList(), this.FormulaEle, this._fmData.MenuItemName, this._viewModel._summaryData, this.spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            // The layout is saved from the grid's current state, using the default column XML as
            // the reference. The method always reports success.
            cht.DynamicConfigurationInReportsLayOut(this._fmData, this, this.dynamicReport.dgReport, this.GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Both dates reset to the current date and time, and then the data is cleared.
            dpFromDate.SelectedDate = System.DateTime.Now;
            dpToDate.SelectedDate = System.DateTime.Now;
            ClearReportData();


        }
        private void ClearReportData()
        {
            // A new view model gives fresh summary values. The panel's DataContext still points at
            // the old summary object until the next line rebinds it.
            _viewModel = new DynamicAutoReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            // The grid is detached before classList is emptied, so it no longer shows the removed
            // rows.
            this.dynamicReport.dgReport.ItemsSource = null;
            this.classList.Clear();
        }

        #endregion

       
        private void btnBarcode_Click(object sender, RoutedEventArgs e)
        {

        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only detaches the grid; classList keeps its rows.
            this.dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot always uses the default columns merged with the user's columns, whatever
            // the stored StandardColumns configuration says.
            this.ch.PivotProcess(this._fmData, this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList,
                this.GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport, this._viewModel._summaryData, this.GetColumnXElementList(), this.FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Like the pivot, the chart uses the default column list, with an empty
            // DynamicAutoReportData object passed alongside it.
            this.ch.ChartProcess(this._fmData, this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList()), 
                this.dynamicReport.dgReport, this._viewModel._summaryData, this.GetColumnXElementList(), this.FormulaEle, new DynamicAutoReportData());
        }

     

        public bool AdvPrintReport()
        {
            // Unlike PrintReport, this passes no formula element and hands over the report control
            // itself rather than this control.
            return ch.AdvancedPrintMechanismForDevExpressReports(this._menuItemId, this.dynamicReport, this.GetColumnXElementList(), this.configColumnsListXEle, this._viewModel._summaryData, this.spOptions);
        }
    }
   



}
