/*
 * Shows a date-range report of transactions that the database returns with a deletion date and
 * time, voucher and header fields, in a configurable DevExpress grid. The constructor loads the
 * user's required columns and then the saved report configuration, which sets the grid columns,
 * the colour columns, a formula, group-by keys and values, and filter conditions. On View, the
 * selected dates are sent to a stored procedure as XML. The reply is mapped to SMSalesReportData
 * rows, then filtered by the conditions, then grouped, then run through the formula, and finally
 * bound to the grid. A Details button in each row fetches that row's product lines by TransId and
 * shows them in a modal window. Print, export, email, pivot, chart and layout saving go through
 * the configuration helpers, each passing the built-in column layout from GetColumnXElementList.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for SMHoldTransactionCancellationReportUC.xaml
    /// </summary>
    public partial class SMHoldTransactionCancellationReportUC : UserControl, IReport
    {
        #region Declarations
        /// <summary>
        /// Menu item whose id selects the saved configuration; it is also stored in the report
        /// control's Tag.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Bound as the options panel's DataContext, so the date pickers write into it; View reads
        /// FromDateAsyyyyMMdd and ToDateAsyyyyMMdd from it.
        /// </summary>
        SMSalesReportData _summaryData;
        List<SMSalesReportData> _summaryDataSource;
        Dictionary<string, string> filterDict = new Dictionary<string, string>();
        /// <summary>
        /// Rows currently bound to the grid; it is replaced on each View and emptied by
        /// ClearReportData.
        /// </summary>
        List<SMSalesReportData> classList;
        ConfigurationHelper ch;
        MSGHelper msh = default(MSGHelper);
        /// <summary>
        /// Replaced by a new "Columns" element in ApplyingConfiguration, which then fills it with
        /// the saved columns that carry a ColumnColor; View applies cell styles from it.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Stays null unless the saved configuration has a non-empty FormulaColumn element; while
        /// null, View skips the formula step.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values from the saved configuration; View groups only when valuesList
        /// is non-null and non-empty.
        /// </summary>
        List<string> keysList = new List<string>();
        List<string> valuesList = new List<string>();
        /// <summary>
        /// Saved filter conditions; an empty list skips filtering on View.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList = new List<ReportConfigConditionsData>();
        /// <summary>
        /// Saved StandardColumns element, passed to the print helpers; it stays null when the
        /// configuration has no StandardColumns element.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        /// <summary>
        /// Columns the user must always see; every column set added to the grid is merged with this
        /// list first.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        TalleTor.Helpers.ListHelper lh;
        #endregion
        /// <summary>
        /// Builds the helpers, loads the configuration into the grid, binds the options panel and
        /// hooks Loaded.
        /// </summary>
        public SMHoldTransactionCancellationReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;

            tvh = new TrailVersionHelper();
            dch = new DataConnHelper();

            _menuItemId = _fmData.MenuItemId;
            _summaryData = new SMSalesReportData();
            _summaryDataSource = new List<SMSalesReportData>();
            classList = new List<SMSalesReportData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            lh = new TalleTor.Helpers.ListHelper();

            // Must be loaded before ApplyingConfiguration, because every column set added there is
            // merged with this list.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            // Adds the grid columns, so the Loaded handler below finds them already in place.
            ApplyingConfiguration();

            spOptions.DataContext = _summaryData;
            Loaded += SMHoldTransactionCancellationReportUC_Loaded;

            dynamicReport.Tag = _fmData;           
            // Set after ApplyingConfiguration, so Tag refers to the colour element built there
            // rather than the one made by the field initialiser.
            Tag = colorsColumnXEle;

        }

        /// <summary>
        /// Runs once the control is shown, after the constructor has added the columns.
        /// </summary>
        private void SMHoldTransactionCancellationReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);

            // Every grid column is cast to DevExpGridTextColumn; only the one bound to Details
            // gets the dtDetails template from this control's resources.
            foreach (DevExpGridTextColumn gc in dynamicReport.dgReport.Columns)
            {
                if (gc.FieldName == "Details")
                    gc.CellTemplate = (DataTemplate)Resources["dtDetails"];
            }
        }
        #region Constructors
        public SMHoldTransactionCancellationReportUC() { }
        #endregion

        #region Methods
        /// <summary>
        /// Reads the saved configuration for this menu item and dispatches each child element by
        /// name. Names that are not matched are ignored.
        /// </summary>
        void ApplyingConfiguration()
        {
            XElement colonsDataXXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            colorsColumnXEle = new XElement("Columns");

            // With no configuration at all, the else branch falls back to the built-in column
            // layout.
            if (colonsDataXXele != null && colonsDataXXele.HasElements)
            {
                foreach (var xle in colonsDataXXele.Elements())
                {
                    if (xle.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement columnsListXEle = colonsDataXXele.Element("StandardColumns");
                        configColumnsListXEle = columnsListXEle;

                        if (columnsListXEle != null && columnsListXEle.HasElements)
                        {
                            // Saved columns are merged with the user's required columns before
                            // they go to the grid, as the existing note asks.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, columnsListXEle.Elements().ToList()));//Please don't pass directly configure columns. First merge with default columns your saved columns elements


                            foreach (XElement xEle in columnsListXEle.Elements())
                            {
                                // Only columns that have a ColumnColor child are kept for cell
                                // styling on View.
                                if (xEle.Element("ColumnColor") != null && xEle.HasElements)
                                {
                                    colorsColumnXEle.Add(xEle);

                                }
                            }
                        }
                        else
                        {
                            // Empty saved StandardColumns: uses the built-in layout. The double
                            // Elements() steps from ReportConfigurationData through
                            // StandardColumns to its Column elements, which gives the 23 columns
                            // RNo 0 to 22.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }

                    else if (xle.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaXEle = colonsDataXXele.Element("FormulaColumn");
                        if (formulaXEle != null && formulaXEle.HasElements)
                        {
                            FormulaEle = formulaXEle;
                        }
                    }
                    else if (xle.Name.ToString().Equals("GroupByData"))
                    {
                        // Each GroupByData child is checked by name, so keys and values can appear
                        // in either order.
                        foreach (var groupElements in xle.Elements())
                        {

                            if (groupElements.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupElements);
                            }
                            else if (groupElements.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupElements);
                            }

                        }
                    }

                    else if (xle.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xle);
                    }

                }
            }
            else
            {
                // No configuration was found, so the grid gets the built-in columns merged with
                // the user's required columns.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ViewButtonClick();
        }
        /// <summary>
        /// Colour styles are applied before each fetch, so the grid reflects the configuration
        /// loaded in the constructor.
        /// </summary>
        private void ViewButtonClick()
        {
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }
        private void GetReportValuesWhenViewClick()
        {
            // Both dates must be set; otherwise an alert is shown and nothing is fetched.
            if (!string.IsNullOrEmpty(_summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_summaryData.ToDateAsyyyyMMdd))
            {
                XElement xeleValues = GetReportFilterXElement(Convert.ToInt32(MenuItemId.X_Holdtransactioncancellationreport), _summaryData.FromDateAsyyyyMMdd, _summaryData.ToDateAsyyyyMMdd);
                // The same stored procedure serves both the list and the details, told apart by
                // the TransType string; here it is the list request.
                string strResult = dch.GetResultFromDataBase(SPName.RS_SMPendingOrderReport.ToString(), xeleValues, TransType.G_SMHoldTransactionCancellationReport.ToString());

                // An empty reply clears the grid and classList rather than keeping the previous
                // rows.
                if (!string.IsNullOrEmpty(strResult))
                {
                    XElement dataXele = XElement.Parse(strResult);

                    List<SMSalesReportData> result = GetReportDataList(dataXele);
                    // Filtering runs before grouping, so the groups are built only from rows that
                    // pass the conditions.
                    if (conditionsList.Count > 0)
                    {
                        result = gbh.GetConditionsDataList(result, conditionsList).Cast<SMSalesReportData>().ToList();
                    }

                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // The empty SMSalesReportData is handed to the grouping helper together
                        // with the rows, keys and values; the grouped result is cast back to
                        // SMSalesReportData.
                        result = gbh.GroupingTheGivenListByUsingKeysAndValues(result, keysList, valuesList, new SMSalesReportData() { }).Cast<SMSalesReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // ToList forces the lazy Select to run once per row. Its returned list is
                        // not kept, so only changes GetFormulaXeleData makes to the row objects
                        // remain.
                        result.Select(x =>

                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    classList = result;
                    // Clearing ItemsSource before assigning makes the grid drop the old rows
                    // before it binds the new list.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // An empty result after filtering or grouping detaches the grid again, leaving
                    // it with no rows.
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
                msh.MessageBox(MessageType.Alert, "Please select Date");
            }


        }
        /// <summary>
        /// Expects a root whose children are transactions carrying DeletedDate and DeletedTime
        /// attributes, with Voucher and Header elements three levels below each transaction. Each
        /// Header child adds the transaction's row. The whole walk sits in a try block, so a
        /// missing attribute or an unparsable date stops parsing and the rows gathered so far are
        /// returned.
        /// </summary>
        public List<SMSalesReportData> GetReportDataList(XElement dataXEle)
        {
            List<SMSalesReportData> reportDataList = new List<SMSalesReportData>();

            try
            {
                foreach (XElement transXEle in dataXEle.Elements())
                {
                    SMSalesReportData srd = new SMSalesReportData();

                    // Dates are reformatted to dd-MM-yyyy text, while times are copied as
                    // received.
                    DateTime deleteddate = (Convert.ToDateTime(transXEle.Attribute("DeletedDate").Value));
                    srd.DeletedDate = deleteddate.ToString("dd-MM-yyyy");
                    srd.DeletedTime = transXEle.Attribute("DeletedTime").Value;

                    // Three Elements() steps reach the Voucher and Header nodes. Because one srd
                    // object is shared across them, Voucher fields appear on the row even if
                    // Header comes first.
                    foreach (XElement voucherAndHeaderXEle in transXEle.Elements().Elements().Elements())
                    {

                        if (voucherAndHeaderXEle.Name.ToString() == "Voucher")
                        {
                            // With several Voucher children, the last one's values stay on the
                            // row.
                            foreach (XElement vXele in voucherAndHeaderXEle.Elements())
                            {
                                DateTime date = (Convert.ToDateTime(vXele.Attribute("CreatedDate").Value)).Date;
                                srd.Date = date.ToString("dd-MM-yyyy");
                                srd.VS = vXele.Attribute("VS").Value;
                                srd.VN = vXele.Attribute("VN").Value;
                                srd.Time = vXele.Attribute("CreatedTime").Value;
                                // Voucher number is series and number joined by a space, for
                                // example VS "SI" and VN "12" give "SI 12".
                                srd.VoucherNo = vXele.Attribute("VS").Value + " " + vXele.Attribute("VN").Value;
                            }
                        }

                        if (voucherAndHeaderXEle.Name.ToString() == "Header")
                        {
                            foreach (XElement hXele in voucherAndHeaderXEle.Elements())
                            {

                                srd.TransId = Convert.ToInt64(hXele.Attribute("TransId").Value);
                                // Ids are turned into display names through ListHelper: branch,
                                // zone and party come from party masters, and the rest come from
                                // common masters.
                                srd.Branch = lh.GetPartyMstData(hXele.Attribute("BranchId").Value).BaseData.Name;
                                srd.BranchZone = lh.GetPartyMstData(hXele.Attribute("BranchId").Value).BranchZone.Name;
                                srd.Location = lh.GetCommonMstData(hXele.Attribute("LocationId").Value).Name;
                                srd.Party = lh.GetPartyMstData(hXele.Attribute("AccountId").Value).BaseData.Name;
                                srd.StorageBin = lh.GetCommonMstData(hXele.Attribute("BinId").Value).Name;
                                srd.VoucherType = lh.GetCommonMstData(hXele.Attribute("VoucherTypeId").Value).Name;
                                srd.Transporter = lh.GetCommonMstData(hXele.Attribute("TransporterId").Value).Name;
                                srd.Executive = lh.GetCommonMstData(hXele.Attribute("ExecutiveId").Value).Name;
                                srd.PriceList = lh.GetCommonMstData(hXele.Attribute("PriceListId").Value).Name;
                                srd.Agent = lh.GetCommonMstData(hXele.Attribute("AgentId").Value).Name;
                                srd.TaxClass = lh.GetCommonMstData(hXele.Attribute("TaxClassId").Value).Name;
                                srd.Remarks = hXele.Attribute("Remarks").Value;
                                // Broker, waybill and vehicle are stored in Address1 to Address3,
                                // which the built-in columns RNo 18 to 20 display.
                                srd.Address1 = hXele.Attribute("Broker").Value;
                                srd.Address2 = hXele.Attribute("Waybill").Value;
                                srd.Address3 = hXele.Attribute("Vehicle").Value;

                                // The same srd object is added once per Header child, so two
                                // Header children would add it twice.
                                reportDataList.Add(srd);
                            }

                        }
                    }
                }
            }
            catch { }
            return reportDataList;
        }

        /// <summary>
        /// Produces &lt;ReportData&gt;&lt;Options MenuItemId FromDate ToDate
        /// UserId/&gt;&lt;/ReportData&gt;. The dates are passed through unchanged, so they stay in
        /// the yyyyMMdd form View supplies.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement xele = new XElement("ReportData",
        new XElement("Options",
            new XAttribute("MenuItemId", menuItemId),
            new XAttribute("FromDate", fromDate),
             new XAttribute("ToDate", toDate),
            new XAttribute("UserId", LoginUserSession._userId)));
            return xele;

        }

        /// <summary>
        /// Built-in column layout, parsed fresh on each call so callers never share one element.
        /// Each Column binds a SMSalesReportData property. IsHidden='0' leaves only RNo 2, 5, 7, 9,
        /// 10 and 22 visible by default, and the TypeId attributes link master-backed columns to
        /// their MstTypeId.
        /// </summary>
        public XElement GetColumnXElementList()
        {

            string strColumns = "<ReportConfigurationData>" +
             " <StandardColumns> " + Environment.NewLine +

              "<Column RNo='0' Binding='DeletedDate' ColumnName='Deleted Date' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

           "<Column RNo='1' Binding='DeletedTime' ColumnName='Deleted Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

           "<Column RNo='2' Binding='Date' ColumnName='Created Date' Caption='' DataType='Date'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +

            "<Column RNo='3' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

           "<Column RNo='4' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

             "<Column RNo='5' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

             "<Column RNo='6' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

             "<Column RNo='7' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.G_Branch).ToString() + "'/>" +

              "<Column RNo='8' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.G_BranchZone).ToString() + "'/>" +

              "<Column RNo='9' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.G_Location).ToString() + "'/>" +

              "<Column RNo='10' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.G_StorageBin).ToString() + "'/>" +


              "<Column RNo='11' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

              "<Column RNo='12' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.G_PriceList).ToString() + "'/>" +

              "<Column RNo='13' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.G_TaxClass).ToString() + "'/>" +

              "<Column RNo='14' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.G_Executive).ToString() + "'/>" +

              "<Column RNo='15' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.G_VoucherType).ToString() + "'/>" +

              "<Column RNo='16' Binding='Agent' ColumnName='Agent' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.G_Agent).ToString() + "'/>" +

               "<Column RNo='17' Binding='Transporter' ColumnName='Transporter' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.G_Transporter).ToString() + "'/>" +

                "<Column RNo='18' Binding='Address1' ColumnName='Address1' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='19' Binding='Address2' ColumnName='Address2' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='20' Binding='Address3' ColumnName='Address3' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                "<Column RNo='21' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                 "<Column RNo='22' Binding='Details' ColumnName='Details' Caption='' DataType='Text'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

               "</StandardColumns> </ReportConfigurationData>";

            // Parsing fails if the markup above is edited into invalid XML, and every caller of
            // this method would then throw.
            return XElement.Parse(strColumns);
        }

        #endregion

        public int ReportID { get; set; }

        public int ReportOptions()
        {
            // Fixed values required by the IReport interface.
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // The print designer is given three blank SMSalesReportData instances and PDF mode.
            var npD = new NewPrintDesignHelper(_menuItemId, PrintMode.Pdf.ToString());
            npD.PrintDesignProcess(new SMSalesReportData(), new SMSalesReportData(), new SMSalesReportData(), PrintMode.Pdf.ToString());

        }

        public bool PrintReport()
        {
            // Passes both the built-in layout and the saved StandardColumns, which may be null,
            // together with the formula and options panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Export and email send the grid together with _summaryDataSource, the built-in
            // columns, the formula and the menu name to the helper.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _summaryData, spOptions);
        }

        /// <summary>
        /// Saves the grid's current layout against the built-in columns and reports success without
        /// checking the helper.
        /// </summary>
        public bool SaveConfigSettings()
        {
            var _config = new RalbeFen.Helpers.ConfigHelperForTrans();
            _config.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        /// <summary>
        /// Resets both date pickers to the current date before clearing the grid.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = System.DateTime.Now;
            dpToDate.SelectedDate = System.DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// Detaches the grid before clearing classList, so the grid never shows a list while it is
        /// being emptied.
        /// </summary>
        private void ClearReportData()
        {
            spOptions.DataContext = _summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }
        /// <summary>
        /// Only detaches the grid's item source, which leaves the grid empty; classList keeps
        /// whatever was assigned.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {

            // Pivot and chart use the built-in columns merged with the required ones, not the
            // saved column configuration.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _summaryData, GetColumnXElementList(), FormulaEle, new SMSalesReportData());

        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _summaryData, spOptions);
        }

        private void btnDetails_Click(object sender, RoutedEventArgs e)
        {
            GetDetails(sender);

        }

        /// <summary>
        /// Reads the row bound to the clicked Details button and requests its product lines by
        /// TransId. An empty reply opens no window, and any exception in this sequence is
        /// swallowed, so a failure just shows nothing.
        /// </summary>
        private void GetDetails(object sender)
        {
            try
            {
                Button b = sender as Button;

                if (b != null)
                {
                    SMSalesReportData sd = b.GetButtonRowData() as SMSalesReportData;
                    if (sd != null)
                    {
                        // Request is <Details TransId=.../> sent to the same stored procedure with
                        // the details TransType.
                        XElement transIdXele = new XElement("Details", new XAttribute("TransId", sd.TransId));
                        string strDetailsResult = dch.GetResultFromDataBase(SPName.RS_SMPendingOrderReport.ToString(), transIdXele, TransType.G_SMHoldTransactionCancellationReport_Details.ToString());

                        if (!string.IsNullOrEmpty(strDetailsResult))
                        {
                            XElement dataXele = XElement.Parse(strDetailsResult);
                            List<SMSalesReportData> reportDataList = GetReportDataListForDetails(dataXele);
                            SMHoldTransactionCancellationDetailsUC detailsUC = new SMHoldTransactionCancellationDetailsUC(reportDataList);

                            // Modal window of 1000 by 580 pixels; ShowDialog blocks until the user
                            // closes it.
                            CustomWindow cw = new CustomWindow(detailsUC, "", "Cancel", "Details");
                            cw.Height = 580;
                            cw.Width = 1000;

                            cw.ShowDialog();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only children named ProductsData become rows, and others are skipped. There is no try
        /// block here, so a missing attribute throws into GetDetails' catch.
        /// </summary>
        public List<SMSalesReportData> GetReportDataListForDetails(XElement dataXEle)
        {
            List<SMSalesReportData> reportDataList = new List<SMSalesReportData>();

            foreach (XElement productXEle in dataXEle.Elements())
            {

                if (productXEle.Name.ToString() == "ProductsData")
                {
                    SMSalesReportData srd = new SMSalesReportData();
                    // The product id is parsed once as a long, but the party master lookup runs
                    // again for each of the four fields below.
                    var id = Convert.ToInt64(productXEle.Attribute("ProductId").Value);

                    srd.Product = lh.GetPartyMstData(id).BaseData.Name;
                    srd.ProductCode = lh.GetPartyMstData(id).BaseData.Code;
                    srd.Description = lh.GetPartyMstData(id).BaseData.Description;
                    srd.ProductGroup = lh.GetPartyMstData(id).BaseData.Group.Name;
                    // HSN comes from the base unit data for the same product id.
                    srd.ProductHSN = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(id).HSN;
                    srd.SalesAccount = lh.GetPartyMstData(productXEle.Attribute("ContraAccountId").Value).BaseData.Name;
                    srd.Unit = lh.GetCommonMstData(productXEle.Attribute("UnitId").Value).Name;
                    // Amounts and rates are read with Convert.ToDecimal under the current culture.
                    srd.Qty = Convert.ToDecimal(productXEle.Attribute("Qty").Value);
                    srd.Rate = Convert.ToDecimal(productXEle.Attribute("Rate").Value);
                    srd.Gross = Convert.ToDecimal(productXEle.Attribute("Gross").Value);
                    srd.DiscRate = Convert.ToDecimal(productXEle.Attribute("DiscRate").Value);
                    srd.Disc = Convert.ToDecimal(productXEle.Attribute("Disc").Value);
                    srd.AssVal = Convert.ToDecimal(productXEle.Attribute("AssVal").Value);
                    srd.Net = Convert.ToDecimal(productXEle.Attribute("Net").Value);
                    srd.VATRate = Convert.ToDecimal(productXEle.Attribute("VATRate").Value);
                    srd.VAT = Convert.ToDecimal(productXEle.Attribute("VAT").Value);
                    srd.STRate = Convert.ToDecimal(productXEle.Attribute("ServiceTaxRate").Value);
                    srd.ST = Convert.ToDecimal(productXEle.Attribute("ServiceTax").Value);
                    srd.CSTRate = Convert.ToDecimal(productXEle.Attribute("CSTRate").Value);
                    srd.CST = Convert.ToDecimal(productXEle.Attribute("CST").Value);
                    // Some fields are reused: LineInfo goes to Barcode, CustomsDutyRate to
                    // SalesPrice, and Narration2 to ENCode.
                    srd.Barcode = productXEle.Attribute("LineInfo").Value;
                    srd.SalesPrice = Convert.ToDecimal(productXEle.Attribute("CustomsDutyRate").Value);
                    srd.MRP = Convert.ToDecimal(productXEle.Attribute("MRP").Value);
                    // Date1 becomes ExpiryDate, formatted dd-MM-yyyy like the list dates.
                    DateTime date = (Convert.ToDateTime(productXEle.Attribute("Date1").Value));
                    srd.ExpiryDate = date.ToString("dd-MM-yyyy");
                    srd.ENCode = productXEle.Attribute("Narration2").Value;
                    reportDataList.Add(srd);
                }
            }
            return reportDataList;
        }
    }

}
