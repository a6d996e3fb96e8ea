/*
 * Gathers the rows a DevExpress grid currently shows, fills a summary object from XML column
 * settings, and passes both to export, print, SMS, pivot and chart helpers. Most entry points
 * follow the same path: read the visible rows in display order, let SummaryData write totals,
 * averages or last-row values into the summary object by reflection, then call the matching helper
 * or show an information message when there are no rows. Other methods register custom grid total
 * summaries from XML, show or collapse alias columns from a login option, and check a reference
 * bill number against the database. The three custom-summary methods share the instance field
 * column, so each leaves its last binding there for the next call.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.PivotGrid;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;

namespace GarlaRex.Helpers
{
    public partial class ConfigurationHelper
    {
        /// <summary>
        /// Writes asAtDate as an AsAtDateValue attribute on every direct child of formulaXEle,
        /// adding the attribute or overwriting it. Deeper descendants are not touched. The date
        /// text comes from ToShortDateString, so its format follows the current culture.
        /// </summary>
        public void SetAsAtDate(XElement formulaXEle, DateTime asAtDate)
        {
            if (formulaXEle.HasElements)
            {
                // The Select is lazy; ToList is what forces the lambda to run on each child. The
                // resulting list is discarded.
                formulaXEle.Elements().Select(x =>
                {
                    if (x.Attribute("AsAtDateValue") == null)
                        x.Add(new XAttribute("AsAtDateValue", asAtDate.ToShortDateString()));
                    else
                        x.Attribute("AsAtDateValue").Value = asAtDate.ToShortDateString();
                    return x;
                }).ToList();
            }
        }

        /// <summary>
        /// Exports only the visible text columns, unlike the listing variant, which exports every
        /// text column. Returns the exported file path, or an empty string when there are no rows
        /// or the export helper returns no path.
        /// </summary>
        public string ExportReportWithHeaderandSummaryForPayRollListingReportForDevExpress(DevExpGridControl dgReport, IEnumerable<object> footerDataCollection, XElement bodyXEle, XElement formulaXEle, string reportName, object headerData, StackPanel spOptions)
        {
            List<object> TempList = new List<object>();
            // Visible indexes follow the grid's current filter and sort, so the export matches
            // what is on screen. Rows whose GetRow result is null are skipped.
            for (int i = 0; i < dgReport.VisibleRowCount; i++)
            {
                object item = dgReport.GetRow(dgReport.GetRowHandleByVisibleIndex(i));
                if (item != null)
                {
                    TempList.Add(item);
                }
            }
            // Only the first footer object is filled; the break ends the loop after one call.
            // SummaryData runs before the empty check, so with no rows a Decimal total is set to 0
            // and last-row values are left alone.
            if (footerDataCollection != null && footerDataCollection.Count() > 0)
            {
                foreach (object summaryData in footerDataCollection)
                {
                    SummaryData(TempList, summaryData, bodyXEle, formulaXEle);
                    break;
                }
            }
            if (TempList != null && TempList.Count > 0)
            {
                List<ExportColumnsData> expColsList = new List<ExportColumnsData>();
                // The foreach casts each entry of Columns to DevExpGridTextColumn, so the grid
                // must hold only that column type. The as-cast below then only guards against null
                // entries.
                foreach (DevExpGridTextColumn col in dgReport.Columns)
                {
                    if (col != null)
                    {
                        var txtCol = col as DevExpGridTextColumn;
                        if (txtCol != null && txtCol.Visible)
                        {
                            // A column whose Binding is not a Binding object, or is null, is left
                            // out of the export.
                            Binding bind = txtCol.Binding as Binding;
                            if (bind != null)
                            {
                                ExportColumnsData expData = new ExportColumnsData();
                                expData.DesignName = txtCol.Header.ToString();
                                string bindPath = bind.Path.Path;
                                // Grid bindings point through the row wrapper, so a path such as
                                // "RowData.Row.Amount" becomes "Amount", the property name on the
                                // row object.
                                bindPath = bindPath.Replace("RowData.Row.", string.Empty);
                                expData.BindingPath = bindPath;
                                expData.DataType = txtCol.DataType;
                                expColsList.Add(expData);
                            }
                        }
                    }
                }
                // A success message is shown only when the helper returns a non-empty path. An
                // empty path returns an empty string with no message.
                string resultPath = new ReportHelper().ExportReportProcess(expColsList, reportName, TempList, footerDataCollection, headerData, spOptions);
                if (!string.IsNullOrEmpty(resultPath))
                {
                    msh.MessageBox(MessageType.Information, "Report Exported Successfully.");
                    return resultPath;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "No Data Found to Export.");
            }
            return string.Empty;
        }

        /// <summary>
        /// Same flow as the payroll variant, except that hidden columns are exported too. The email
        /// method below builds on this one.
        /// </summary>
        public string ExportReportWithHeaderandSummaryForListingReportForDevExpress(DevExpGridControl dgReport, IEnumerable<object> footerDataCollection, XElement bodyXEle, XElement formulaXEle, string reportName, object headerData, StackPanel spOptions)
        {
            List<object> TempList = new List<object>();
            for (int i = 0; i < dgReport.VisibleRowCount; i++)
            {
                object item = dgReport.GetRow(dgReport.GetRowHandleByVisibleIndex(i));
                if (item != null)
                {
                    TempList.Add(item);
                }
            }
            if (footerDataCollection != null && footerDataCollection.Count() > 0)
            {
                foreach (object summaryData in footerDataCollection)
                {
                    SummaryData(TempList, summaryData, bodyXEle, formulaXEle);
                    break;
                }
            }
            if (TempList != null && TempList.Count > 0)
            {
                List<ExportColumnsData> expColsList = new List<ExportColumnsData>();
                foreach (DevExpGridTextColumn col in dgReport.Columns)
                {
                    if (col != null)
                    {
                        var txtCol = col as DevExpGridTextColumn;
                        // No Visible check here, so collapsed text columns with a Binding still
                        // reach the export list.
                        if (txtCol != null)
                        {
                            Binding bind = txtCol.Binding as Binding;
                            if (bind != null)
                            {
                                ExportColumnsData expData = new ExportColumnsData();
                                expData.DesignName = txtCol.Header.ToString();
                                string bindPath = bind.Path.Path;
                                bindPath = bindPath.Replace("RowData.Row.", string.Empty);
                                expData.BindingPath = bindPath;
                                expData.DataType = txtCol.DataType;
                                expColsList.Add(expData);
                            }
                        }
                    }
                }
                string resultPath = new ReportHelper().ExportReportProcess(expColsList, reportName, TempList, footerDataCollection, headerData, spOptions);
                if (!string.IsNullOrEmpty(resultPath))
                {
                    msh.MessageBox(MessageType.Information, "Report Exported Successfully.");
                    return resultPath;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "No Data Found to Export.");
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns true only when the export produced a path, that file exists on disk, and
        /// SendingtheExportedFile returns true. Every other outcome returns false. The export's own
        /// success or no-data message is shown before sending.
        /// </summary>
        public bool ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(int _menuItemId, DevExpGridControl dgReport, IEnumerable<object> footerDataCollection, XElement bodyXEle, XElement formukaXEle, string reportName, object headerData, StackPanel spOptions)
        {
            string resultPath = ExportReportWithHeaderandSummaryForListingReportForDevExpress(dgReport, footerDataCollection, bodyXEle, formukaXEle, reportName, headerData, spOptions);
            if (!string.IsNullOrEmpty(resultPath))
            {
                if (System.IO.File.Exists(resultPath))
                {
                    return SendingtheExportedFile(resultPath, _menuItemId);
                }
            }
            return false;
        }

        /// <summary>
        /// Exports the caller's list in place of the grid rows, while the columns still come from
        /// dgReport. This lets the rows carry a serial number the grid does not bind.
        /// </summary>
        public string ExportReportWithHeaderandSummaryWithRNo(DevExpGridControl dgReport, IEnumerable<object> footerDataCollection, XElement bodyXEle, XElement formulaXEle, string reportName, object headerData, StackPanel spOptions, List<object> list)
        {
            // SummaryData writes into the first footer object from the supplied list before the
            // list is checked for null or empty.
            if (footerDataCollection != null && footerDataCollection.Count() > 0)
            {
                foreach (object summaryData in footerDataCollection)
                {
                    SummaryData(list, summaryData, bodyXEle, formulaXEle);
                    break;
                }
            }

            if (list != null && list.Count > 0)
            {
                List<ExportColumnsData> expColsList = new List<ExportColumnsData>();
                foreach (DevExpGridTextColumn col in dgReport.Columns)
                {
                    if (col != null)
                    {
                        var txtCol = col as DevExpGridTextColumn;
                        if (txtCol != null)
                        {
                            Binding bind = txtCol.Binding as Binding;
                            if (bind != null)
                            {
                                ExportColumnsData expData = new ExportColumnsData();
                                expData.DesignName = txtCol.Header.ToString();
                                string bindPath = bind.Path.Path;
                                bindPath = bindPath.Replace("RowData.Row.", string.Empty);
                                expData.BindingPath = bindPath;
                                expData.DataType = txtCol.DataType;
                                expColsList.Add(expData);
                            }
                            else if (txtCol.FieldName == "Rno")
                            {
                                ExportColumnsData expData = new ExportColumnsData();
                                expData.DesignName = "RNo";
                                string bindPath = "SNo";
                                expData.BindingPath = bindPath;
                                expData.DataType = "Int";
                                expColsList.Add(expData);
                            }
                        }
                    }
                }
                string resultPath = new ReportHelper().ExportReportProcess(expColsList, reportName, list, footerDataCollection, headerData, spOptions);
                if (!string.IsNullOrEmpty(resultPath))
                {
                    msh.MessageBox(MessageType.Information, "Report Exported Successfully.");
                    return resultPath;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "No Data Found to Export.");
            }
            return string.Empty;
        }

        /// <summary>
        /// Sends an SMS through SMSHelper built from the visible rows and the computed summary.
        /// With no rows nothing is sent and no message is shown.
        /// </summary>
        public void SendSMSForReports(LandevelMenuItemData fmData, DevExpGridControl dgReport, object summaryData, XElement bodyXEle, XElement formukaXEle)
        {
            List<object> TempList = new List<object>();
            // FilteredListForPrinting also fills summaryData, so the SMS helper receives
            // up-to-date totals.
            TempList = FilteredListForPrinting(dgReport, summaryData, bodyXEle, formukaXEle);
            if (TempList != null && TempList.Count > 0)
            {
                new SMSHelper().SMSProcess(fmData, TempList, summaryData);
                msh.MessageBox(MessageType.Information, "SMS Sent Successfully.");
            }
        }

        /// <summary>
        /// Returns the non-null visible rows in display order, after SummaryData has written their
        /// totals into summaryData. summaryData is changed in place, and an empty grid still
        /// reaches SummaryData with an empty list.
        /// </summary>
        public List<object> FilteredListForPrinting(DevExpGridControl dxgrid, object summaryData, XElement bodyXEle, XElement formulaXEle)
        {
            List<object> list = new List<object>();
            for (int i = 0; i < dxgrid.VisibleRowCount; i++)
            {
                object item = dxgrid.GetRow(dxgrid.GetRowHandleByVisibleIndex(i));
                if (item != null)
                {
                    list.Add(item);
                }
            }
            SummaryData(list, summaryData, bodyXEle, formulaXEle);
            return list;
        }

        /// <summary>
        /// Fills properties of summaryData from list, driven by two XML sources. Grandchildren of
        /// bodyXEle give per-column rules through Total, PivotType and Binding. Direct children of
        /// formulaXEle give sums for Amount and Qty columns. Every row object must expose each
        /// named property. Any exception stops the remaining work and is shown as an error message,
        /// so assignments already made are kept.
        /// </summary>
        public void SummaryData(List<object> list, object summaryData, XElement bodyXEle, XElement formulaXEle)
        {
            try
            {
                if (bodyXEle != null)
                {
                    // Body rules sit two levels down, so these are grandchildren of bodyXEle. A
                    // rule needs a Total attribute that parses as an integer before anything else
                    // is read.
                    foreach (var be in bodyXEle.Elements().Elements())
                    {
                        if (be.Attribute("Total") != null)
                        {
                            int tot = Convert.ToInt32(be.Attribute("Total").Value);
                            // The first block runs when Total is 1 or PivotType is 8. PivotType 8
                            // therefore copies the last value even when Total is 0.
                            if (tot == 1 || (be.Attribute("PivotType") != null && be.Attribute("PivotType").Value == "8"))
                            {
                                if (be.Attribute("Binding") != null)
                                {
                                    string bind = be.Attribute("Binding").Value;
                                    // A binding with no matching property on summaryData is
                                    // skipped silently.
                                    PropertyInfo pinfo = summaryData.GetType().GetProperty(bind);
                                    if (pinfo != null)
                                    {
                                        // PivotType 9 copies the last row's value and unboxes it
                                        // as decimal, so that row property must hold a boxed
                                        // decimal. An empty list leaves the summary value as it
                                        // was.
                                        if (be.Attribute("PivotType") != null && be.Attribute("PivotType").Value == "9")
                                        {
                                            if (list.Count > 0)
                                            {
                                                summaryData.GetType().GetProperty(bind).SetValue(summaryData, (decimal)list[list.Count - 1].GetType().GetProperty(bind).GetValue(list[list.Count - 1], null), null);
                                            }
                                        }
                                        else if (be.Attribute("PivotType") != null && be.Attribute("PivotType").Value == "8")
                                        {
                                            // PivotType 8 copies the last row's value unchanged,
                                            // whatever its type, so it suits running-balance style
                                            // columns.
                                            if (list.Count > 0)
                                            {
                                                summaryData.GetType().GetProperty(bind).SetValue(summaryData, list[list.Count - 1].GetType().GetProperty(bind).GetValue(list[list.Count - 1], null), null);
                                            }
                                        }
                                        else
                                        {
                                            // Other rule types are chosen by the summary
                                            // property's type. A Decimal property gets the decimal
                                            // sum of the rows, for example 10 and 20.5 give 30.5.
                                            // A String property gets the numeric sum as text from
                                            // GetMemberSumOfValue. Properties of any other type
                                            // are left unchanged.
                                            string pName = pinfo.PropertyType.Name.ToString();
                                            if (pName.Equals("Decimal"))
                                                summaryData.GetType().GetProperty(bind).SetValue(summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(bind).GetValue(x, null))), null);
                                            else if (pName.Equals("String"))
                                            {
                                                string values = GetMemberSumOfValue(list, bind);
                                                summaryData.GetType().GetProperty(bind).SetValue(summaryData, values, null);
                                            }
                                        }
                                    }

                                }
                            }
                            // PivotType 10 averages the rows and needs only a parseable Total,
                            // whatever its value. With Total 1 the block above first writes the
                            // sum, which this block then replaces. For example, values 10 and 20
                            // end as 15, not 30. The summary property must accept a decimal.
                            if (be.Attribute("PivotType") != null && be.Attribute("PivotType").Value == "10")
                            {
                                if (be.Attribute("Binding") != null)
                                {
                                    string bind = be.Attribute("Binding").Value;
                                    PropertyInfo pinfo = summaryData.GetType().GetProperty(bind);
                                    if (pinfo != null)
                                    {
                                        if (be.Attribute("PivotType") != null && be.Attribute("PivotType").Value == "10")
                                        {
                                            if (list.Count > 0)
                                            {
                                                summaryData.GetType().GetProperty(bind).SetValue(summaryData, list.Average(x => Convert.ToDecimal(x.GetType().GetProperty(bind).GetValue(x, null))), null);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
                // Formula rules must carry ColumnName and ColumnType; a missing one throws, which
                // the catch reports. Total defaults to 0 when absent.
                if (formulaXEle != null)
                {
                    foreach (var fe in formulaXEle.Elements())
                    {
                        string columnName = fe.Attribute("ColumnName").Value;
                        string columnType = fe.Attribute("ColumnType").Value;
                        int tot = 0;
                        if (fe.Attribute("Total") != null)
                        {
                            tot = Convert.ToInt32(fe.Attribute("Total").Value);
                        }
                        // Only Amount or Qty columns with Total 1 and at least one row are summed.
                        // The sum is written as a string, for example 5 and 7.25 give "12.25", so
                        // the summary property must be a string.
                        if (tot == 1 && list.Count > 0 && (columnType == "Amount" || columnType == "Qty"))
                        {
                            PropertyInfo pinfo = summaryData.GetType().GetProperty(columnName);
                            if (pinfo != null)
                            {
                                summaryData.GetType().GetProperty(columnName).SetValue(summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(columnName).GetValue(x, null))).ToString(), null);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Returns the decimal total of the property named str across list, formatted by the
        /// current culture's decimal ToString. An empty list gives "0".
        /// </summary>
        private string GetMemberSumOfValue(List<object> list, string str)
        {
            decimal sum = 0;
            foreach (var item in list)
            {
                // Empty strings and null values are skipped. For example, "12.5", "" and "3"
                // give "15.5". Text that does not parse as a number throws FormatException.
                string s = Convert.ToString(item.GetType().GetProperty(str).GetValue(item, null));
                if (!string.IsNullOrEmpty(s))
                    sum = Convert.ToDecimal(s) + sum;
            }
            return sum.ToString();
        }

        /// <summary>
        /// Prints the visible rows with their computed summary through NewPrintHelper, using the
        /// column list built from the configured columns and the body XML. Returns the print
        /// helper's result, or false after a message when there are no rows.
        /// </summary>
        public bool PrintMechanismForDevExpressReports(int menuItemId, UserControl uc, DevExpDynamicReportGridControl dynamicReport, XElement bodyXEle, XElement formulaXEle, XElement configColumnsListXEle, object summaryData, StackPanel reportOptions)
        {
            List<object> list = new List<object>();
            // The summary is computed here before printing, so the printed totals match the
            // filtered rows.
            list = FilteredListForPrinting(dynamicReport.dgReport, summaryData, bodyXEle, formulaXEle);
            if (list != null && list.Count > 0)
            {
                NewPrintHelper ph = new NewPrintHelper(menuItemId);
                List<ReportColumnsData> printColsList = GetVisibleColumnsListAndFormXElement(configColumnsListXEle, bodyXEle, dynamicReport);
                return ph.PrintProcessForReports(dynamicReport, summaryData, list, summaryData, true, printColsList, reportOptions);
            }
            else
            {
                msh.MessageBox(MessageType.Information, "There is no data in the body.");
                return false;
            }
        }

        /// <summary>
        /// Checks only that the grid shows at least one row, then lets NewPrintHelper's advanced
        /// print take the dynamic report and the body and column XML directly. SummaryData is not
        /// run here.
        /// </summary>
        public bool AdvancedPrintMechanismForDevExpressReports(int menuItemId, DevExpDynamicReportGridControl dynamicReport, XElement bodyXEle, XElement configColumnsListXEle, object summaryData, StackPanel reportOptions)
        {
            if (dynamicReport.dgReport.VisibleRowCount > 0)
            {
                NewPrintHelper ph = new NewPrintHelper(menuItemId);
                return ph.AdvancedPrintProcessForReports(dynamicReport, summaryData, bodyXEle, configColumnsListXEle, reportOptions);
            }
            else
            {
                msh.MessageBox(MessageType.Information, "There is no data in the body.");
                return false;
            }
        }

        /// <summary>
        /// Returns false without showing anything when EnableAdvancePrintingInReports is off.
        /// Otherwise it returns true, even when tableView1 is not a DevExpTableView and no preview
        /// opens.
        /// </summary>
        public bool DevexpressPrint(DevExpDynamicReportGridControl dynamicReport, UserControl uc)
        {
            bool isPrinted = true;
            if (LoginUserOptions.EnableAdvancePrintingInReports)
            {
                var item = dynamicReport.tableView1 as DevExpTableView;
                if (item != null)
                {
                    // PrintableControlLink wraps the table view for DevExpress printing, and
                    // ShowPrintPreview opens the preview with uc as its owner.
                    DevExpress.Xpf.Printing.PrintableControlLink singlepLink = new DevExpress.Xpf.Printing.PrintableControlLink(item);
                    singlepLink.ShowPrintPreview(uc);
                }
            }
            else
            {
                return false;
            }
            return isPrinted;
        }

        /// <summary>
        /// Opens a modal pivot table window over the visible rows and computed summary, with an
        /// applyAll flag taken from the report configuration permission. The database is queried
        /// even when there are no rows.
        /// </summary>
        public void PivotProcess(LandevelMenuItemData fmData, XElement xdata, DevExpGridControl dxgrid, object summaryData, XElement bodyXEle, XElement formulaXEle)
        {
            List<object> list = new List<object>();
            list = FilteredListForPrinting(dxgrid, summaryData, bodyXEle, formulaXEle);
            int applyAll = 0;
            string fRequestResult = string.Empty;
            // The request names the menu item and the logged-in user's role, so the permission
            // answer depends on both.
            XElement rcRequest = new XElement("ReportConfiguration", new XElement("ReportConfigurationData", new XAttribute("MenuItemId", fmData.MenuItemId), new XAttribute("UserRoleId", LoginUserSession._userRoleId)));
            fRequestResult = dch.GetResultFromDataBase(SPName.FGetReportConfigurationPermission.ToString(), rcRequest, TransType.SelectReportConfigurationPermission.ToString());
            if (!string.IsNullOrEmpty(fRequestResult))
            {

                XElement xpData = XElement.Parse(fRequestResult);
                // applyAll stays 0 when the response is empty or has no ApplyAll attribute. With
                // the attribute present, role id 1 takes its value and every other role gets 1.
                if (xpData.Attribute("ApplyAll") != null)
                {
                    if (LoginUserSession._userRoleId == 1)
                    {
                        applyAll = Convert.ToInt32(xpData.Attribute("ApplyAll").Value);
                    }
                    else
                        applyAll = 1;
                }
            }
            if (list != null && list.Count > 0)
            {
                // The pivot control receives the rows, the flag and the summary object; the dialog
                // blocks until it closes.
                DevExpressPivotGridControlNew pivotgrid = new DevExpressPivotGridControlNew(fmData, xdata, list, applyAll, summaryData);
                CustomWindow cw = new CustomWindow(pivotgrid, string.Empty, "Close", "Pivot Table");
                cw.btnMax.Visibility = Visibility.Visible;
                cw.Height = 1000;
                cw.Width = 1250;
                cw.ShowDialog();
            }
            else
            {
                msh.MessageBox(MessageType.Information, "There is no data in the body.");
            }
        }

        /// <summary>
        /// Opens a modal chart window for the visible rows, passing dataClass through to
        /// DevExpChartControl. An empty grid shows a message instead.
        /// </summary>
        public void ChartProcess(LandevelMenuItemData fmData, XElement xdata, DevExpGridControl dxgrid, object summaryData, XElement bodyXEle, XElement formulaXEle, object dataClass)
        {
            List<object> list = new List<object>();
            list = FilteredListForPrinting(dxgrid, summaryData, bodyXEle, formulaXEle);
            if (list != null && list.Count > 0)
            {
                DevExpChartControl chart = new DevExpChartControl(fmData, xdata, list, dataClass);
                CustomWindow cw = new CustomWindow(chart, string.Empty, "Close", "Chart");
                cw.btnMax.Visibility = Visibility.Visible;
                cw.Width = 1200;
                cw.Height = 600;
                cw.ShowDialog();
            }
            else
            {
                msh.MessageBox(MessageType.Information, "There is no data in the body.");
            }
        }

        /// <summary>
        /// Adds a Custom total summary to dgReport for each visible grandchild rule with PivotType
        /// 8, 9 or 10 and a Binding. Returns the shared column field, which holds the last binding
        /// added, or its earlier value when nothing matched. Elements with a matching PivotType
        /// must carry IsHidden, or reading it throws.
        /// </summary>
        public string AddingCustomSummary(XElement CustomSummaryXEle, DevExpGridControl dgReport)
        {
            if (CustomSummaryXEle != null && CustomSummaryXEle.HasElements)
            {
                foreach (var c in CustomSummaryXEle.Elements().Elements())
                {
                    if (c.Attribute("PivotType") != null && (c.Attribute("PivotType").Value == "10" || c.Attribute("PivotType").Value == "9" || c.Attribute("PivotType").Value == "8"))
                    {
                        if (c.Attribute("IsHidden").Value != "1")
                        {
                            if (c.Attribute("Binding") != null)
                            {
                                this.column = Convert.ToString(c.Attribute("Binding").Value);
                                // Calling this again on the same grid adds the summaries again;
                                // nothing here checks for existing entries.
                                dgReport.TotalSummary.Add(DevExpress.Data.SummaryItemType.Custom, column);
                            }
                        }
                    }
                }
            }
            return column;
        }

        /// <summary>
        /// Same rule as AddingCustomSummary, but returns every binding it registered, in document
        /// order. The column field still ends holding the last one.
        /// </summary>
        public List<string> AddingCustomSummaryList(XElement CustomSummaryXEle, DevExpGridControl dgReport)
        {
            List<string> list = new List<string>();
            if (CustomSummaryXEle != null && CustomSummaryXEle.HasElements)
            {
                foreach (var c in CustomSummaryXEle.Elements().Elements())
                {
                    if (c.Attribute("PivotType") != null && (c.Attribute("PivotType").Value == "10" || c.Attribute("PivotType").Value == "9" || c.Attribute("PivotType").Value == "8"))
                    {
                        if (c.Attribute("IsHidden").Value != "1")
                        {
                            if (c.Attribute("Binding") != null)
                            {
                                this.column = Convert.ToString(c.Attribute("Binding").Value);
                                dgReport.TotalSummary.Add(DevExpress.Data.SummaryItemType.Custom, column);
                                list.Add(column);
                            }
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Registers custom summaries like the methods above, but adds column to the list for every
        /// visible matching rule, including those with no Binding.
        /// </summary>
        public List<string> UpdatingSummaryFields(XElement CustomSummaryXEle, DevExpGridControl dgReport)
        {
            List<string> list = new List<string>();
            if (CustomSummaryXEle != null && CustomSummaryXEle.HasElements)
            {
                foreach (var c in CustomSummaryXEle.Elements().Elements())
                {
                    if (c.Attribute("PivotType") != null && (c.Attribute("PivotType").Value == "10" || c.Attribute("PivotType").Value == "9" || c.Attribute("PivotType").Value == "8"))
                    {
                        if (c.Attribute("IsHidden").Value != "1")
                        {
                            if (c.Attribute("Binding") != null)
                            {
                                this.column = Convert.ToString(c.Attribute("Binding").Value);
                                dgReport.TotalSummary.Add(DevExpress.Data.SummaryItemType.Custom, column);
                            }
                            // For a rule without Binding this adds whatever column already holds,
                            // the previous rule's binding or a value left by an earlier call.
                            list.Add(column);
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Shows or collapses the alias panel and both alias columns from the EnableMasterAlias
        /// login option. spPartyAlias may be null; the two columns must not be.
        /// </summary>
        public void EnablemasterAlias(StackPanel spPartyAlias, DataGridColumn dgtmpProductAlias, DataGridColumn dgtcFtrProductAlias)
        {
            if (LoginUserOptions.EnableMasterAlias)
            {
                if (spPartyAlias != null)
                    spPartyAlias.Visibility = Visibility.Visible;
                dgtmpProductAlias.Visibility = Visibility.Visible;
                dgtcFtrProductAlias.Visibility = Visibility.Visible;
            }
            else
            {
                if (spPartyAlias != null)
                    spPartyAlias.Visibility = Visibility.Collapsed;
                dgtmpProductAlias.Visibility = Visibility.Collapsed;
                dgtcFtrProductAlias.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Overload for screens without a party alias panel; both columns must be non-null.
        /// </summary>
        public void EnablemasterAlias(DataGridColumn dgtmpProductAlias, DataGridColumn dgtcFtrProductAlias)
        {
            if (LoginUserOptions.EnableMasterAlias)
            {
                dgtmpProductAlias.Visibility = Visibility.Visible;
                dgtcFtrProductAlias.Visibility = Visibility.Visible;
            }
            else
            {
                dgtmpProductAlias.Visibility = Visibility.Collapsed;
                dgtcFtrProductAlias.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Returns true only when the database returns exactly "0" for the reference bill number.
        /// Any other text, null or empty gives false.
        /// </summary>
        public bool RefBillNumberValidation(int menuItemId, long transId, long partyId, string refBillNo, bool editMode)
        {
            if (!editMode)
            {
                // In new mode the request carries menu item, party and bill number and uses the
                // SelectValidateBillNo transaction type.
                XElement request = new XElement("RefBillNo",
                                           new XElement("RefBillNoData",
                                               new XAttribute("MenuItemId", menuItemId),
                                               new XAttribute("PartyId", partyId),
                                               new XAttribute("RefBillNo", refBillNo)));
                string fResponse = dch.GetResultFromDataBase(SPName.FValidateRefBillNo.ToString(), request, TransType.SelectValidateBillNo.ToString());
                if (!string.IsNullOrEmpty(fResponse))
                {
                    if (fResponse == "0")
                        return true;
                }
            }
            else
            {
                // In edit mode the request also carries TransId and uses the
                // SelectValidateBillNoInEdit transaction type, so the check is tied to the record
                // being edited.
                XElement request = new XElement("RefBillNo",
                                           new XElement("RefBillNoData",
                                               new XAttribute("MenuItemId", menuItemId),
                                               new XAttribute("TransId", transId),
                                               new XAttribute("PartyId", partyId),
                                               new XAttribute("RefBillNo", refBillNo)));
                string fResponse = dch.GetResultFromDataBase(SPName.FValidateRefBillNo.ToString(), request, TransType.SelectValidateBillNoInEdit.ToString());
                if (!string.IsNullOrEmpty(fResponse))
                {
                    if (fResponse == "0")
                        return true;
                }
            }
            return false;
        }
    }
}
