/*
 * Turns the rows currently visible in a DevExpress report grid into exports, emails, printouts,
 * pivot tables and charts, and fills a report's summary object with totals, last values or
 * averages as the column XML configures. Each of these paths first collects the visible non-group
 * rows in their on-screen order. SummaryData then writes the totals into the caller's summary
 * object, which is changed in place and later handed on to the export or print helpers. Email
 * sending reuses the export result: the file path is attached to each mail configuration read from
 * the database. Other methods load per-role report configuration, apply colour cell styles and
 * open the modal configuration window.
 */
using DevExpress.Xpf.Grid;
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;

namespace GarlaRex.Helpers
{
    public class ReportConfigHelper
    {
        #region User Configuration Start
        /// <summary>
        /// Wraps the given default column elements as
        /// &lt;ReportConfigurationData&gt;&lt;StandardColumns&gt;…&lt;/StandardColumns&gt;&lt;/ReportConfigurationData&gt;,
        /// the shape GetVisibleColumnsListAndFormXElement reads through
        /// Elements("StandardColumns"). Under LINQ to XML rules, elements that already have a
        /// parent are cloned into the new tree, so the caller's elements are not moved.
        /// </summary>
        public XElement GetUserRequiredColumnsWithDefaultColumns(List<XElement> userRequiredColumnsList, List<XElement> defaultColumnsList)
        {
            List<XElement> columnsList = new List<XElement>();
            columnsList = defaultColumnsList;

            XElement contentChild = new XElement("StandardColumns", columnsList);
            return new XElement("ReportConfigurationData", contentChild);
        }

        public List<XElement> GetUserRequiredColumnsList(LandevelMenuItemData fmData)
        {
            return new List<XElement>();
        }
        #endregion

        #region Export,Email Functions
        /// <summary>
        /// Evaluates each formula element against the row object and writes the result back through
        /// reflection, so the same object is returned with its values changed. Only String, Decimal
        /// and Int32 properties are set; properties of other types and names with no matching
        /// property are skipped. The catch swallows every exception, so a failure on one element
        /// (for example a missing ColumnName attribute) silently stops the remaining elements.
        /// </summary>
        public object GetFormulaXeleData(object data, XElement formulaXEle)
        {
            try
            {
                if (formulaXEle != null)
                {
                    foreach (var fele in formulaXEle.Elements())
                    {
                        string f_bindingName = fele.Attribute("ColumnName").Value;
                        string formula = new VoucherDataHelper().AssignFormulaValues(fele, data, f_bindingName);
                        // For "Int" columns the text is parsed as a decimal and truncated toward
                        // zero, for example "12.7" becomes "12" and "-3.9" becomes "-3"; text that
                        // is not a number becomes "0". This matters because int.TryParse further
                        // down would reject "12.7" outright.
                        if (fele.Attribute("ColumnType") != null && fele.Attribute("ColumnType").Value == "Int")
                        {
                            decimal dVal = new decimal();
                            if (decimal.TryParse(formula, out dVal))
                                formula = decimal.ToInt32(dVal).ToString();
                            else formula = "0";
                        }
                        PropertyInfo column = data.GetType().GetProperty(f_bindingName);

                        if (column != null)
                        {
                            string colType = column.PropertyType.Name.ToString();
                            if (colType.Equals("String"))
                            {
                                data.GetType().GetProperty(column.Name).SetValue(data, formula, null);
                            }
                            else if (colType.Equals("Decimal"))
                            {
                                // A failed parse leaves dVal at 0, so text that is not a number is
                                // stored as 0 rather than leaving the property unchanged.
                                decimal dVal = new decimal();
                                bool flag = decimal.TryParse(formula, out dVal);
                                data.GetType().GetProperty(column.Name).SetValue(data, dVal, null);
                            }
                            else if (colType.Equals("Int32"))
                            {
                                int iVal = 0;
                                bool flag = int.TryParse(formula, out iVal);
                                data.GetType().GetProperty(column.Name).SetValue(data, iVal, null);
                            }
                        }
                    }
                }
            }
            catch { }
            return data;
        }

