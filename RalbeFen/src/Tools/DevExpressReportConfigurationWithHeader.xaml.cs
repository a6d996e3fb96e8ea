/*
 * Loads, rebuilds and saves a role-specific column layout for a report's grids.
 * GettingConfigurationValuesOfSelectedReport sends the menu item and role to a stored procedure
 * and splits the returned XML into formula columns, group-by keys and values, conditions, body
 * rows and header rows. Body rows collect in the shared bodyDataSource, which is cleared before
 * each load and then bound to dgConfiguration. When nothing is saved, or on restore, default rows
 * come from the report's own user control: it is created from its menu id and its "headerReport"
 * and "dynamicTTReport" grid columns are read. SaveReportLayout sends the edited layout back.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using RalbeFen.LandevelDynamicReports;
using RalbeFen.Reports;
using PurchaseOrderReportUC = RalbeFen.Procurement.PurchaseOrderReportUC;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Linq;
using Colors = System.Drawing.Color;
using System.Windows.Media;


namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for DevExpressReportConfigurationWithHeader.xaml
    /// </summary>
    public partial class DevExpressReportConfigurationWithHeader : UserControl

    {
        /// <summary>
        /// Runs only when HeaderValidation passes. bodyDataSource is cleared first so rows from a
        /// previously selected report do not pile up. The formula XML, keysList and valuesList are
        /// loaded before the body rows are built, because SetTheRetrivedXElementData reads all
        /// three to flag columns.
        /// </summary>
        public void GettingConfigurationValuesOfSelectedReport(int reportId, long userRoleId)
        {
            bodyDataSource.Clear();
            if (HeaderValidation())
            {
                // Indexing with [0] needs at least one entry in the session list whose MenuItemId
                // equals reportId. With no match, ToList()[0] throws ArgumentOutOfRangeException
                // before any request is sent.
                LandevelMenuItemData _LandevelMenuItemData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(reportId)).ToList()[0];

                // The request has the shape <ReportConfiguration><ReportConfigurationData
                // MenuItemId=".." UserRoleId=".."/></ReportConfiguration>.
                XElement requestXEle = new XElement("ReportConfiguration",
                                               new XElement("ReportConfigurationData",
                                                            new XAttribute("MenuItemId", reportId),
                                                            new XAttribute("UserRoleId", userRoleId))
                                            );
                // A null or empty result means this report and role have no stored layout, and the
                // else branch builds everything from defaults.
                string result = dch.GetResultFromDataBase(SPName.SPLandevelMasterOperationsForXaml.ToString(), requestXEle, TransType.RetriveReportConfigurationValues.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement xEle = XElement.Parse(result);
                    // The FormulaColumn element is kept in storedFormulaXEle for later column
                    // flagging, and the formula panel is shown. For example, three FormulaData
                    // children give formulaColCount = 3 before ExistingFormulasBinding runs.
                    if (xEle.Element("FormulaColumn") != null)
                    {
                        int formulaCount = xEle.Element("FormulaColumn").Elements().Count();

                        storedFormulaXEle = xEle.Element("FormulaColumn");
                        spFormulaAdd.Visibility = Visibility.Visible;

                        formulaColCount = formulaCount;
                        ExistingFormulasBinding();
                    }
                    if (xEle.Elements("GroupByData") != null)
                    {
                        // Each GroupByKeys or GroupByValues child replaces keysList or valuesList
                        // instead of adding to it. If several GroupByData elements are returned,
                        // the last matching child of each kind is the one kept.
                        foreach (var item in xEle.Elements("GroupByData"))
                        {
                            foreach (var childXEle in item.Elements())
                            {
                                if (childXEle.Name.ToString().Equals("GroupByKeys"))
                                {
                                    keysList = new ReportConfigGroupByHelper().GetKeysList(childXEle);
                                }
                                else if (childXEle.Name.ToString().Equals("GroupByValues"))
                                {
                                    valuesList = new ReportConfigGroupByHelper().GetValuesList(childXEle);
                                }
                            }
                        }
                    }
                    if (xEle.Elements("Conditions") != null)
                    {
                        // The conditions are parsed from the whole response element, not from a
                        // single child.
                        conditionsList = new ReportConfigGroupByHelper().GetConditionsList(xEle);
                    }
                    // The keys column, the values column and the conditions button are shown only
                    // for reports that point to a base menu item (BaseMenuItemId > 0).
                    if (_LandevelMenuItemData != null && _LandevelMenuItemData.BaseMenuItemId > 0)
                    {
                        dgtcKeys.Visibility = Visibility.Visible;
                        dgtcValues.Visibility = Visibility.Visible;
                        btnModifyConditions.Visibility = Visibility.Visible;
                    }
                    if (xEle.Elements("ReportData") != null)
                    {
                        if (xEle.HasElements)
                        {
                            int count = 0;
                            if (xEle.Element("ReportData") != null)
                            {
                                count = xEle.Element("ReportData").Elements().Count();
                            }

                            // Compares the number of saved ReportData rows with the number of
                            // visible text columns in the report's "headerReport" grid. With 10
                            // saved rows and 10 columns, the saved rows are used as they are. With
                            // 8 saved rows and 10 columns, the merge adds the 2 unsaved columns.
                            List<DataGridColumn> existingColumns = GetReportDataGridColumnsList();
                            if (existingColumns.Count == count)
                            {
                                // On this path, rows keep only the values read from the XML.
                                // IsNumericCol, Keys and Values are set only by the merge in
                                // SetTheRetrivedXElementData. The grid is bound to the returned
                                // collection, which holds the same row objects as bodyDataSource.
                                dgConfiguration.ItemsSource = GetReportDataGridConfigValues(xEle);
                            }
                            else
                            {
                                dgConfiguration.ItemsSource = SetTheRetrivedXElementData(xEle, existingColumns);
                                
                            }
                        }
                        else
                        {
                            if (xEle.HasElements)
                            {
                                BindingReportDataGridDefaultValues();
                            }
                            else
                            {
                                // A response with no child elements has no saved rows, so the
                                // merge turns every visible report column into a new row.
                                List<DataGridColumn> existingColumns = GetReportDataGridColumnsList();
                                dgConfiguration.ItemsSource = SetTheRetrivedXElementData(xEle, existingColumns);
                                
                            }

                        }
                    }
                    // A saved Header element is matched against the header labels built for this
                    // report. Without one, the header grid gets its default rows.
                    if (xEle.Element("Header") != null)
                    {
                        List<ControlFactory.CustomLabel> customLabelList = GetHeaderCustomLabelListForHeader(reportId);
                        BindingDataGridWithHeaderXEleUnmatchedDefaultValuesNew(xEle, customLabelList);
                    }
                    else
                        BindingDataGridWithHeaderDefaultValuesNew();
                }
                else
                {
                    // No stored layout: the body rows come from the report control's columns, then
                    // the header grid is bound with defaults.
                    BindingReportDataGridDefaultValues();
                    BindingDataGridWithHeaderDefaultValuesNew();
                    // The same base-menu rule as the saved-layout branch decides whether the keys,
                    // values and conditions controls are shown.
                    if (_LandevelMenuItemData != null && _LandevelMenuItemData.BaseMenuItemId > 0)
                    {
                        dgtcKeys.Visibility = Visibility.Visible;
                        dgtcValues.Visibility = Visibility.Visible;
                        btnModifyConditions.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// Walks every ReportData child of the response and turns each child element into a row,
        /// keeping the saved order. Each row object goes into both bodyDataSource and the returned
        /// collection, so edits made through the bound grid show up in both.
        /// </summary>
        public ObservableCollection<DevExpReportConfigurationData> GetReportDataGridConfigValues(XElement XEle)
        {
            ObservableCollection<DevExpReportConfigurationData> configList = new ObservableCollection<DevExpReportConfigurationData>();
            foreach (XElement xEle1 in XEle.Elements())
            {
                if (xEle1.Name.ToString() == "ReportData")
                {
                    foreach (XElement childXEle in xEle1.Elements())
                    {

                        DevExpReportConfigurationData data = GetReportConfigurationData(childXEle);
                        bodyDataSource.Add(data);
                        configList.Add(data);
                    }
                }
            }
            return configList;
        }

        /// <summary>
        /// Merges saved rows with the report's current columns. Saved rows come first, in saved
        /// order, and are flagged numeric, key or value. Then report columns whose header is not
        /// among the saved names are added as new rows at their RNoPosition. The method returns
        /// bodyDataSource itself, not a copy.
        /// </summary>
        public ObservableCollection<DevExpReportConfigurationData> SetTheRetrivedXElementData(XElement xElement, List<DataGridColumn> list)
        {
            List<string> existingList = new List<string>();

            foreach (XElement xEle1 in xElement.Elements())
            {
                if (xEle1.Name.ToString() == "ReportData")
                {
                    foreach (XElement xele in xEle1.Elements())
                    {
                        DevExpReportConfigurationData data = GetReportConfigurationData(xele);
                        // A saved row is matched to report columns by header text equal to its
                        // ColumnName. The list from GetReportDataGridColumnsList holds only
                        // EntryDataGridTextColumn items, which is why the cast in the foreach
                        // holds.
                        List<DataGridColumn> existingControl = list.Where(x => x.Header != null && x.Header.Equals(data.ColumnName)).ToList();
                        if (existingControl != null && existingControl.Count > 0)
                        {
                            foreach (EntryDataGridTextColumn gridColumn in existingControl)
                            {
                                // A column is numeric only when its binding member also matches
                                // and it is a Qty, Rate or Amount column type.
                                if (gridColumn.BindingMember.Equals(data.BindingMember))
                                {
                                    if (gridColumn is EntryDataGridQtyColumn || gridColumn is EntryDataGridRateColumn ||
                                        gridColumn is EntryDataGridAmountColumn)
                                    {
                                        data.IsNumericCol = true;
                                    }
                                }
                            }
                        }
                        if (storedFormulaXEle != null && storedFormulaXEle.HasElements)
                        {
                            // Each FormulaData element and each saved row needs a ColumnName
                            // attribute. Reading .Value on a missing attribute throws
                            // NullReferenceException.
                            List<XElement> storedXEle = storedFormulaXEle.Elements("FormulaData").Where(x => x.Attribute("ColumnName").Value.Equals(xele.Attribute("ColumnName").Value)).ToList();
                            if (storedXEle != null && storedXEle.Count > 0)
                            {
                                foreach (var item in storedXEle)
                                {
                                    // Formula entries without a ColumnType are ignored entirely,
                                    // including the key and value checks below.
                                    if (item.Attribute("ColumnType") != null)
                                    {
                                        string columnType = item.Attribute("ColumnType").Value;
                                        if (columnType.Equals("Amount") || columnType.Equals("Rate") ||
                                            columnType.Equals("Qty"))
                                        {
                                            data.IsNumericCol = true;
                                        }
                                        // For formula columns, keys and values are matched by
                                        // ColumnName. For unsaved report columns further down,
                                        // they are matched by BindingMember.
                                        if (keysList.Contains(item.Attribute("ColumnName").Value))
                                        {
                                            data.Keys = true;
                                        }
                                        if (valuesList.Contains(item.Attribute("ColumnName").Value))
                                        {
                                            data.Values = true;
                                        }
                                    }
                                }
                            }
                        }
                        bodyDataSource.Add(data);
                        // Records the saved names so the later filter can skip report columns that
                        // already have a row.
                        existingList.Add(data.ColumnName);
                    }
                }
            }

            // Header is an object, so the comparison uses equality on objects, which matches
            // string headers by text. A null header passes this filter but is dropped by the null
            // check below.
            IEnumerable<DataGridColumn> remainingColumns = list.Where(colName => !existingList.Contains(colName.Header));

            foreach (EntryDataGridTextColumn gridColumn in remainingColumns)
            {

                if (gridColumn.Header != null)
                {
                    DevExpReportConfigurationData data = new DevExpReportConfigurationData();
                    data.ConfigTypeId = gridColumn.ConfigTypeId;
                    data.ColumnName = gridColumn.Header.ToString();
                    data.BindingMember = gridColumn.BindingMember;
                    // The Width value is a double rounded to an int by Convert.ToInt32, which
                    // rounds halves to even. For example, 120.6 becomes 121, and 120.5 becomes
                    // 120.
                    data.DesignWidth = Convert.ToInt32(gridColumn.Width.Value);
                    data.Width = (double)Convert.ToInt32(gridColumn.Width.Value);
                    if (keysList.Contains(gridColumn.BindingMember))
                    {
                        data.Keys = true;
                    }
                    if (valuesList.Contains(gridColumn.BindingMember))
                    {
                        data.Values = true;
                    }
                    if (gridColumn is EntryDataGridQtyColumn || gridColumn is EntryDataGridRateColumn || gridColumn is EntryDataGridAmountColumn)
                    {
                        data.IsNumericCol = true;
                    }
                    // A row is inserted at RNoPosition while that index is below the current
                    // count. For example, with 5 rows and RNoPosition 2, it lands at index 2 and
                    // later rows shift down. With RNoPosition 5 or more, it is appended. A
                    // ConfigTypeId other than 0 or 1 adds no row at all.
                    if (bodyDataSource.Count > gridColumn.RNoPosition)
                    {
                        if (gridColumn.ConfigTypeId == 0)
                        {
                            bodyDataSource.Insert(gridColumn.RNoPosition, data);
                        }
                        else if (gridColumn.ConfigTypeId == 1)
                        {
                            // Type 1 columns enter the layout already hidden.
                            data.IsHidden = true;
                            bodyDataSource.Insert(gridColumn.RNoPosition, data);
                        }
                    }
                    else
                    {
                        if (gridColumn.ConfigTypeId == 0)
                        {
                            bodyDataSource.Add(data);
                        }
                        else if (gridColumn.ConfigTypeId == 1)
                        {
                            data.IsHidden = true;
                            bodyDataSource.Add(data);
                        }
                    }
                }
            }

            return bodyDataSource;
        }

        /// <summary>
        /// ConfigTypeId and BindingMember are optional and keep their defaults when absent.
        /// RNoPosition, ColumnName, Caption, DesignWidth, Width and IsHidden must be present.
        /// Widths must be whole-number text: "120" gives 120.0, while "120.5" makes Convert.ToInt32
        /// throw FormatException. IsHidden is stored as an integer, so "0" gives false and any
        /// other number gives true.
        /// </summary>
        private DevExpReportConfigurationData GetReportConfigurationData(XElement xele)
        {
            DevExpReportConfigurationData data = new DevExpReportConfigurationData();

            if (xele.Attribute("ConfigTypeId") != null)
            {
                data.ConfigTypeId = Convert.ToInt32(xele.Attribute("ConfigTypeId").Value);
            }
            data.RNoPosition = Convert.ToInt32(xele.Attribute("RNoPosition").Value);
            data.ColumnName = xele.Attribute("ColumnName").Value;

            if (xele.Attribute("BindingMember") != null)
            {
                data.BindingMember = xele.Attribute("BindingMember").Value;
            }
            data.Caption = xele.Attribute("Caption").Value.Trim();
            data.DesignWidth = Convert.ToInt32(xele.Attribute("DesignWidth").Value);
            data.Width = (double)Convert.ToInt32(xele.Attribute("Width").Value);
            data.IsHidden = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("IsHidden").Value));
            return data;
        }

        /// <summary>
        /// Builds one row per visible, headed text column of the report control. Derived reports
        /// use their base menu item's control. The rows are appended to bodyDataSource, so callers
        /// clear it first.
        /// </summary>
        private void BindingReportDataGridDefaultValues()
        {
            int menuId = headerData.Report.MenuItemId;
            if (headerData.Report.BaseMenuItemId > 0)
            {
                menuId = headerData.Report.BaseMenuItemId;
            }
            List<DataGridColumn> list = GetBodyDataGridHeaderList(menuId);
            foreach (var item in list)
            {
                DevExpReportConfigurationData data = new DevExpReportConfigurationData();
                // GetBodyDataGridHeaderList returns only EntryDataGridTextColumn items with
                // non-null headers, so this cast and item.Header are not null here.
                data.ConfigTypeId = (item as EntryDataGridTextColumn).ConfigTypeId;
                data.ColumnName = item.Header.ToString();
                data.BindingMember = (item as EntryDataGridTextColumn).BindingMember;
                data.DesignWidth = Convert.ToInt32(item.Width.Value);
                data.Width = (double)Convert.ToInt32(item.Width.Value);
                if (item is EntryDataGridQtyColumn || item is EntryDataGridRateColumn || item is EntryDataGridAmountColumn)
                {
                    data.IsNumericCol = true;
                }
                bodyDataSource.Add(data);
                // Setting IsHidden after Add still reaches the row, because the collection holds
                // the same object.
                if (data.ConfigTypeId == 1) data.IsHidden = true;
            }
            // Clearing ItemsSource before assigning it again makes the grid rebind, even when
            // bodyDataSource is already the bound collection.
            dgConfiguration.ItemsSource = null;
            dgConfiguration.ItemsSource = bodyDataSource;
            BindingDataGridWithHeaderDefaultValuesNew();


        }
        /// <summary>
        /// Reads only the "headerReport" grid of a freshly created report control and keeps text
        /// columns with non-zero width. Unlike GetBodyDataGridHeaderList, it keeps columns whose
        /// header is null. An unmapped id yields a plain UserControl, where FindName finds nothing
        /// and the list stays empty.
        /// </summary>
        private List<DataGridColumn> GetReportDataGridColumnsList()
        {
            int menuId = headerData.Report.MenuItemId;
            if (headerData.Report.BaseMenuItemId > 0)
            {
                menuId = headerData.Report.BaseMenuItemId;
            }
            UserControl userControl = GetSelectedReportIdUserControlName(menuId);
            List<DataGridColumn> list = new List<DataGridColumn>();
            StaticReportDataGrid staticDg = userControl.FindName("headerReport") as StaticReportDataGrid;
            if (staticDg != null)
            {
                foreach (var item in staticDg.Columns)
                {
                    if (item is EntryDataGridTextColumn && (item as EntryDataGridTextColumn).Width != 0D)
                    {
                        list.Add(item);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Collects visible, headed text columns from both "headerReport" and "dynamicTTReport", in
        /// that order. The row order of the default layout follows this order.
        /// </summary>
        private List<DataGridColumn> GetBodyDataGridHeaderList(int selectedReportId)
        {
            UserControl userControl = GetSelectedReportIdUserControlName(selectedReportId);
            List<DataGridColumn> list = new List<DataGridColumn>();
            StaticReportDataGrid staticDg = userControl.FindName("headerReport") as StaticReportDataGrid;
            if (staticDg != null)
            {
                foreach (var item in staticDg.Columns)
                {
                    if (item is EntryDataGridTextColumn && (item as EntryDataGridTextColumn).Width != 0D)
                    {
                        if ((item as EntryDataGridTextColumn).Header != null)
                        {
                            list.Add(item);
                        }
                    }
                }
            }

            // The grid named "dynamicTTReport" is looked up in the same control instance as
            // "headerReport", and its columns are appended after those.
            EntryDataGrid dg = userControl.FindName("dynamicTTReport") as EntryDataGrid;
            if (dg != null)
            {
                foreach (var item in dg.Columns)
                {
                    if (item is EntryDataGridTextColumn && (item as EntryDataGridTextColumn).Width != 0D)
                    {
                        if ((item as EntryDataGridTextColumn).Header != null)
                        {
                            if ((item as EntryDataGridTextColumn).Header.Equals("WeekDays"))
                            {
                                //for intermediate - day wise stock movement report (FENTAZA) exceptional case
                            }
                            else
                            {
                                list.Add(item);
                            }
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Maps a menu item id to a new instance of the matching report control. The instance is
        /// used only to read its grid columns. A new control is built on every call, and any
        /// unlisted id returns an empty UserControl, which gives no columns.
        /// </summary>
        private UserControl GetSelectedReportIdUserControlName(int selectedReportId)
        {
            switch (selectedReportId)
            {
                case 3211: return new StockLedgerWithBarcodesReportUC();
                case 3212: return new Reports.StockLedgerReportNew();
                case 3214: return new StockLedgerWithNarrationReportUC();
                case 3216: return new Reports.StockBalancesReport();
                case 3217: return new Reports.StockBalancesSummaryReportUC();
                case 3223: return new DayWiseStockMovementReportNewUC();
                case 3231: return new StockInOutDetailedReportUC();
                case 3232: return new StockInOutLatestRatesReportUC();
                case 3348: return new CustomerPaymentAgeingReportUC();
                case 3349: return new CustomerGroupWisePaymentFlowReportUC();
                case 3363: return new LandevelDynamicReports.ItemWiseProfitabilityReportDetailedUC(true);
                case 3364: return new LandevelDynamicReports.ItemWiseProfitabilityReportSummaryUC(true);
                case 3365: return new LandevelDynamicReports.ItemWiseProfitabilityReportFIFODetailedUC(true);
                case 3366: return new LandevelDynamicReports.ItemWiseProfitabilityReportFIFOSummaryUC(true);
                case 4506: return new RetailSalesCollectionReport(true);
                case 4598: return new LandevelDynamicReports.SalesExecutiveCommissionReportUC(true);
                case 4516: return new LandevelDynamicReports.AttributeWiseStockBalancesReportUC();
                case 4517: return new LandevelDynamicReports.SizeWiseStockBalancesSummary(true);
                case 4534: return new LandevelDynamicReports.RetailPurchaseReturnsReportUC();
                case 4546: return new LandevelDynamicReports.StockAgingReportNewUC();
                case 4601: return new LandevelDynamicReports.ClassTimeTableReportUC(true);
                case 4603: return new LandevelDynamicReports.TeacherTimeTableReportUC(true);
                case 4604: return new LandevelDynamicReports.AssignClassesforAbsentTeachersReportUC();
                case 4781: return new StockAdjustmentsReport();
                case 4901: return new VehicleOpeningStockReportUC();
                case 4903: return new ChassisNoHistoryReportUC();
                case 4904: return new VehiclePurchaseOrdersReportUC();
                case 4905: return new LandevelDynamicReports.VehiclePendingPurchaseOrdersReportUC();
                case 4906: return new LandevelDynamicReports.VehicleReceiptsReportUC();
                case 4907: return new LandevelDynamicReports.VehiclePendingMaterialReceiptsReportUC();
                case 4908: return new VehiclePurchaseVouchersReportUC();
                case 4909: return new LandevelDynamicReports.VehiclePurchaseBookReportUC();
                case 4910: return new VehiclePurchaseOrdersCancellationReportUC();
                case 4912: return new VehicleReturnsReportUC();
                case 4914: return new VehiclePurchaseReturnsReportUC();
                case 4916: return new PurchaseBookWithTaxesDetailedAllReportUC();
                case 4937: return new VehiclePendingDeliveriesReportUc();
                case 4939: return new LandevelDynamicReports.VehicleSalesBookReportUC();
                case 4951: return new LandevelDynamicReports.ServiceAppointmentsReportUC();
                case 4952: return new LandevelDynamicReports.PendingServiceAppointMentReportUC();
                case 4954: return new JobcardBookingCancellationReportUC();
                case 4955: return new LandevelDynamicReports.JobcardBookingsReportUC();
                case 4957: return new LandevelDynamicReports.SparesIssuesReportUC();
                case 4958: return new LandevelDynamicReports.PendingSparesIssuesReportUC();
                case 4959: return new LandevelDynamicReports.SparesReturnsReportUC();
                case 4960: return new JobCardInvoicesSummaryReport();
                case 4961: return new LandevelDynamicReports.JobcardInvoicesReportUC();
                case 4962: return new LandevelDynamicReports.JobCardStatusReportUC(true);
                case 4963: return new LandevelDynamicReports.ServiceAppointmentCancelationReportUC();
                case 4965: return new LandevelDynamicReports.PendingSparesRequestReportUC();
                case 4967: return new LandevelDynamicReports.WarrantyClaimsReportUC();
                case 4968: return new LandevelDynamicReports.PendingWarrantyClaimsReportUC();
                case 4969: return new LandevelDynamicReports.WarrantyClaimsReceivedReportUC();
                case 4971: return new LandevelDynamicReports.QualityCheckReportUC();
                case 4973: return new VehicleServiceReceiptsReportUC();
                case 4974: return new LandevelDynamicReports.ReceiveDocumentsReportUC();
                case 4975: return new LandevelDynamicReports.PendingReceivedDoucumentsReportUC();
                case 4976: return new LandevelDynamicReports.InsuranceCompanyEstimationReportUC();
                case 4977: return new LandevelDynamicReports.InsuranceCompanyProformaInvoiceReportUC();
                case 4982: return new VehicleServiceTrackingReport();
                case 5000: return new VehicleStockLedgerReportUC();
                case 5004: return new VehicleStockBalanceReportUC();
                case 5006: return new VehicleStockBalanceSummaryReportUC();
                case 5008: return new VehicleStockBalanceColorWiseReportUC();
                case 5010: return new VehicleStockBalanceWithChassisNosReportUC();
                case 5012: return new VehicleStockValuationReportUC();
                case 5014: return new VehicleStockInOutReportUC();
                case 5016: return new VehicleWiseProfitabilityReportUC();
                case 5258: return new LandevelDynamicReports.ShopPerformanceScoringReportUC();
                case 5515: return new HSPInvestigationsRequestReportUC();
                case 5786: return new ProductionFentazaPendingMaterialIssuesReport();
                case 5755: return new ProductionFENTAZAStockTransfersReportUC();
                default: return new UserControl();
            }
        }

        /// <summary>
        /// Restore discards both grids' rows, the saved formula XML and the formula columns, then
        /// rebuilds the defaults. Old-format reports use the static column defaults. Other reports
        /// set the keys, values and conditions controls by the base-menu rule, then bind the
        /// dynamic defaults using the report's own MenuItemId.
        /// </summary>
        private void btnRestoreDefault_Click(object sender, RoutedEventArgs e)
        {
            bodyDataSource.Clear();
            headerDataSource.Clear();
            if (HeaderValidation())
            {
                // Setting this to null stops later merges from flagging columns from the discarded
                // formulas.
                storedFormulaXEle = null;
                ClearExistingFormulaColumns();
                if (oldFormatReport)
                {
                    BindingReportDataGridDefaultValues();

                }
                else
                {
                    int menuId = headerData.Report.MenuItemId;
                    if (headerData.Report.BaseMenuItemId > 0)
                    {
                        menuId = headerData.Report.BaseMenuItemId;
                        dgtcKeys.Visibility = Visibility.Visible;
                        dgtcValues.Visibility = Visibility.Visible;
                        btnModifyConditions.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        dgtcKeys.Visibility = Visibility.Collapsed;
                        dgtcValues.Visibility = Visibility.Collapsed;
                        btnModifyConditions.Visibility = Visibility.Collapsed;
                    }
                    DynamicReportDefaultValuesBinding(headerData.Report.MenuItemId);
                }
            }

        }

        /// <summary>
        /// Resets both report and role selections, empties both grids' sources and clears the
        /// old-format flag. The next restore then takes the dynamic-report path unless that flag is
        /// set again.
        /// </summary>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            comboReport.Text = null;
            comboUserRole.Text = null;
            bodyDataSource.Clear();
            headerDataSource.Clear();
            oldFormatReport = false;
        }
        /// <summary>
        /// Builds the request from the edited grid and report id and sends it through the save
        /// transaction type. The success message appears only when the database returns a null or
        /// empty response. The method returns 1 whatever the response.
        /// </summary>
        public int SaveReportLayout(DataGrid dg, int reportId)
        {
            XElement requestXEle = GetXElementForReportLayout(dg, reportId);
            string responseXEle = dch.GetResultFromDataBase(SPName.SPLandevelMasterOperations.ToString(), requestXEle, TransType.SaveReportConfigurationValues.ToString());

            if (string.IsNullOrEmpty(responseXEle))
            {
                msh.MessageBox(LandevelEnums.MessageType.Information, "Report Layout Saved Successfully.");
            }


            return 1;
        }
    }
}
