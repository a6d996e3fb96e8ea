/*
 * Loads, merges, resets and saves the per-role column layout of a report for the configuration
 * grid dgConfiguration. GettingConfigurationValuesOfSelectedReport asks the database for the
 * stored layout. It reads formula columns, group-by keys and values and conditions into fields,
 * then merges the stored ReportData rows with the columns of the report control built for the menu
 * item. The shared bodyDataSource collection holds the rows. Its callers clear it before each
 * load, because the merge and default paths only append to it or insert into it. The restore,
 * clear and save handlers reset this state or send the grid layout back through the same data
 * helper.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System.Windows.Controls;
using GarlaRex;
using System.Windows;
using MessageType = TalleTor.LandevelEnums.MessageType;
using static TalleTor.LandevelEnums;

namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for DevExpressReportConfiguration.xaml
    /// </summary>
    public partial class DevExpressReportConfiguration : UserControl
    {
        /// <summary>
        /// Builds the grid rows for one report and user role. The formula, key, value and condition
        /// fields are filled before the ReportData merge, because SetTheRetrivedXElementData reads
        /// storedFormulaXEle, keysList and valuesList while it builds each row.
        /// </summary>
        public void GettingConfigurationValuesOfSelectedReport(int reportId, long userRoleId)
        {
            // The helpers below only add rows to bodyDataSource, so it is emptied first to keep
            // rows from an earlier report out of the grid.
            bodyDataSource.Clear();
            if (HeaderValidation())
            {
                // The report id must match an entry in the session menu list; with no match,
                // indexing the empty list throws, and with several matches the first is used.
                LandevelMenuItemData landevelMenuData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(reportId)).ToList()[0];
                // The request sent to the stored procedure is ReportConfiguration containing one
                // ReportConfigurationData element with MenuItemId and UserRoleId attributes.
                XElement getReportConfigXEle = new XElement(
                        "ReportConfiguration",
                            new XElement("ReportConfigurationData",
                            new XAttribute("MenuItemId", reportId),
                            new XAttribute("UserRoleId", userRoleId))
                        );
                // The stored procedure is named through SPName and run with the Select transaction
                // type; its reply is parsed as XML only when it is not null or empty.
                string result = dch.GetResultFromDataBase(SPName.GetDevExpReportConfigData.ToString(), getReportConfigXEle, TransType.Select.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement xele = XElement.Parse(result);
                    // A FormulaColumn section is kept in storedFormulaXEle so the merge can flag
                    // stored rows. Its child count goes into formulaColCount, and the formula add
                    // panel is made visible.
                    if (xele.Element("FormulaColumn") != null)
                    {
                        int cnt = xele.Element("FormulaColumn").Elements().Count();
                        storedFormulaXEle = xele.Element("FormulaColumn");
                        spFormulaAdd.Visibility = Visibility.Visible;
                        formulaColCount = cnt;

                        ExistingFormulasBinding();
                    }
                    if (xele.Elements("GroupByData") != null)
                    {
                        // Each GroupByData element is scanned. If more than one carries
                        // GroupByKeys or GroupByValues, the last one read replaces the earlier
                        // lists.
                        foreach (XElement xe in xele.Elements("GroupByData"))
                        {
                            foreach (XElement x in xe.Elements())
                            {
                                if (x.Name.ToString().Equals("GroupByKeys"))  //  Keys Binding
                                {
                                    keysList = new ReportConfigGroupByHelper().GetKeysList(x);
                                }
                                else if (x.Name.ToString().Equals("GroupByValues")) //  Values Binding
                                {
                                    valuesList = new ReportConfigGroupByHelper().GetValuesList(x);
                                }
                            }
                        }
                    }
                    // The helper receives the whole reply element, not a Conditions child.
                    if (xele.Elements("Conditions") != null)
                    {
                        conditionsList = new ReportConfigGroupByHelper().GetConditionsList(xele);
                    }
                    // The key and value grid columns and the conditions button are shown only for
                    // menu items with a positive BaseMenuItemId; otherwise their visibility is
                    // left as it was.
                    if (landevelMenuData != null && landevelMenuData.BaseMenuItemId > 0)
                    {
                        dgtcKeys.Visibility = Visibility.Visible;
                        dgtcValues.Visibility = Visibility.Visible;
                        btnModifyConditions.Visibility = Visibility.Visible;
                    }
                    if (xele.Elements("ReportData") != null)
                    {
                        if (xele.HasElements)
                        {
                            int count = 0;
                            // When the reply has no ReportData element the count stays 0, so the
                            // merge below adds a row for every report column.
                            if (xele.Element("ReportData") != null)
                            {
                                count = xele.Element("ReportData").Elements().Count();
                            }
                            // The report grid columns come from a freshly built report control for
                            // the menu item, or for its base item when BaseMenuItemId is positive.
                            List<DataGridColumn> originalcolList = GetReportDataGridColumnsList();
                            // Equal counts are taken to mean the stored rows still line up
                            // one-to-one with the report's grid columns; they still go through the
                            // merge so their numeric, key and value flags are applied. Any
                            // difference, for example 12 stored rows against 13 grid
                            // columns, goes through the merge so that new or renamed columns still
                            // get a row.
                            if (originalcolList.Count == count)
                            {
                                // no column names changed.
                                dgConfiguration.ItemsSource = SetTheRetrivedXElementData(xele, originalcolList);
                            }
                            else
                            {
                                // column name changes, now get the existing values and set it at the moment of setting the column.
                                dgConfiguration.ItemsSource = SetTheRetrivedXElementData(xele, originalcolList);
                            }
                        }
                        else
                        {
                            if (xele.HasElements)
                            {
                                BindingReportDataGridDefaultValues();
                            }
                            else
                            {
                                // With an empty reply element there are no stored rows, so every
                                // report column becomes a new row through the merge.
                                List<DataGridColumn> originalcolList = GetReportDataGridColumnsList();
                                dgConfiguration.ItemsSource = SetTheRetrivedXElementData(xele, originalcolList);
                            }
                        }
                    }
                }
                else
                {
                    // There are no existing values found for this report, so the default values are bound.
                    BindingReportDataGridDefaultValues();

                    // With nothing stored, the key and value columns are still shown for reports
                    // that have a base menu item, just as on the stored-data path.
                    if (landevelMenuData != null && landevelMenuData.BaseMenuItemId > 0)
                    {
                        dgtcKeys.Visibility = Visibility.Visible;
                        dgtcValues.Visibility = Visibility.Visible;
                        btnModifyConditions.Visibility = Visibility.Visible;
                    }                       
                }
            }
        }

        /// <summary>
        /// Turns every child of each ReportData element into a row, without comparing against
        /// report columns. Each row goes into both the returned collection and bodyDataSource,
        /// which is not cleared here.
        /// </summary>
        public ObservableCollection<DevExpReportConfigurationData> GetReportDataGridConfigValues(XElement XEle)
        {
            ObservableCollection<DevExpReportConfigurationData> list = new ObservableCollection<DevExpReportConfigurationData>();
            foreach (XElement xEle in XEle.Elements())
            {
                if (xEle.Name.ToString() == "ReportData")
                {
                    foreach (XElement xele in xEle.Elements())
                    {
                        DevExpReportConfigurationData data = GetReportConfigurationData(xele);

                        bodyDataSource.Add(data);
                        list.Add(data);
                    }
                }

            }
            return list;
        }

        /// <summary>
        /// Merges stored ReportData rows with the report's current grid columns and returns
        /// bodyDataSource itself, not a new collection. Stored rows come first, in stored order.
        /// Grid columns with no stored row are then inserted at their RNoPosition or appended.
        /// </summary>
        public ObservableCollection<DevExpReportConfigurationData> SetTheRetrivedXElementData(XElement xElement, List<DataGridColumn> list)
        {
            // Column names of stored rows, used afterwards to pick out grid columns that have no
            // stored row yet.
            List<string> existingList = new List<string>();

            foreach (XElement xEle in xElement.Elements())
            {
                if (xEle.Name.ToString() == "ReportData")
                {
                    foreach (XElement xele in xEle.Elements())
                    {
                        DevExpReportConfigurationData data = GetReportConfigurationData(xele);
                        // A grid column matches a stored row when its header equals the stored
                        // ColumnName. The binding member is compared below, so a header shared by
                        // two columns flags only the one bound to the same member.
                        List<DataGridColumn> res = list.Where(x => x.Header != null && x.Header.Equals(data.ColumnName)).ToList();
                        if(res!=null && res.Count>0)
                        {
                            foreach (EntryDataGridTextColumn dgtc in res)
                            {
                                // Qty, Rate and Amount column types mark the row as numeric.
                                if(dgtc.BindingMember.Equals(data.BindingMember))
                                {
                                    if((dgtc is EntryDataGridQtyColumn) || (dgtc is EntryDataGridRateColumn) || (dgtc is EntryDataGridAmountColumn))
                                    {
                                        data.IsNumericCol = true;
                                    }                                    
                                }
                            }
                        }
                        // Stored rows can also be flagged from the saved formula entries. Each
                        // FormulaData entry and each stored row must carry a ColumnName attribute,
                        // or reading its value throws.
                        if(storedFormulaXEle!=null && storedFormulaXEle.HasElements)
                        {
                            List<XElement> formulaData = storedFormulaXEle.Elements("FormulaData").Where(x => x.Attribute("ColumnName").Value.Equals(xele.Attribute("ColumnName").Value)).ToList();
                            if(formulaData!=null && formulaData.Count>0)
                            {
                                foreach(XElement xe in formulaData)
                                {
                                    if(xe.Attribute("ColumnType") != null)
                                    {
                                        string colType = xe.Attribute("ColumnType").Value;
                                        // Only entries with a ColumnType attribute set flags; the
                                        // keys and values lists are matched against the column
                                        // name here, not the binding member.
                                        if(colType.Equals("Amount") || colType.Equals("Rate") || colType.Equals("Qty"))
                                        {
                                            data.IsNumericCol = true;
                                        }
                                        if(keysList.Contains(xe.Attribute("ColumnName").Value))
                                        {
                                            data.Keys = true;
                                        }
                                        if(valuesList.Contains(xe.Attribute("ColumnName").Value))
                                        {
                                            data.Values = true;
                                        }
                                    }
                                }
                            }
                        }

                        // Stored rows are appended in document order, so their stored RNoPosition
                        // does not decide where they appear.
                        bodyDataSource.Add(data);
                        existingList.Add(data.ColumnName);
                    }
                }
            }


            // The query is evaluated lazily during the loop below. existingList is complete by
            // then and is not changed inside the loop.
            IEnumerable<DataGridColumn> remainingColumns = list.Where(colName => !existingList.Contains(colName.Header));
            // The foreach casts each remaining column to EntryDataGridTextColumn. The list built
            // by GetReportDataGridColumnsList only holds that type.
            foreach (EntryDataGridTextColumn dgTxtClm in remainingColumns)
            {
                if (dgTxtClm.Header != null)
                {
                    DevExpReportConfigurationData data = new DevExpReportConfigurationData();
                    data.ConfigTypeId = ((EntryDataGridTextColumn)dgTxtClm).ConfigTypeId;
                    data.ColumnName = dgTxtClm.Header.ToString();
                    data.BindingMember = ((EntryDataGridTextColumn)dgTxtClm).BindingMember;
                    // Convert.ToInt32 rounds the double width to the nearest integer, with halves
                    // going to the even number: 120.5 becomes 120 and 121.5 becomes 122.
                    data.DesignWidth = Convert.ToInt32(dgTxtClm.Width.Value);
                    data.Width = Convert.ToInt32(dgTxtClm.Width.Value);
                    // For new columns the keys and values lists are matched on the binding member,
                    // while stored rows matched on the column name.
                    if (keysList.Contains(((EntryDataGridTextColumn)dgTxtClm).BindingMember))
                    {
                        data.Keys = true;
                    }
                    if (valuesList.Contains(((EntryDataGridTextColumn)dgTxtClm).BindingMember))
                    {
                        data.Values = true;
                    }
                    if ((dgTxtClm is EntryDataGridQtyColumn) || (dgTxtClm is EntryDataGridRateColumn) || (dgTxtClm is EntryDataGridAmountColumn))
                    {
                        data.IsNumericCol = true;
                    }
                    // A position inside the current row count inserts the row there and shifts
                    // later rows down. For example, with 10 rows, RNoPosition 4 lands at index 4,
                    // while RNoPosition 12 is appended.
                    if (bodyDataSource.Count > ((EntryDataGridTextColumn)dgTxtClm).RNoPosition)
                    {
                        // Only ConfigTypeId 0 and 1 produce a row; 1 is added hidden, and any
                        // other value is skipped on both the insert and append paths.
                        if (((EntryDataGridTextColumn)dgTxtClm).ConfigTypeId == 0)
                        {
                            bodyDataSource.Insert(((EntryDataGridTextColumn)dgTxtClm).RNoPosition, data);
                        }
                        else if (((EntryDataGridTextColumn)dgTxtClm).ConfigTypeId == 1)
                        {
                            data.IsHidden = true;
                            bodyDataSource.Insert(((EntryDataGridTextColumn)dgTxtClm).RNoPosition, data);
                        }

                    }
                    else
                    {
                        if (((EntryDataGridTextColumn)dgTxtClm).ConfigTypeId == 0)
                        {
                            bodyDataSource.Add(data);
                        }
                        else if (((EntryDataGridTextColumn)dgTxtClm).ConfigTypeId == 1)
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
        /// Maps one stored row element to a row object. ConfigTypeId and BindingMember are
        /// optional. RNoPosition, ColumnName, Caption, DesignWidth, Width and IsHidden must be
        /// present, since reading the value of a missing attribute throws.
        /// </summary>
        private DevExpReportConfigurationData GetReportConfigurationData(XElement xele)
        {
            DevExpReportConfigurationData data = new DevExpReportConfigurationData();
            if (xele.Attribute("ConfigTypeId")!=null)
            {
                data.ConfigTypeId = Convert.ToInt32(xele.Attribute("ConfigTypeId").Value);
            }
            
            data.RNoPosition= Convert.ToInt32(xele.Attribute("RNoPosition").Value);
            data.ColumnName = xele.Attribute("ColumnName").Value; 
            if(xele.Attribute("BindingMember")!=null)
            {
                data.BindingMember = xele.Attribute("BindingMember").Value;
            }
            
            data.Caption = xele.Attribute("Caption").Value.Trim();
            data.DesignWidth = Convert.ToInt32(xele.Attribute("DesignWidth").Value);     
            data.Width = Convert.ToInt32(xele.Attribute("Width").Value);          
            // IsHidden is stored as an integer: 0 gives false and any other value, such as 1,
            // gives true.
            data.IsHidden = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("IsHidden").Value));    
            return data;
        }

        /// <summary>
        /// Fills bodyDataSource with one visible or hidden row per report column and rebinds the
        /// grid. It uses the base menu item's control when BaseMenuItemId is positive.
        /// </summary>
        private void BindingReportDataGridDefaultValues()
        {
            int menuItemId = headerData.Report.MenuItemId;
            if (headerData.Report.BaseMenuItemId > 0)
            {
                menuItemId = headerData.Report.BaseMenuItemId;
            }
            // The default list combines the static header grid and the dynamic grid, unlike the
            // merge path, which reads only the header grid.
            List<DataGridColumn> headerListHeaders = GetBodyDataGridHeaderList(menuItemId);


            foreach (DataGridColumn dgHeaderCol in headerListHeaders)
            {
                DevExpReportConfigurationData data = new DevExpReportConfigurationData();
                data.ConfigTypeId = (dgHeaderCol as EntryDataGridTextColumn).ConfigTypeId;
                data.ColumnName = dgHeaderCol.Header.ToString();
                data.BindingMember = (dgHeaderCol as EntryDataGridTextColumn).BindingMember;
                data.DesignWidth= Convert.ToInt32(dgHeaderCol.Width.Value);
                data.Width = Convert.ToInt32(dgHeaderCol.Width.Value);
                if ((dgHeaderCol is EntryDataGridQtyColumn) || (dgHeaderCol is EntryDataGridRateColumn) || (dgHeaderCol is EntryDataGridAmountColumn))
                {
                    data.IsNumericCol = true;
                }
                bodyDataSource.Add(data);
                // Rows with ConfigTypeId 1 start hidden; unlike the merge path, other type ids
                // still get a visible row.
                if (data.ConfigTypeId == 1)
                    data.IsHidden = true;
                
            }
            // Resetting to null before reassigning makes the grid rebind even when bodyDataSource
            // is the instance it already shows.
            dgConfiguration.ItemsSource = null;
            dgConfiguration.ItemsSource = bodyDataSource;
        }

        /// <summary>
        /// Returns the text columns with non-zero width from the control's headerReport grid;
        /// columns with a null header are kept here.
        /// </summary>
        private List<DataGridColumn> GetReportDataGridColumnsList()
        {
            int reportId = headerData.Report.MenuItemId;
            if(headerData.Report.BaseMenuItemId > 0)
            {
                reportId = headerData.Report.BaseMenuItemId;
            }            
            // A menu id with no case in the switch yields a plain UserControl, where the grid
            // lookup finds nothing and the list comes back empty.
            UserControl reportDG = GetSelectedReportIdUserControlName(reportId);
            List<DataGridColumn> headerList = new List<DataGridColumn>();
            StaticReportDataGrid staticReportDG = reportDG.FindName("headerReport") as StaticReportDataGrid;
            if (staticReportDG != null)
            {
                foreach (DataGridColumn dgCL in staticReportDG.Columns)
                {
                    // Zero-width columns are left out, so they get no configuration row.
                    if (dgCL is EntryDataGridTextColumn && (dgCL as EntryDataGridTextColumn).Width != 0.0)
                    {                        
                        headerList.Add(dgCL);
                    }
                }
            }
            return headerList;
        }

        /// <summary>
        /// Collects text columns with non-zero width and a header, first from the headerReport grid
        /// and then from the dynamicTTReport grid. A dynamic column headed WeekDays is left out.
        /// </summary>
        private List<DataGridColumn> GetBodyDataGridHeaderList(int selectedReportId)
        {
            UserControl reportDG = GetSelectedReportIdUserControlName(selectedReportId);

            List<DataGridColumn> headerList = new List<DataGridColumn>();
            StaticReportDataGrid staticReportDG = reportDG.FindName("headerReport") as StaticReportDataGrid;
            if (staticReportDG != null)
            {
                foreach (DataGridColumn dgCL in staticReportDG.Columns)
                {
                    if (dgCL is EntryDataGridTextColumn && (dgCL as EntryDataGridTextColumn).Width != 0.0)
                    {
                        if ((dgCL as EntryDataGridTextColumn).Header != null)
                        {
                            headerList.Add(dgCL);
                        }

                    }
                }
            }
            EntryDataGrid dynamicTT = reportDG.FindName("dynamicTTReport") as EntryDataGrid;
            if (dynamicTT != null)
            {
                foreach (DataGridColumn dgCL in dynamicTT.Columns)
                {
                    if (dgCL is EntryDataGridTextColumn && (dgCL as EntryDataGridTextColumn).Width != 0.0)
                    {
                        if ((dgCL as EntryDataGridTextColumn).Header != null && !(dgCL as EntryDataGridTextColumn).Header.Equals("WeekDays"))
                        {
                            headerList.Add(dgCL);
                        }

                    }
                }
            }

            return headerList;
        }

        /// <summary>
        /// Builds a new instance of the report control registered for a menu item id, so its grids
        /// can be read. Each call constructs a fresh control. Some controls take a true constructor
        /// argument, passed as shown in each case.
        /// </summary>
        private UserControl GetSelectedReportIdUserControlName(int selectedReportId)
        {
            // The plain UserControl stays the result for any id not listed below.
            UserControl UC = new UserControl();
            switch (selectedReportId)
            {                
                case 3211:
                    UC = new StockLedgerWithBarcodesReportUC();
                    break;               
                case 3212:
                    UC = new Reports.StockLedgerReportNew();
                    break;
                case 3214:
                    UC = new StockLedgerWithNarrationReportUC();
                    break;
                case 3216:
                    UC = new Reports.StockBalancesReport();
                    break;                
                case 3217:
                    UC = new Reports.StockBalancesSummaryReportUC();
                    break;
                case 3223:
                    UC = new DayWiseStockMovementReportNewUC();
                    break;
                case 3231:
                    UC = new StockInOutDetailedReportUC();
                    break;
                case 3232:
                    UC = new StockInOutLatestRatesReportUC();
                    break;
                case 3348:
                    UC = new CustomerPaymentAgeingReportUC();
                    break;
                case 3349:
                    UC = new CustomerGroupWisePaymentFlowReportUC();
                    break;
                case 3363:
                    UC = new LandevelDynamicReports.ItemWiseProfitabilityReportDetailedUC(true);
                    break;
                case 3364:
                    UC = new LandevelDynamicReports.ItemWiseProfitabilityReportSummaryUC(true);
                    break;
                case 3365:
                    UC = new LandevelDynamicReports.ItemWiseProfitabilityReportFIFODetailedUC(true);
                    break;
                case 3366:
                    UC = new LandevelDynamicReports.ItemWiseProfitabilityReportFIFOSummaryUC(true);
                    break;
                case 4506:
                    UC = new RetailSalesCollectionReport(true);
                    break;
                case 4598:
                    UC = new LandevelDynamicReports.SalesExecutiveCommissionReportUC(true);
                    break;
                case 4516:
                    UC = new LandevelDynamicReports.AttributeWiseStockBalancesReportUC();
                    break;
                case 4517:
                    UC = new LandevelDynamicReports.SizeWiseStockBalancesSummary(true);
                    break;
                case 4534:
                    UC = new LandevelDynamicReports.RetailPurchaseReturnsReportUC();
                    break;
                case 4546:
                    UC = new LandevelDynamicReports.StockAgingReportNewUC();
                    break;
                case 4601:
                    UC = new LandevelDynamicReports.ClassTimeTableReportUC(true);
                    break;
                case 4603:
                    UC = new LandevelDynamicReports.TeacherTimeTableReportUC(true);
                    break;
                case 4604:
                    UC = new LandevelDynamicReports.AssignClassesforAbsentTeachersReportUC();
                    break;
                case 4781:
                    UC = new StockAdjustmentsReport();
                    break;
                case 4901:
                    UC = new VehicleOpeningStockReportUC();
                    break;
                case 4903:
                    UC = new ChassisNoHistoryReportUC();
                    break;
                case 4904:
                    UC = new VehiclePurchaseOrdersReportUC();
                    break;
                case 4905:
                    UC = new LandevelDynamicReports.VehiclePendingPurchaseOrdersReportUC();
                    break;
                case 4906:
                    UC = new LandevelDynamicReports.VehicleReceiptsReportUC();
                    break;
                case 4907:
                    UC = new LandevelDynamicReports.VehiclePendingMaterialReceiptsReportUC();
                    break;
                case 4908:
                    UC = new VehiclePurchaseVouchersReportUC();
                    break;
                case 4909:
                     UC = new LandevelDynamicReports.VehiclePurchaseBookReportUC();
                    break;
                case 4910:
                    UC = new VehiclePurchaseOrdersCancellationReportUC();
                    break;
                case 4912:
                    UC = new VehicleReturnsReportUC();
                    break;
                case 4914:
                    UC = new VehiclePurchaseReturnsReportUC();
                    break;
                case 4916:
                    UC = new PurchaseBookWithTaxesDetailedAllReportUC();
                    break;
                case 4937:
                    UC = new VehiclePendingDeliveriesReportUc();
                    break;
                case 4939:
                    UC = new LandevelDynamicReports.VehicleSalesBookReportUC();
                    break;
                case 4951:
                    UC = new LandevelDynamicReports.ServiceAppointmentsReportUC();
                    break;
                case 4952:
                    UC = new LandevelDynamicReports.PendingServiceAppointMentReportUC();
                    break;
                case 4954:
                    UC = new JobcardBookingCancellationReportUC(); 
                    break;
                case 4955:
                    UC = new LandevelDynamicReports.JobcardBookingsReportUC();
                    break;
                case 4957:
                    UC = new LandevelDynamicReports.SparesIssuesReportUC();
                    break;
                case 4958:
                    UC = new LandevelDynamicReports.PendingSparesIssuesReportUC();
                    break;
                case 4959:
                    UC = new LandevelDynamicReports.SparesReturnsReportUC();
                    break;
                case 4960:
                    UC = new JobCardInvoicesSummaryReport();
                    break;
                case 4961:
                    UC = new LandevelDynamicReports.JobcardInvoicesReportUC();
                    break;
                case 4962:
                    UC = new LandevelDynamicReports.JobCardStatusReportUC(true);
                    break;
                case 4963:
                    UC = new LandevelDynamicReports.ServiceAppointmentCancelationReportUC(); 
                    break;
                case 4965:
                    UC = new LandevelDynamicReports.PendingSparesRequestReportUC();
                    break;
                case 4967:
                    UC = new LandevelDynamicReports.WarrantyClaimsReportUC();
                    break;
                case 4968:
                    UC = new LandevelDynamicReports.PendingWarrantyClaimsReportUC();
                    break;
                case 4969:
                    UC = new LandevelDynamicReports.WarrantyClaimsReceivedReportUC();
                    break;
                case 4971:
                    UC = new LandevelDynamicReports.QualityCheckReportUC();
                    break;
                case 4973:
                    UC = new VehicleServiceReceiptsReportUC();
                    break;
                case 4974:
                    UC = new LandevelDynamicReports.ReceiveDocumentsReportUC();
                    break;
                case 4975:
                    UC = new LandevelDynamicReports.PendingReceivedDoucumentsReportUC();
                    break;
                case 4976:
                    UC = new LandevelDynamicReports.InsuranceCompanyEstimationReportUC();
                    break;
                case 4977:
                    UC = new LandevelDynamicReports.InsuranceCompanyProformaInvoiceReportUC();
                    break;
                case 4982:
                    UC = new VehicleServiceTrackingReport();
                    break;
                case 5000:
                    UC = new VehicleStockLedgerReportUC();
                    break;
                
                case 5004:
                    UC = new VehicleStockBalanceReportUC();
                    break;

                case 5006:
                    UC = new VehicleStockBalanceSummaryReportUC();
                    break;

                case 5008:
                    UC = new VehicleStockBalanceColorWiseReportUC();
                    break;

                case 5010:
                    UC = new VehicleStockBalanceWithChassisNosReportUC();
                    break;
               
                case 5012:
                    UC = new VehicleStockValuationReportUC();
                    break;
                
                case 5014:
                    UC =  new VehicleStockInOutReportUC();
                    break;
                case 5016:
                    UC = new VehicleWiseProfitabilityReportUC();
                    break;
                case 5258:
                    UC = new LandevelDynamicReports.ShopPerformanceScoringReportUC();
                    break;
                case 5515:
                    UC = new HSPInvestigationsRequestReportUC();
                    break;
                case 5786:
                    UC = new ProductionFentazaPendingMaterialIssuesReport();
                    break;
                case 5755:
                    UC = new ProductionFENTAZAStockTransfersReportUC();
                    break;
                case 2065:
                    UC = new DayEndAuditUC();
                    break;
                    
            }
            return UC;
        }

        /// <summary>
        /// Rebuilds the grid from report defaults and drops the stored formulas. It does not load
        /// the saved layout again.
        /// </summary>
        private void btnRestoreDefault_Click(object sender, RoutedEventArgs e)
        {
            // The grid is emptied before validation, so a failed header check leaves it blank.
            bodyDataSource.Clear();
            dgConfiguration.ItemsSource = null;
            if (HeaderValidation())
            {
                // Clearing storedFormulaXEle keeps stored formula flags out of later merges until
                // a layout is loaded again.
                storedFormulaXEle = null;
                ClearExistingFormulaColumns();
                if (oldFormatReport)
                {
                    // For not to SubReports i.e(.Rep / XtraReport type reports) Simple(Binding Grid Is In UserControl --> Ex: DailySales Report)
                    BindingReportDataGridDefaultValues();
                }
                else
                {
                    // For To SubReports i.e (.Repx / DevExpress XtraReports) with Complex(Grid Is In SubReport --> Ex: DailySales Report)
                    int menuItemId = headerData.Report.MenuItemId;
                    // On this path the key and value columns are hidden again when there is no
                    // base menu item, which the load path never does.
                    if (headerData.Report.BaseMenuItemId > 0)
                    {
                        menuItemId = headerData.Report.BaseMenuItemId;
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
                    // The base menu id, when positive, is what the dynamic default binding
                    // receives.
                    DynamicReportDefaultValuesBinding(menuItemId);
                }
            }
        }

        /// <summary>
        /// Empties both selectors, the rows and the grid, and resets the report-format flag so the
        /// next restore takes the dynamic path unless it is set again.
        /// </summary>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            comboReport.Text = null;
            comboUserRole.Text = null;
            bodyDataSource.Clear();
            dgConfiguration.ItemsSource = null;
            oldFormatReport = false;
        }

        /// <summary>
        /// Sends the layout of the given grid for a report to the database with the Insert
        /// transaction type.
        /// </summary>
        public int SaveReportLayout(DataGrid dg, int reportId)
        {
            XElement xeleSaveLayout = GetXElementForReportLayout(dg, reportId);
            string result = dch.GetResultFromDataBase(SPName.USyncReport.ToString(), xeleSaveLayout, TransType.Insert.ToString());
            // The success message appears only when the stored procedure returns a null or empty
            // string. The method returns 1 whether or not the message is shown.
            if (string.IsNullOrEmpty(result))
            {
                msh.MessageBox(MessageType.Information, "Report Layout Saved Successfully.");
            }
            return 1;
        }

    }
}