        /// <summary>
        /// Exports the grid as it is shown, with the current filter, sort and grouping, and returns
        /// the written file path. It returns an empty string when there is no data or when
        /// ExportReportProcess returns no path, and only the no-data case shows a message.
        /// </summary>
        public string ExportReportWithHeaderandSummaryForListingReportForDevExpress(DevExpDynamicReportGridControl gc, IEnumerable<object> footerDataCollection, XElement bodyXEle, XElement formulaXEle, string reportName, object headerData, StackPanel spOptions)
        {
            List<object> filteredData = new List<object>();
            // Visible indices follow the on-screen order, and group header rows are excluded, so
            // only the data rows the user can see are exported.
            for (int i = 0; i < gc.dgReport.VisibleRowCount; i++)
            {
                int rowHandle = gc.dgReport.GetRowHandleByVisibleIndex(i);
                var rowdata = gc.dgReport.GetRow(rowHandle) as dynamic;
                if (rowdata != null && !gc.dgReport.IsGroupRowHandle(rowHandle))
                {
                    filteredData.Add(rowdata);
                }
            }
            // Only the first footer object receives the computed totals, because of the break; any
            // further footer objects are passed to the export unchanged.
            if (footerDataCollection != null && footerDataCollection.Count() > 0)
            {
                foreach (var summaryData in footerDataCollection)
                {
                    SummaryData(filteredData, summaryData, bodyXEle, formulaXEle);
                    break;
                }
            }

            if (filteredData != null && filteredData.Count > 0)
            {
                List<ExportColumnsData> columns = new List<ExportColumnsData>();
                // Columns whose Binding is not a WPF Binding are skipped, so they are left out of
                // the export.
                foreach (DevExpGridTextColumn dgcol in gc.dgReport.Columns)
                {
                    if (dgcol is DevExpGridTextColumn)
                    {
                        var dgCol = dgcol as DevExpGridTextColumn;
                        if (dgCol!=null)
                        {
                            var b = (dgCol.Binding as Binding);
                            if (b != null)
                            {
                                ExportColumnsData exCol = new ExportColumnsData();
                                exCol.DesignName = dgCol.Header.ToString();
                                string bindingPath = b.Path.Path;
                                // Grid bindings point through the DevExpress row wrapper
                                // ("RowData.Row.Amount"). Stripping the prefix leaves "Amount",
                                // which the exporter can read directly from the row object.
                                bindingPath = bindingPath.Replace("RowData.Row.", string.Empty);
                                exCol.BindingPath = bindingPath;
                                exCol.DataType = dgCol.DataType;
                                columns.Add(exCol);
                            }
                        }

                    }
                }

                string filePath = new ReportHelper().ExportReportProcess(columns, reportName, filteredData, footerDataCollection, headerData, spOptions);
                if (!string.IsNullOrEmpty(filePath))
                {
                    MSGHelper msgHelper = new MSGHelper();
                    msgHelper.MessageBox(LandevelEnums.MessageType.Information, "Report Exported Successfully.");
                    return filePath;
                }

            }
            else
            {
                MSGHelper msgHelper = new MSGHelper();
                msgHelper.MessageBox(LandevelEnums.MessageType.Information, "No Data Found to Export.");
            }
            return string.Empty;
        }

