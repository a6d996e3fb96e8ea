/*
 * Builds, restores and saves per-column report layout settings (order, caption, width, visibility
 * and numeric, key and value flags) as DevExpReportConfigurationData rows in the shared
 * bodyDataSource collection that dgConfiguration displays. On load, each child of a saved
 * "ReportData" element is parsed by GetReportConfigurationData, flagged from the report's own
 * column definitions and from storedFormulaXEle, and then columns absent from the saved XML are
 * merged in at their RNoPosition. Column definitions come from building the report control mapped
 * to a menu id and reading its named grids. Saving runs the other way: DataGridLayoutSavingProcess
 * reads a live grid, GetXElementForReportLayout keeps only rows that differ from the defaults, and
 * SaveReportLayout sends that XML to the database.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Linq;
using TalleTor;
using RalbeFen;
using RalbeFen.Reports;
using TalleTor.DataModel;
using DevExpress.Xpf.Grid;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using RalbeFen.LandevelDynamicReports;

namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for DevExpReportConfigNewUC.xaml
    /// </summary>
    public partial class DevExpReportConfigNewUC : UserControl
    {
        /// <summary>
        /// Reads every child of every "ReportData" element directly under XEle and returns them as
        /// rows. Each row is also appended to the shared bodyDataSource, so repeated calls add
        /// duplicate rows unless that collection is cleared first. A missing required attribute on
        /// a child makes GetReportConfigurationData throw.
        /// </summary>
        public ObservableCollection<DevExpReportConfigurationData> GetReportDataGridConfigValues(XElement XEle)
        {
            ObservableCollection<DevExpReportConfigurationData> ReportConfigurationDataList = new ObservableCollection<DevExpReportConfigurationData>();

            foreach (XElement xEle in XEle.Elements())
            {
                if (xEle.Name.ToString() == "ReportData")
                {
                    foreach (XElement xele in xEle.Elements())
                    {
                        var data = GetReportConfigurationData(xele);
                        bodyDataSource.Add(data);
                        ReportConfigurationDataList.Add(data);
                    }
                }
            }

            return ReportConfigurationDataList;
        }

        /// <summary>
        /// Merges a saved layout with the report's current column list and returns the shared
        /// bodyDataSource, not a new collection. Saved rows come first, in XML order, and gain
        /// IsNumericCol, Keys and Values flags from the columns and formula data. Every column
        /// whose header is not among the saved ColumnNames is then inserted at its RNoPosition.
        /// </summary>
        public ObservableCollection<DevExpReportConfigurationData> SetTheRetrivedXElementData(XElement xElement, List<DataGridColumn> list)
        {
            // Collects the ColumnName of each saved row so that the second pass can tell which
            // live columns have no saved entry.
            List<string> existingList = new List<string>();

            foreach (XElement xEle in xElement.Elements())
            {
                if (xEle.Name.ToString() == "ReportData")
                {
                    foreach (XElement xele in xEle.Elements())
                    {
                        var data = GetReportConfigurationData(xele);
                        // A saved row can match several columns with the same header. The
                        // following foreach casts each match to EntryDataGridTextColumn, so every
                        // column in list must be of that type.
                        var v = list.Where(x => x.Header.Equals(data.ColumnName)).ToList();
                        if (v != null && v.Count > 0)
                        {
                            foreach (EntryDataGridTextColumn c in v)
                            {
                                // The header alone is not enough. The binding member must also
                                // match before the column's type marks the row as numeric.
                                if (c.BindingMember.Equals(data.BindingMember))
                                {
                                    if (c is EntryDataGridQtyColumn || c is EntryDataGridRateColumn || c is EntryDataGridAmountColumn)
                                    {
                                        data.IsNumericCol = true;
                                    }
                                }
                            }
                        }

                        // storedFormulaXEle holds formula column definitions. When it is null, as
                        // after a restore to defaults, formula-based numeric, key and value flags
                        // are not applied.
                        if (storedFormulaXEle != null && storedFormulaXEle.HasElements)
                        {
                            // Matches formula entries to this saved row by ColumnName. Every
                            // FormulaData element must carry a ColumnName attribute, or reading
                            // .Value throws.
                            var z = storedFormulaXEle.Elements("FormulaData").Where(x => x.Attribute("ColumnName").Value.Equals(xele.Attribute("ColumnName").Value)).ToList();
                            if (z != null && z.Count > 0)
                            {
                                foreach (var d in z)
                                {
                                    // Formula entries without a ColumnType attribute are skipped
                                    // entirely, including their key and value checks.
                                    if (d.Attribute("ColumnType") != null)
                                    {
                                        var t = d.Attribute("ColumnType").Value;
                                        if (t.Equals("Amount") || t.Equals("Rate") || t.Equals("Qty"))
                                        {
                                            data.IsNumericCol = true;
                                        }
                                        // For formula columns, the key and value lists are checked
                                        // by column name. Ordinary columns are checked by
                                        // BindingMember further down.
                                        if (keysList.Contains(d.Attribute("ColumnName").Value))
                                        {
                                            data.Keys = true;
                                        }
                                        if (valuesList.Contains(d.Attribute("ColumnName").Value))
                                        {
                                            data.Values = true;
                                        }
                                    }
                                }
                            }
                        }

                        bodyDataSource.Add(data);
                        existingList.Add(data.ColumnName);
                    }
                }
            }

            // Contains<object> compares each column Header object with the saved name strings by
            // default equality. A string header equal to a saved name is therefore excluded, and
            // every other column falls through to be added as a default row.
            IEnumerable<DataGridColumn> enumerableList = list.Where(colName => !existingList.Contains<object>(colName.Header));
            // The cast in this foreach requires every remaining column to be an
            // EntryDataGridTextColumn.
            foreach (EntryDataGridTextColumn c in enumerableList)
            {
                if (c.Header != null)
                {
                    var data = new DevExpReportConfigurationData();
                    data.ConfigTypeId = c.ConfigTypeId;
                    data.ColumnName = c.Header.ToString();
                    data.BindingMember = c.BindingMember;
                    // DesignWidth and Width both start from the column's current width, so a newly
                    // merged row counts as unresized when the layout is saved.
                    data.DesignWidth = Convert.ToInt32(c.Width.Value);
                    data.Width = Convert.ToInt32(c.Width.Value);

                    if (keysList.Contains(c.BindingMember))
                    {
                        data.Keys = true;
                    }
                    if (valuesList.Contains(c.BindingMember))
                    {
                        data.Values = true;
                    }
                    if (c is EntryDataGridQtyColumn || c is EntryDataGridRateColumn || c is EntryDataGridAmountColumn)
                    {
                        data.IsNumericCol = true;
                    }

                    // Places the row at the column's RNoPosition only while that index exists. For
                    // example, with 5 rows an RNoPosition of 2 inserts at index 2, while 5 or 7
                    // appends at the end. Columns with a ConfigTypeId other than 0 or 1 are not
                    // added in either branch.
                    if (bodyDataSource.Count > c.RNoPosition)
                    {
                        if (c.ConfigTypeId == 0)
                        {
                            bodyDataSource.Insert(c.RNoPosition, data);
                        }
                        else if (c.ConfigTypeId == 1)
                        {
                            data.IsHidden = true;
                            bodyDataSource.Insert(c.RNoPosition, data);
                        }
                    }
                    else
                    {
                        if (c.ConfigTypeId == 0)
                        {
                            bodyDataSource.Add(data);
                        }
                        else if (c.ConfigTypeId == 1)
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
        /// Builds one row from a saved "Data" element. ConfigTypeId and BindingMember are optional.
        /// RNoPosition, ColumnName, Caption, DesignWidth, Width and IsHidden must be present, or
        /// .Value on the null attribute throws, and numeric values that do not parse make Convert
        /// throw.
        /// </summary>
        private DevExpReportConfigurationData GetReportConfigurationData(XElement xele)
        {
            var data = new DevExpReportConfigurationData();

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
            data.Width = Convert.ToInt32(xele.Attribute("Width").Value);
            // IsHidden is stored as an integer, so "0" becomes false and any other number becomes
            // true.
            data.IsHidden = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("IsHidden").Value));

            return data;
        }

        /// <summary>
        /// Fills the configuration grid with one default row per column of the report, for layouts
        /// that use the old format. It reads columns from both the "headerReport" and
        /// "dynamicTTReport" grids through GetBodyDataGridHeaderList.
        /// </summary>
        private void BindingReportDataGridDefaultValues()
        {
            // A positive BaseMenuItemId takes precedence, so a derived report takes its columns
            // from the report it is based on.
            int selectedMenuId = headerData.Report.MenuItemId;
            if (headerData.Report.BaseMenuItemId > 0)
            {
                selectedMenuId = headerData.Report.BaseMenuItemId;
            }
            var enumerableList = GetBodyDataGridHeaderList(selectedMenuId);

            foreach (DataGridColumn c in enumerableList)
            {
                var data = new DevExpReportConfigurationData();
                data.ConfigTypeId = (c as EntryDataGridTextColumn).ConfigTypeId;
                data.ColumnName = c.Header.ToString();
                data.BindingMember = (c as EntryDataGridTextColumn).BindingMember;
                data.DesignWidth = Convert.ToInt32(c.Width.Value);
                data.Width = Convert.ToInt32(c.Width.Value);
                if (c is EntryDataGridQtyColumn || c is EntryDataGridRateColumn || c is EntryDataGridAmountColumn)
                {
                    data.IsNumericCol = true;
                }
                // The row is already in the collection when IsHidden is set below. The change
                // applies to that same row object.
                bodyDataSource.Add(data);
                if (data.ConfigTypeId == 1)
                    data.IsHidden = true;
            }

            // Setting ItemsSource to null first makes the grid rebind even when bodyDataSource is
            // the same collection instance.
            dgConfiguration.ItemsSource = null;
            dgConfiguration.ItemsSource = bodyDataSource;
        }

        /// <summary>
        /// Returns the visible text columns of the report's "headerReport" grid only. Columns with
        /// zero width are excluded. An unmapped menu id gives an empty list.
        /// </summary>
        private List<DataGridColumn> GetReportDataGridColumnsList()
        {
            int selectedMenuId = headerData.Report.MenuItemId;
            if (headerData.Report.BaseMenuItemId > 0)
            {
                selectedMenuId = headerData.Report.BaseMenuItemId;
            }

            // Each call constructs a new instance of the report control just to read its column
            // definitions.
            var assignedUserControl = GetSelectedReportIdUserControlName(selectedMenuId);

            List<DataGridColumn> list = new List<DataGridColumn>();
            // FindName returns null when the control has no element of that name or is the plain
            // UserControl returned for an unmapped id. The list then stays empty.
            if (assignedUserControl.FindName("headerReport") as StaticReportDataGrid != null)
            {
                StaticReportDataGrid datagrid = assignedUserControl.FindName("headerReport") as StaticReportDataGrid;

                foreach (DataGridColumn c in datagrid.Columns)
                {
                    if (c is EntryDataGridTextColumn && (c as EntryDataGridTextColumn).Width != 0)
                    {
                        list.Add(c);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Like GetReportDataGridColumnsList, but it also requires a non-null header. It then
        /// appends columns from a "dynamicTTReport" EntryDataGrid when present, skipping the
        /// "WeekDays" column, so the result can span two grids.
        /// </summary>
        private List<DataGridColumn> GetBodyDataGridHeaderList(int selectedReportId)
        {
            var assignedUserControl = GetSelectedReportIdUserControlName(selectedReportId);

            List<DataGridColumn> list = new List<DataGridColumn>();
            if (assignedUserControl.FindName("headerReport") as StaticReportDataGrid != null)
            {
                StaticReportDataGrid datagrid = assignedUserControl.FindName("headerReport") as StaticReportDataGrid;

                foreach (DataGridColumn c in datagrid.Columns)
                {
                    if (c is EntryDataGridTextColumn && (c as EntryDataGridTextColumn).Width != 0)
                    {
                        if ((c as EntryDataGridTextColumn).Header != null)
                        {
                            list.Add(c);
                        }
                    }
                }
            }

            if (assignedUserControl.FindName("dynamicTTReport") as EntryDataGrid != null)
            {
                EntryDataGrid datagrid = assignedUserControl.FindName("dynamicTTReport") as EntryDataGrid;

                foreach (DataGridColumn c in datagrid.Columns)
                {
                    if (c is EntryDataGridTextColumn && (c as EntryDataGridTextColumn).Width != 0)
                    {
                        if ((c as EntryDataGridTextColumn).Header != null && !(c as EntryDataGridTextColumn).Header.Equals("WeekDays"))
                        {
                            list.Add(c);
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Maps a menu id to a newly constructed report control whose XAML defines the column
        /// grids. Ids not listed return an empty UserControl, and callers then find no grids and
        /// get no columns. Several controls are built with a true argument, which the ids in their
        /// cases require as written.
        /// </summary>
        private UserControl GetSelectedReportIdUserControlName(int selectedReportId)
        {
            UserControl assignedUserControl = new UserControl();
            switch (selectedReportId)
            {
                case 3212:
                    assignedUserControl = new RalbeFen.Reports.StockLedgerReportNew();
                    break;
                case 3216:
                    assignedUserControl = new RalbeFen.Reports.StockBalancesReport();
                    break;
                case 3217:
                    assignedUserControl = new RalbeFen.Reports.StockBalancesSummaryReportUC();
                    break;
                case 3223:
                    assignedUserControl = new DayWiseStockMovementReportNewUC();
                    break;
                case 3231:
                    assignedUserControl = new StockInOutDetailedReportUC();
                    break;
                case 3232:
                    assignedUserControl = new StockInOutLatestRatesReportUC();
                    break;
                case 3348:
                    assignedUserControl = new CustomerPaymentAgeingReportUC();
                    break;
                case 3349:
                    assignedUserControl = new CustomerGroupWisePaymentFlowReportUC();
                    break;
                case 3363:
                    assignedUserControl = new LandevelDynamicReports.ItemWiseProfitabilityReportDetailedUC(true);
                    break;
                case 3364:
                    assignedUserControl = new LandevelDynamicReports.ItemWiseProfitabilityReportSummaryUC(true);
                    break;
                case 3365:
                    assignedUserControl = new LandevelDynamicReports.ItemWiseProfitabilityReportFIFODetailedUC(true);
                    break;
                case 3366:
                    assignedUserControl = new LandevelDynamicReports.ItemWiseProfitabilityReportFIFOSummaryUC(true);
                    break;

                #region Retail Reports
                case 4506:
                    assignedUserControl = new RetailSalesCollectionReport(true);
                    break;
                case 4598:
                    assignedUserControl = new RalbeFen.LandevelDynamicReports.SalesExecutiveCommissionReportUC(true);
                    break;
                case 4516:
                    assignedUserControl = new RalbeFen.LandevelDynamicReports.AttributeWiseStockBalancesReportUC();
                    break;
                case 4517:
                    assignedUserControl = new RalbeFen.LandevelDynamicReports.SizeWiseStockBalancesSummary(true);
                    break;
                case 4534:
                    assignedUserControl = new RalbeFen.LandevelDynamicReports.RetailPurchaseReturnsReportUC();
                    break;
                case 4546:
                    assignedUserControl = new RalbeFen.LandevelDynamicReports.StockAgingReportNewUC();
                    break;
                #endregion

                #region Education Reports
                case 4601:
                    assignedUserControl = new RalbeFen.LandevelDynamicReports.ClassTimeTableReportUC(true);
                    break;
                case 4603:
                    assignedUserControl = new RalbeFen.FusilDynamicReports.TeacherTimeTableReportUC(true);
                    break;
                case 4604:
                    assignedUserControl = new RalbeFen.LandevelDynamicReports.AssignClassesforAbsentTeachersReportUC();
                    break;
                #endregion

                case 4781:
                    assignedUserControl = new StockAdjustmentsReport();
                    break;

                #region Vehicle Management
                #region Purchase
                #region Admin
                case 4901:
                    assignedUserControl = new VehicleOpeningStockReportUC();
                    break;
                case 4903:
                    assignedUserControl = new RalbeFen.ChassisNoHistoryReportUC();
                    break;
                case 4904:
                    assignedUserControl = new RalbeFen.VehiclePurchaseOrdersReportUC();
                    break;
                case 4905:
                    assignedUserControl = new LandevelDynamicReports.VehiclePendingPurchaseOrdersReportUC();
                    break;
                case 4906:
                    assignedUserControl = new LandevelDynamicReports.VehicleReceiptsReportUC();
                    break;
                case 4907:
                    assignedUserControl = new LandevelDynamicReports.VehiclePendingMaterialReceiptsReportUC();
                    break;
                case 4908:
                    assignedUserControl = new RalbeFen.VehiclePurchaseVouchersReportUC();
                    break;
                case 4909:
                    assignedUserControl = new LandevelDynamicReports.VehiclePurchaseBookReportUC();
                    break;
                case 4910:
                    assignedUserControl = new RalbeFen.VehiclePurchaseOrdersCancellationReportUC();
                    break;
                case 4912:
                    assignedUserControl = new RalbeFen.VehicleReturnsReportUC();
                    break;
                case 4914:
                    assignedUserControl = new RalbeFen.VehiclePurchaseReturnsReportUC();
                    break;
                case 4916:
                    assignedUserControl = new RalbeFen.PurchaseBookWithTaxesDetailedAllReportUC();
                    break;
                #endregion
                #endregion

                #region Sale
                #region Admin
                case 4937:
                    assignedUserControl = new VehiclePendingDeliveriesReportUc();
                    break;
                case 4939:
                    assignedUserControl = new LandevelDynamicReports.VehicleSalesBookReportUC();
                    break;
                #endregion
                #endregion

                #region Vehicle Service
                #region Admin
                case 4951:
                    assignedUserControl = new LandevelDynamicReports.ServiceAppointmentsReportUC();
                    break;
                case 4952:
                    assignedUserControl = new LandevelDynamicReports.PendingServiceAppointMentReportUC();
                    break;
                case 4954:
                    assignedUserControl = new RalbeFen.JobcardBookingCancellationReportUC();
                    break;
                case 4955:
                    assignedUserControl = new LandevelDynamicReports.JobcardBookingsReportUC();
                    break;
                case 4957:
                    assignedUserControl = new LandevelDynamicReports.SparesIssuesReportUC();
                    break;
                case 4958:
                    assignedUserControl = new LandevelDynamicReports.PendingSparesIssuesReportUC();
                    break;
                case 4959:
                    assignedUserControl = new LandevelDynamicReports.SparesReturnsReportUC();
                    break;
                case 4960:
                    assignedUserControl = new RalbeFen.JobCardInvoicesSummaryReport();
                    break;
                case 4961:
                    assignedUserControl = new LandevelDynamicReports.JobcardInvoicesReportUC();
                    break;
                case 4962:
                    assignedUserControl = new LandevelDynamicReports.JobCardStatusReportUC(true);
                    break;
                case 4963:
                    assignedUserControl = new LandevelDynamicReports.ServiceAppointmentCancelationReportUC();
                    break;
                case 4965:
                    assignedUserControl = new LandevelDynamicReports.PendingSparesRequestReportUC();
                    break;
                case 4967:
                    assignedUserControl = new LandevelDynamicReports.WarrantyClaimsReportUC();
                    break;
                case 4968:
                    assignedUserControl = new LandevelDynamicReports.PendingWarrantyClaimsReportUC();
                    break;
                case 4969:
                    assignedUserControl = new LandevelDynamicReports.WarrantyClaimsReceivedReportUC();
                    break;
                case 4971:
                    assignedUserControl = new LandevelDynamicReports.QualityCheckReportUC();
                    break;
                case 4973:
                    assignedUserControl = new VehicleServiceReceiptsReportUC();
                    break;
                case 4974:
                    assignedUserControl = new LandevelDynamicReports.ReceiveDocumentsReportUC();
                    break;
                case 4975:
                    assignedUserControl = new LandevelDynamicReports.PendingReceivedDoucumentsReportUC();
                    break;
                case 4976:
                    assignedUserControl = new LandevelDynamicReports.InsuranceCompanyEstimationReportUC();
                    break;
                case 4977:
                    assignedUserControl = new LandevelDynamicReports.InsuranceCompanyProformaInvoiceReportUC();
                    break;
                case 4982:
                    assignedUserControl = new RalbeFen.VehicleServiceTrackingReport();
                    break;
                #endregion
                #endregion
                #region Inventory
                case 5000:
                    assignedUserControl = new VehicleStockLedgerReportUC();
                    break;
                case 5004:
                    assignedUserControl = new VehicleStockBalanceReportUC();
                    break;
                case 5006:
                    assignedUserControl = new VehicleStockBalanceSummaryReportUC();
                    break;
                case 5008:
                    assignedUserControl = new VehicleStockBalanceColorWiseReportUC();
                    break;
                case 5010:
                    assignedUserControl = new VehicleStockBalanceWithChassisNosReportUC();
                    break;
                case 5012:
                    assignedUserControl = new VehicleStockValuationReportUC();
                    break;
                case 5014:
                    assignedUserControl = new VehicleStockInOutReportUC();
                    break;
                case 5016:
                    assignedUserControl = new VehicleWiseProfitabilityReportUC();
                    break;
                #endregion

                #endregion

                #region Production
                case 5786:
                    assignedUserControl = new ProductionFentazaPendingMaterialIssuesReport();
                    break;
                #endregion
                case 5755:
                    assignedUserControl = new ProductionFENTAZAStockTransfersReportUC();
                    break;
                case 2065:
                    assignedUserControl = new DayEndAuditUC();
                    break;
            }
            return assignedUserControl;
        }

        private void btnRestoreDefault_Click(object sender, RoutedEventArgs e)
        {
            // Clearing happens before validation, so the grid is emptied even when
            // HeaderValidation fails.
            bodyDataSource.Clear();

            if (HeaderValidation())
            {
                // Discards stored formula data and existing formula columns so the defaults
                // rebuild from the report's own columns only.
                storedFormulaXEle = null;
                ClearExistingFormulaColumns();

                // Old-format reports rebuild from column definitions here. Other reports go
                // through DynamicReportDefaultValuesBinding.
                if (oldFormatReport)
                {
                    BindingReportDataGridDefaultValues();
                }
                else
                {
                    // The Keys and Values columns and the conditions button are shown only for
                    // reports derived from a base report (BaseMenuItemId > 0).
                    if (headerData.Report.BaseMenuItemId > 0)
                    {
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

                    // This path always passes MenuItemId, unlike the column lookups that prefer
                    // BaseMenuItemId.
                    DynamicReportDefaultValuesBinding(headerData.Report.MenuItemId);
                }
            }
        }

        /// <summary>
        /// Resets the selections and rows. It also sets oldFormatReport back to false so the next
        /// report loads through the dynamic path unless that flag is set again.
        /// </summary>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            comboReport.Text = null;
            comboUserRole.Text = null;
            bodyDataSource.Clear();
            oldFormatReport = false;
        }

        /// <summary>
        /// Serialises the layout of dg and sends it with an Insert transaction type to the report
        /// configuration stored procedure. A null or empty result is taken as success and shows the
        /// confirmation. The method returns 1 whatever the result.
        /// </summary>
        public int SaveReportLayout(DataGrid dg, int reportId)
        {
            XElement xEle = GetXElementForReportLayout(dg, reportId);
            string result = dch.GetResultFromDataBase(SPName.ReportConfig_General_Ipud_tbl_ReportConfiguration.ToString(), xEle, TransType.Insert.ToString());
            if (string.IsNullOrEmpty(result))
            {
                msh.MessageBox(MessageType.Message, "Report Layout Saved Successfully.");
            }
            return 1;
        }

        /// <summary>
        /// Produces a "ReportConfiguration" element for the current user role, with one "Data"
        /// child per column whose settings differ from the defaults. It then passes the element
        /// through GetGroupByColXEle.
        /// </summary>
        public XElement GetXElementForReportLayout(DataGrid dg, int reportId)
        {
            List<string> keysList = new List<string>();
            List<string> valuesList = new List<string>();

            XElement xEle = new XElement("ReportConfiguration",
                                        new XAttribute("MenuItemId", reportId),
                                        new XAttribute("UserRoleId", TalleTor.Constants.LoginUserSession._userRoleId));
            XElement bodyData = new XElement("ReportData");
            int i = 0;

            // This local shadows the shared bodyDataSource field. The saved rows come from the
            // grid passed in, not from the configuration grid's collection.
            ObservableCollection<DevExpReportConfigurationData> bodyDataSource = DataGridLayoutSavingProcess(dg);

            // RNo numbers only the rows actually written, starting at 1. Skipped rows leave no
            // gap.
            foreach (DevExpReportConfigurationData c in bodyDataSource)
            {
                if (i < bodyDataSource.Count)
                {
                    if (c.ConfigTypeId == 0)
                    {
                        // A normally visible column (ConfigTypeId 0) is saved only if it was
                        // renamed, resized, hidden or moved. For example, empty Caption,
                        // DesignWidth 100, Width 100, visible and RNoPosition -1 writes nothing.
                        if (!string.IsNullOrEmpty(c.Caption) || Convert.ToInt32(c.DesignWidth) != Convert.ToInt32(c.Width) || c.IsHidden == true || c.RNoPosition > -1)
                        {
                            i++;
                            XElement bodyDataChild = new XElement("Data",
                                                             new XAttribute("RNo", i),
                                                             new XAttribute("ConfigTypeId", c.ConfigTypeId),
                                                             new XAttribute("RNoPosition", c.RNoPosition),
                                                             new XAttribute("ColumnName", c.ColumnName),
                                                             new XAttribute("BindingMember", c.BindingMember),
                                                             new XAttribute("Caption", c.Caption),
                                                             new XAttribute("DesignWidth", Convert.ToInt32(c.DesignWidth)),
                                                             new XAttribute("Width", Convert.ToInt32(c.Width)),
                                                             new XAttribute("IsHidden", Convert.ToInt32(c.IsHidden)));
                            bodyData.Add(bodyDataChild);
                        }
                    }
                    else if (c.ConfigTypeId == 1)
                    {
                        // A column that is hidden by default (ConfigTypeId 1) is saved when it was
                        // made visible (IsHidden false), as well as when it was renamed, resized
                        // or moved.
                        if (!string.IsNullOrEmpty(c.Caption) || Convert.ToInt32(c.DesignWidth) != Convert.ToInt32(c.Width) || c.IsHidden == false || c.RNoPosition > -1)
                        {
                            i++;
                            XElement bodyDataChild = new XElement("Data",
                                                             new XAttribute("RNo", i),
                                                             new XAttribute("ConfigTypeId", c.ConfigTypeId),
                                                             new XAttribute("RNoPosition", c.RNoPosition),
                                                             new XAttribute("ColumnName", c.ColumnName),
                                                             new XAttribute("BindingMember", c.BindingMember),
                                                             new XAttribute("Caption", c.Caption),
                                                             new XAttribute("DesignWidth", Convert.ToInt32(c.DesignWidth)),
                                                             new XAttribute("Width", Convert.ToInt32(c.Width)),
                                                             new XAttribute("IsHidden", Convert.ToInt32(c.IsHidden)));
                            bodyData.Add(bodyDataChild);
                        }
                    }
                }
            }

            // The ReportData element is added only when at least one column qualified, so an
            // unchanged layout saves just the root element plus whatever GetGroupByColXEle adds.
            if (bodyData.HasElements)
            {
                xEle.Add(bodyData);
            }

            xEle = GetGroupByColXEle(keysList, valuesList, xEle);

            return xEle;
        }

        /// <summary>
        /// Turns the live columns of dg into rows, replacing the shared list field with a new
        /// collection. Columns of other types and columns with zero width are ignored.
        /// </summary>
        private ObservableCollection<DevExpReportConfigurationData> DataGridLayoutSavingProcess(DataGrid dg)
        {
            list = new ObservableCollection<DevExpReportConfigurationData>();
            foreach (EntryDataGridTextColumn c in dg.Columns.OfType<EntryDataGridTextColumn>())
            {
                if (c.Width != 0)
                {
                    var data = new DevExpReportConfigurationData();

                    if (c is EntryDataGridQtyColumn || c is EntryDataGridRateColumn || c is EntryDataGridAmountColumn)
                    {
                        data.IsNumericCol = true;
                    }
                    data.BindingMember = c.BindingMember;
                    // Caption is stored only when the header differs from the design name, so an
                    // unrenamed column gets an empty caption and does not trigger a save by
                    // itself.
                    if (c.DesignName.ToString() != c.Header.ToString())
                        data.Caption = c.Header.ToString();
                    else
                        data.Caption = string.Empty;
                    data.ConfigTypeId = c.ConfigTypeId;
                    data.ColumnName = c.DesignName.ToString();
                    // Convert.ToInt32 on a double rounds to the nearest integer, with halves going
                    // to the even value, so 120.5 becomes 120 and 121.5 becomes 122.
                    data.DesignWidth = Convert.ToInt32(Convert.ToDouble(c.DesignWidth));
                    data.Width = Convert.ToInt32(Convert.ToDouble(c.Width.Value));
                    // RNoPosition is -1 when the column still sits at its design position.
                    // Otherwise it is the new display index: for example, RNoPosition 3 with
                    // DisplayIndex 5 gives 5.
                    if (c.RNoPosition == c.DisplayIndex)
                        data.RNoPosition = -1;
                    else
                        data.RNoPosition = c.DisplayIndex;
                    // Any visibility other than Visible, whether Collapsed or Hidden, is recorded
                    // as hidden.
                    if (c.Visibility == Visibility.Visible)
                    {
                        data.IsHidden = false;
                    }
                    else
                    {
                        data.IsHidden = true;
                    }
                    list.Add(data);
                }
            }

            return list;
        }
    }
}