        /// <summary>
        /// Fills the properties of summaryData from the rows in list, guided by two XML sources:
        /// the grandchild column elements of bodyXEle (Binding, Total, PivotType) and the child
        /// elements of formulaXEle. Any exception is caught and shown as an error message with its
        /// full text, so a column that fails stops the remaining ones.
        /// </summary>
        public void SummaryData(List<object> list, object summaryData, XElement bodyXEle, XElement formulaXEle)
        {
            try
            {
                //Grid Columns
                if (bodyXEle != null)
                {
                    // Elements().Elements() reads grandchildren only, so column definitions are
                    // expected one level below a grouping element, and direct children of bodyXEle
                    // are ignored.
                    foreach (var ele in bodyXEle.Elements().Elements())
                    {
                        if (ele.Attribute("Total") != null)
                        {
                            int total = Convert.ToInt32(ele.Attribute("Total").Value);
                            // A column is handled when Total is 1, or when its PivotType is "8"
                            // whatever its Total is. PivotType "9" is reached only together with
                            // Total 1.
                            if (total == 1 || (ele.Attribute("PivotType") != null && ele.Attribute("PivotType").Value == "8"))
                            {
                                if (ele.Attribute("Binding") != null)
                                {
                                    string bindingName = ele.Attribute("Binding").Value;
                                    PropertyInfo column = summaryData.GetType().GetProperty(bindingName);
                                    if (column != null)
                                    {
                                        if (ele.Attribute("PivotType") != null && ele.Attribute("PivotType").Value == "9")
                                        {
                                            if (list.Count > 0)
                                            {
                                                // PivotType 9 copies the last row's value. The
                                                // (decimal) cast unboxes it, so the property must
                                                // hold a decimal. For example, rows with closing
                                                // balances 100 and 140 give 140.
                                                summaryData.GetType().GetProperty(bindingName).SetValue(summaryData, (decimal)(list[list.Count - 1]).GetType().GetProperty(bindingName).GetValue(list[list.Count - 1], null), null);
                                            }
                                        }
                                        else if (ele.Attribute("PivotType") != null && ele.Attribute("PivotType").Value == "8")
                                        {
                                            if (list.Count > 0)
                                            {
                                                // PivotType 8 also takes the last row's value, but
                                                // without a cast, so any property type works.
                                                summaryData.GetType().GetProperty(bindingName).SetValue(summaryData, (list[list.Count - 1]).GetType().GetProperty(bindingName).GetValue(list[list.Count - 1], null), null);
                                            }
                                        }
                                        else
                                        {
                                            string data_type = column.PropertyType.Name.ToString();
                                            // Decimal columns are summed. Convert.ToDecimal turns
                                            // a null cell into 0, and an empty list gives a total
                                            // of 0. String columns go through GetMemberSumOfValue.
                                            // Properties of any other type are left as they are.
                                            if (data_type.Equals("Decimal")) summaryData.GetType().GetProperty(bindingName).SetValue(summaryData, list.Sum(x => Convert.ToDecimal((x.GetType().GetProperty(bindingName).GetValue(x, null)))), null);
                                            else if (data_type.Equals("String"))
                                            {
                                                string sumValue = GetMemberSumOfValue(list, bindingName);
                                                summaryData.GetType().GetProperty(bindingName).SetValue(summaryData, sumValue, null);
                                            }
                                        }
                                    }
                                }
                            }
                            // The average (PivotType 10) is checked separately from the Total
                            // condition above: it runs for any element that carries a Total
                            // attribute, whatever its value.
                            if (ele.Attribute("PivotType") != null && ele.Attribute("PivotType").Value == "10")
                            {
                                if (ele.Attribute("Binding") != null)
                                {
                                    string bindingName = ele.Attribute("Binding").Value;
                                    PropertyInfo column = summaryData.GetType().GetProperty(bindingName);
                                    if (column != null)
                                    {
                                        if (ele.Attribute("PivotType") != null && ele.Attribute("PivotType").Value == "10")
                                        {
                                            // The guard is required because Enumerable.Average
                                            // throws on an empty sequence. For example, the values
                                            // 10, 20 and 45 give 25.
                                            if (list.Count > 0)
                                            {
                                                summaryData.GetType().GetProperty(bindingName).SetValue(summaryData, list.Average(x => Convert.ToDecimal((x.GetType().GetProperty(bindingName).GetValue(x, null)))), null);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (formulaXEle != null)
                {
                    foreach (var fele in formulaXEle.Elements())
                    {
                        string f_bindingName = fele.Attribute("ColumnName").Value;
                        string fcolType = fele.Attribute("ColumnType").Value;
                        int total = 0;
                        if (fele.Attribute("Total") != null)
                        {
                            total = Convert.ToInt32(fele.Attribute("Total").Value);
                        }
                        // Formula columns are totalled only for the Amount and Qty types, and the
                        // sum is stored as text. For example, 10.5 and 4.5 give "15.0", because
                        // decimal addition keeps the scale. The target property must accept a
                        // string, or SetValue throws into the catch below.
                        if (total == 1 && list.Count > 0 && (fcolType == "Amount" || fcolType == "Qty"))
                        {
                            PropertyInfo column = summaryData.GetType().GetProperty(f_bindingName);
                            if (column != null)
                            {
                                summaryData.GetType().GetProperty(f_bindingName).SetValue(
                                    summaryData, list.Sum(x => Convert.ToDecimal((x.GetType().GetProperty(f_bindingName).GetValue(x, null)))).ToString(), null);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MSGHelper msgHelper = new MSGHelper();
                msgHelper.MessageBox(LandevelEnums.MessageType.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Adds string cell values as decimals; empty strings and null cells are skipped.
        /// </summary>
        private string GetMemberSumOfValue(List<object> list, string str)
        {
            decimal sum = 0;
            foreach (var x in list)
            {
                // Convert.ToDecimal(string) parses with the current culture. Text that is not a
                // number throws FormatException, and SummaryData's catch reports it. For example,
                // "2", "" and "3.5" give "5.5".
                string val = Convert.ToString(x.GetType().GetProperty(str).GetValue(x, null));
                if (!string.IsNullOrEmpty(val))
                    sum = Convert.ToDecimal(val) + sum;
            }
            return sum.ToString();
        }

        /// <summary>
        /// Exports first, which shows the export message, and sends mail only when a path came back
        /// and the file actually exists on disk.
        /// </summary>
        public bool ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(int _menuItemId, DevExpDynamicReportGridControl gc, IEnumerable<object> footerDataCollection, XElement bodyXEle, XElement formukaXEle, string reportName, object headerData, StackPanel spOptions)
        {
            string filePath = ExportReportWithHeaderandSummaryForListingReportForDevExpress(gc, footerDataCollection, bodyXEle, formukaXEle, reportName, headerData, spOptions);
            if (!string.IsNullOrEmpty(filePath))
            {
                if (File.Exists(filePath))
                {
                    return SendingtheExportedFile(filePath, _menuItemId);
                }
                else return false;
            }
            else return false;
        }

        /// <summary>
        /// Looks up the mail settings for this menu item and user. When nothing is returned, it
        /// retries with MenuItemId 0, which works as a general fallback configuration. If both
        /// lookups are empty, the user is told to check the email configuration. The outcome of the
        /// send is reported through message boxes.
        /// </summary>
        public bool SendingtheExportedFile(string filePath, int _menuItemId)
        {
            string result = string.Empty;
            XElement node = new XElement("MailData",
                               new XElement("Mail",
                                   new XAttribute("MenuItemId", _menuItemId),
                                   new XAttribute("UserId", LoginUserSession._userId)));
            result = new DataConnHelper().GetResultFromDataBase(LandevelEnums.SPName.WFMenusData.ToString(), node, LandevelEnums.TransType.Identity.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                SendingExportingData(filePath, result);
            }
            else
            {
                XElement node1 = new XElement("MailData",
                                 new XElement("Mail",
                                     new XAttribute("MenuItemId", 0),
                                     new XAttribute("UserId", LoginUserSession._userId)));
                string result1 = new DataConnHelper().GetResultFromDataBase(LandevelEnums.SPName.WFMenusData.ToString(), node1, LandevelEnums.TransType.Identity.ToString());
                if (!string.IsNullOrEmpty(result1))
                {
                    SendingExportingData(filePath, result1);
                }
                else
                {
                    MSGHelper msgHelper = new MSGHelper();
                    msgHelper.MessageBox(LandevelEnums.MessageType.Information, "Please Check the EMAIL Configuration.");
                }
            }
            return false;
        }

        /// <summary>
        /// Each child element of the returned XML is a candidate mail configuration. The file path
        /// is added to it as a Path attribute, and the candidates are tried in order until
        /// SendingMail succeeds. The success message is therefore shown at most once.
        /// XElement.Parse throws if the stored result is not well-formed XML.
        /// </summary>
        public bool SendingExportingData(string filePath, string result)
        {
            XElement xEle = XElement.Parse(result);
            foreach (var ele in xEle.Elements())
            {
                ele.Add(new XAttribute("Path", filePath));
                if (EmailReportData(ele))
                {
                    MSGHelper msgHelper = new MSGHelper();
                    msgHelper.MessageBox(LandevelEnums.MessageType.Information, "Mail Sent successfully.");
                    return true;
                }
            }
            return false;
        }

        private bool EmailReportData(XElement xele)
        {
            return SendingMail(xele);
        }

        private bool EmailReport(XElement xele)
        {
            return SendingMail(xele);
        }

        /// <summary>
        /// Every listed attribute must be present, because reading .Value on a missing one throws
        /// NullReferenceException. PortNo must parse as an integer. Both failures end in the catch,
        /// which shows ex.Message and returns false. True means only that EmailHelper.SendingMail
        /// returned without throwing.
        /// </summary>
        public bool SendingMail(XElement xEle)
        {
            try
            {
                string smtp = xEle.Attribute("SMTP").Value;
                int portNo = Convert.ToInt32(xEle.Attribute("PortNo").Value);
                string from = xEle.Attribute("FromMail").Value;
                string password = xEle.Attribute("Password").Value;
                string to = xEle.Attribute("ToMail").Value;
                string cc = xEle.Attribute("Cc").Value;
                string bcc = xEle.Attribute("Bcc").Value;
                string subject = xEle.Attribute("Subject").Value;
                string body = xEle.Attribute("Body").Value;
                string path = xEle.Attribute("Path").Value;
                List<string> attaches = new List<string>();
                attaches.Add(path);
                // An empty ToMail stops the send with an error message; empty Cc or Bcc values are
                // still passed through.
                if (!string.IsNullOrEmpty(to))
                {
                    new EmailHelper().SendingMail(smtp, portNo, from, password, to, cc, bcc, subject, body, attaches);
                    return true;
                }
                else
                {
                    MSGHelper msgHelper = new MSGHelper();
                    msgHelper.MessageBox(LandevelEnums.MessageType.Error, "Please Enter ToMailId");
                }
            }
            catch (Exception ex)
            {
                MSGHelper msgHelper = new MSGHelper();
                msgHelper.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
            return false;
        }
        #endregion

        #region Print Region
        #region print Methods
        /// <summary>
        /// Only the visible row count is checked here. Unlike PrintMechanismForDevExpressReports,
        /// it does not collect rows or compute totals first; it passes the grid and the
        /// configuration to NewPrintHelper.
        /// </summary>
        public bool AdvancedPrintMechanismForDevExpressReports(int menuItemId, DevExpDynamicReportGridControl dynamicReport, XElement bodyXEle, XElement configColumnsListXEle, Object summaryData, StackPanel reportOptions)
        {
            if (dynamicReport.dgReport.VisibleRowCount > 0)
            {
                NewPrintHelper printHelper = new NewPrintHelper(menuItemId);
                return printHelper.AdvancedPrintProcessForReports(dynamicReport, summaryData, bodyXEle, configColumnsListXEle, reportOptions);
            }
            else
            {
                MSGHelper msgHelper = new MSGHelper();
                msgHelper.MessageBox(MessageType.Information, "There is no data in the body.");
                return false;
            }
        }

        /// <summary>
        /// Uses the same row collection as the export (visible, non-group, in on-screen order) and
        /// then fills summaryData through SummaryData. This means every print, pivot and chart path
        /// changes the caller's summary object as a side effect.
        /// </summary>
        public List<object> FilteredListForPrinting(DevExpGridControl dxgrid, Object summaryData, XElement bodyXEle, XElement formulaXEle)
        {
            List<object> filteredList = new List<object>();
            for (int i = 0; i < dxgrid.VisibleRowCount; i++)
            {
                int rowHandle = dxgrid.GetRowHandleByVisibleIndex(i);
                var rowdata = dxgrid.GetRow(rowHandle) as dynamic;
                if (rowdata != null && !dxgrid.IsGroupRowHandle(rowHandle))
                {
                    filteredList.Add(rowdata);
                }
            }
            SummaryData(filteredList, summaryData, bodyXEle, formulaXEle);
            return filteredList;
        }

        /// <summary>
        /// Decides the ApplyAll flag for the pivot control. With no configuration record it stays
        /// 0. With a record, role 1 takes the stored ApplyAll value and every other role gets 1.
        /// The pivot window opens only when at least one row is visible.
        /// </summary>
        public void PivotProcess(LandevelMenuItemData fmData, XElement xdata, DevExpDynamicReportGridControl dxgrid, object summaryData, XElement bodyXEle, XElement formulaXEle)
        {
            List<object> filteredData = new List<object>();
            filteredData = FilteredListForPrinting(dxgrid.dgReport, summaryData, bodyXEle, formulaXEle);
            int applyAll = 0;
            string result = string.Empty;
            XElement node = new XElement("ReportConfiguration",
                              new XElement("ReportConfigurationData",
                              new XAttribute("MenuItemId", fmData.MenuItemId),
                              new XAttribute("UserRoleId", LoginUserSession._userRoleId)));
            result = new DataConnHelper().GetResultFromDataBase(LandevelEnums.SPName.FRptConfigData.ToString(), node, LandevelEnums.TransType.Select.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement configData = XElement.Parse(result);//result - ReturnValue
                // The ApplyAll attribute is what marks that a configuration record exists; a
                // result without it leaves applyAll at 0.
                if (configData.Attribute("ApplyAll") != null)//Means record is there in DB
                {
                    if (LoginUserSession._userRoleId == 1)
                    {
                        applyAll = Convert.ToInt32(configData.Attribute("ApplyAll").Value);
                    }
                    else applyAll = 1;
                }
            }
            if (filteredData != null && filteredData.Count > 0)
            {
                DevExpressPivotGridControlNew ucPivot = new DevExpressPivotGridControlNew(fmData, xdata, filteredData, applyAll, summaryData);
                CustomWindow window = new CustomWindow(ucPivot, "", "Close", "Pivot Table");
                window.btnMax.Visibility = Visibility.Visible;
                window.Height = 1000;
                window.Width = 1250;
                window.ShowDialog();
            }
            else
            {
                MSGHelper msgHelper = new MSGHelper();
                msgHelper.MessageBox(MessageType.Information, "There is no data in the body.");
            }
        }

        /// <summary>
        /// Builds the same filtered row list as PivotProcess, updating summaryData on the way, and
        /// shows the chart in a modal 1200 by 600 window. With no visible rows it only shows a
        /// message.
        /// </summary>
        public void ChartProcess(LandevelMenuItemData fmData, XElement xdata, DevExpDynamicReportGridControl dxgrid, object summaryData, XElement bodyXEle, XElement formulaXEle,object dataClass)
        {
            List<object> filteredData = new List<object>();
            filteredData = FilteredListForPrinting(dxgrid.dgReport, summaryData, bodyXEle, formulaXEle);
            if (filteredData != null && filteredData.Count > 0)
            {
                DevExpChartControl ucChart = new DevExpChartControl(fmData, xdata, filteredData, dataClass);
                CustomWindow window = new CustomWindow(ucChart, "", "Close", "Chart");
                window.btnMax.Visibility = Visibility.Visible;
                window.Width = 1200d;
                window.Height = 600d;
                window.ShowDialog();
            }
            else
            {
                MSGHelper msgHelper = new MSGHelper();
                msgHelper.MessageBox(MessageType.Information, "There is no data in the body.");
            }
        }

        /// <summary>
        /// The summary totals are computed before printing, and the column list handed to
        /// NewPrintHelper reflects the grid's current visible columns rather than the stored
        /// configuration alone.
        /// </summary>
        public bool PrintMechanismForDevExpressReports(int menuItemId, UserControl uc, DevExpDynamicReportGridControl dynamicReport, XElement bodyXEle, XElement formulaXEle, XElement configColumnsListXEle, Object summaryData, StackPanel reportOptions)
        {
            List<object> filteredData = new List<object>();
            filteredData = FilteredListForPrinting(dynamicReport.dgReport, summaryData, bodyXEle, formulaXEle);
            if (filteredData != null && filteredData.Count > 0)
            {
                NewPrintHelper printHelper = new NewPrintHelper(menuItemId);
                List<ReportColumnsData> columnNameCollection = GetVisibleColumnsListAndFormXElement(configColumnsListXEle, bodyXEle, dynamicReport);
                return printHelper.PrintProcessForReports(dynamicReport, summaryData, filteredData, summaryData, true, columnNameCollection, reportOptions);
            }
            else
            {
                MSGHelper msgHelper = new MSGHelper();
                msgHelper.MessageBox(MessageType.Information, "There is no data in the body.");
                return false;
            }
        }

        /// <summary>
        /// Builds one print column for each grid column currently visible, in the view's order,
        /// with its caption, actual width and data type. It looks up the Total flag in the
        /// configuration by matching Binding to FieldName. When configColumnsListXEle is null, the
        /// StandardColumns children of the default XML are used instead; any non-null element, even
        /// an empty one, is used as it is.
        /// </summary>
        public List<ReportColumnsData> GetVisibleColumnsListAndFormXElement(XElement configColumnsListXEle, XElement defaultColumnsXEle, DevExpDynamicReportGridControl dynamicReport)
        {
            IList<GridColumn> visibleColumnCollection = dynamicReport.tableView1.VisibleColumns.ToList<GridColumn>();

            List<ReportColumnsData> visibleColumnList = new List<ReportColumnsData>();
            List<XElement> configColumns = new List<XElement>();
            if (visibleColumnCollection != null)
            {
                if (configColumnsListXEle != null)
                {
                    configColumns = configColumnsListXEle.Elements().ToList();
                }
                else
                {
                    configColumns = defaultColumnsXEle.Elements("StandardColumns").Elements().ToList();
                }
                foreach (var visibleGridColumnXele in visibleColumnCollection)
                {
                    ReportColumnsData reportColumn = new ReportColumnsData();
                    reportColumn.BindingMember = visibleGridColumnXele.FieldName;
                    DevExpGridTextColumn devExpColumn = visibleGridColumnXele as DevExpGridTextColumn;
                    if (devExpColumn != null)
                    {
                        // The data type is set only for DevExpGridTextColumn; other column kinds
                        // keep the ReportColumnsData default.
                        reportColumn.ColumnDataType = devExpColumn.DataType;
                    }
                    reportColumn.ColumnCaption = visibleGridColumnXele.HeaderCaption.ToString();
                    reportColumn.ColumnWidth = visibleGridColumnXele.ActualDataWidth;
                    var config = configColumns.Where(x => x.Attribute("Binding").Value.Equals(visibleGridColumnXele.FieldName)).ToList();
                    if (config != null && config.Count() > 0)
                    {
                        // The first matching config entry sets the total flag; a match without a
                        // Total attribute leaves it unset.
                        if (config[0].Attribute("Total") != null)
                            reportColumn.RequiredTotal = Convert.ToInt32(config[0].Attribute("Total").Value);
                    }
                    visibleColumnList.Add(reportColumn);
                }
            }
            return visibleColumnList;
        }
        #endregion
        #endregion

        #region Configuration Methods
        /// <summary>
        /// Returns the parsed configuration for the current menu item and the logged-in user's
        /// role, or an empty &lt;Data/&gt; element when the lookup returns nothing. Because the
        /// result is never null, a caller passing it to GetVisibleColumnsListAndFormXElement would
        /// not fall back to the default StandardColumns.
        /// </summary>
        public XElement GetConfigurationData(LandevelMenuItemData fmData, int menuItemId)
        {
            XElement configColumnsListXEle = new XElement("Data");
            string result = string.Empty;
            XElement node = new XElement("ReportConfiguration",
                               new XElement("ReportConfigurationData",
                               new XAttribute("MenuItemId", fmData.MenuItemId),
                               new XAttribute("UserRoleId", LoginUserSession._userRoleId)));
            result = new DataConnHelper().GetResultFromDataBase(LandevelEnums.SPName.FRptConfigData.ToString(), node, LandevelEnums.TransType.Select.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                configColumnsListXEle = XElement.Parse(result);
            }
            return configColumnsListXEle;
        }
        #endregion

        #region Cell Style
        /// <summary>
        /// Applies the colour-converter cell style to every grid column whose FieldName appears as
        /// a Binding attribute in colorsColumnXEle. Other columns keep their current style. A new
        /// ResourceDictionary is loaded from the pack URI for each matching column.
        /// </summary>
        public void AssignCellStyle(DevExpDynamicReportGridControl gc, XElement colorsColumnXEle)
        {
            DevExpGridControl dgGrid = gc.dgReport;
            List<string> Bindings = colorsColumnXEle.Elements().Where(x => x.Attribute("Binding") != null).Select(x => x.Attribute("Binding").Value).ToList();
            if (Bindings != null)
            {
                foreach (DevExpGridTextColumn column in dgGrid.Columns)
                {
                    if (Bindings.Contains(column.FieldName))
                    {
                        ResourceDictionary resDict = new ResourceDictionary();
                        resDict.Source = new Uri("pack://application:,,,/GarlaRex;component/Resources/DevExpDataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
                        column.CellStyle = (Style)resDict["DevExpressDataGridCellStyleUsingColorConverter"];
                    }
                }
            }
        }
        #endregion

        #region Dynamic Configuration in Reports Window
        public bool DynamicConfigurationInReportsLayOut(LandevelMenuItemData fmData, UserControl uc, DevExpDynamicReportGridControl gc, XElement xele) => DynamicConfigurationInReportsLayOut(fmData, uc, gc.dgReport, xele);

        /// <summary>
        /// Opens the modal configuration window fixed to the current report and the logged-in
        /// user's role. The report combo and the role panel are disabled so those two cannot be
        /// changed. The menu item must be present in headerReportsList, because indexing the empty
        /// filtered list throws otherwise. It returns true only when the user saved before closing.
        /// </summary>
        public bool DynamicConfigurationInReportsLayOut(LandevelMenuItemData fmData, UserControl uc, DevExpGridControl dgReport, XElement xele)
        {
            DevExpressReportConfiguration ruc = new DevExpressReportConfiguration(uc, xele);
            ruc.headerData.Report = ruc.headerReportsList.Where(x => x.MenuItemId.Equals(Convert.ToInt32(fmData.MenuItemId))).ToList()[0];
            ruc.headerData.Module = ruc.headerData.Report.Module;
            ruc.headerData.UserRole = new ListHelper().GetUserRoleData(ruc.headerUserslist);
            ruc.comboReport.IsEnabled = false;
            ruc.spUserRole.IsEnabled = false;
            ruc.GettingConfigurationValuesOfSelectedDynamicReport(ruc.headerData.Report.MenuItemId, ruc.headerData.UserRole.Id, dgReport);
            ruc.btnClear.Visibility = Visibility.Collapsed;
            // The condition button is shown only for menu items derived from a base menu
            // (BaseMenuItemId > 0).
            if (fmData.BaseMenuItemId > 0)
            {
                ruc.btnCondition.Visibility = Visibility.Visible;
            }
            CustomWindow window = new CustomWindow(ruc, string.Empty, "Close", "Report Configuration");
            window.Title = "Report Configuration";
            window.Height = 1000;
            window.Width = 1250;
            window.ShowDialog();
            if (ruc.saveClicked)
            {
                return true;
            }
            else return false;
        }

        public void DynamicConfigurationInReportsLayOut(LandevelMenuItemData fmData, UserControl uc, DataGrid dg, XElement xEle)
        {
        }
        #endregion
    }
}
