/*
 * Handles report export, report-to-transaction navigation and a few report-screen helpers. Every
 * export method creates a new exporter object for that one call and returns the string the
 * exporter produces. The method it calls and the arguments it passes depend on which overload
 * matched. TransactionEditProcessFromReport and ScreenLoadingFromReport share state through the
 * menu item's Tag. The first writes a three-element string array ending in the marker
 * "FromReport", and the second, run by the screen that opens, reads that array, clears it and
 * turns the voucher into series, number and method type. The remaining methods collapse action
 * buttons in view mode, build month and year lists, and attach a barcode cell template to a grid
 * column.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Export;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace GarlaRex.Helpers
{
    public class ReportHelper
    {
        ListHelper lh;

        public ReportHelper()
        {
            lh = new ListHelper();
        }

        /// <summary>
        /// Export Report Process - product wise
        /// </summary>
        /// <param name="reportName"></param>
        /// <param name="reportCollectionList"></param>
        /// <param name="rowCount"></param>
        /// <returns></returns>
        public string ExportReportProcessProductWise(string reportName, IEnumerable<Object> reportCollectionList, int rowCount)
        {
            // No exporter is kept between calls, so nothing from one export can carry into the
            // next. The result is whatever GenerateReport returns for the product-wise listing.
            ExportFinanceListingReportDataToExcel efld = new ExportFinanceListingReportDataToExcel();
            return efld.GenerateReport(reportName, reportCollectionList, rowCount);
        }

        /// <summary>
        /// Export Report Process
        /// </summary>
        /// <param name="excelHeaderColumnsList"></param>
        /// <param name="reportName"></param>
        /// <param name="reportDataCollection"></param>
        /// <param name="reportFooterDataCollection"></param>
        /// <param name="rowCount"></param>
        /// <returns></returns>
        public string ExportReportProcess(List<string> excelHeaderColumnsList, string reportName, IEnumerable<Object> reportDataCollection, IEnumerable<Object> reportFooterDataCollection, int rowCount)
        {
            // The three ExportReportProcess overloads with a rowCount differ only in the type of
            // their first argument. C# picks the overload from that argument: a list of header
            // strings, a column-to-member dictionary, or a list of ExportColumnsData.
            ExportReportDataToExcel erd = new ExportReportDataToExcel();
            return erd.GenerateReport(excelHeaderColumnsList, reportName, reportDataCollection, reportFooterDataCollection, rowCount);
        }

        /// <summary>
        /// Export Report Process
        /// </summary>
        /// <param name="columnsDataMembersDict"></param>
        /// <param name="reportName"></param>
        /// <param name="reportDataCollection"></param>
        /// <param name="reportFooterDataCollection"></param>
        /// <param name="rowCount"></param>
        /// <returns></returns>
        public string ExportReportProcess(Dictionary<string, string> columnsDataMembersDict, string reportName, IEnumerable<Object> reportDataCollection, IEnumerable<Object> reportFooterDataCollection, int rowCount)
        {
            ExportReportDataToExcel erd = new ExportReportDataToExcel();
            return erd.GenerateReport(columnsDataMembersDict, reportName, reportDataCollection, reportFooterDataCollection, rowCount);
        }

        /// <summary>
        /// Export Report Process
        /// </summary>
        /// <param name="columnsDataMembersList"></param>
        /// <param name="reportName"></param>
        /// <param name="reportDataCollection"></param>
        /// <param name="reportFooterDataCollection"></param>
        /// <param name="rowCount"></param>
        /// <returns></returns>
        public String ExportReportProcess(List<ExportColumnsData> columnsDataMembersList, string reportName, IEnumerable<Object> reportDataCollection, IEnumerable<Object> reportFooterDataCollection, int rowCount)
        {
            // This overload takes the ExportColumnsData list and uses the exporter named for the
            // new structure. It differs from the overload below only by the rowCount argument.
            ExportReportDataToExcelForNewStructure erd = new ExportReportDataToExcelForNewStructure();
            return erd.GenerateReport(columnsDataMembersList, reportName, reportDataCollection, reportFooterDataCollection, rowCount);
        }

        public String ExportReportProcess(List<ExportColumnsData> columnsDataMembersList, string reportName, IEnumerable<Object> reportDataCollection, IEnumerable<Object> reportFooterDataCollection)
        {
            // When rowCount is omitted, the call goes to GenerateReportAsExcelFile instead of
            // GenerateReport.
            ExportReportDataToExcelForNewStructure erd = new ExportReportDataToExcelForNewStructure();
            return erd.GenerateReportAsExcelFile(columnsDataMembersList, reportName, reportDataCollection, reportFooterDataCollection);
        }

        public String ExportDayWiseReportProcess(List<ExportColumnsData> columnsDataMembersList, string reportName, IEnumerable<Object> reportDataCollection, IEnumerable<Object> reportFooterDataCollection, bool isProtect)
        {
            // isProtect is passed through unchanged. Only the day-wise exporter receives such a
            // flag from this class.
            ExportDayWiseReportDataToExcel erd = new ExportDayWiseReportDataToExcel();
            return erd.GenerateReportAsExcelFile(columnsDataMembersList, reportName, reportDataCollection, reportFooterDataCollection,isProtect);
        }

        public String ExportReportProcess(List<ExportColumnsData> columnsDataMembersList, string reportName, IEnumerable<Object> reportDataCollection, IEnumerable<Object> reportFooterDataCollection, object headerData, StackPanel spOptions)
        {
            // The extra headerData and StackPanel arguments route the call to the exporter that
            // also writes header and footer values. headerData is passed as an untyped object, so
            // its shape is set by that exporter.
            ExportReportDataWithHeaderAndFooterValuesToExcel erd = new ExportReportDataWithHeaderAndFooterValuesToExcel();
            return erd.GenerateReportAsExcelFile(columnsDataMembersList, reportName, reportDataCollection, reportFooterDataCollection, headerData, spOptions);
        }

        public String ExportReportProcessStatements(List<ExportColumnsData> columnsDataMembersList, string reportName,string sheetName, IEnumerable<Object> reportDataCollection, IEnumerable<Object> reportFooterDataCollection, object headerData, StackPanel spOptions)
        {
            // Same exporter as above, but the caller also supplies the sheet name.
            ExportReportDataWithHeaderAndFooterValuesToExcel erd = new ExportReportDataWithHeaderAndFooterValuesToExcel();
            return erd.GenerateReportAsExcelFileForStatements(columnsDataMembersList, reportName, sheetName, reportDataCollection, reportFooterDataCollection, headerData, spOptions);
        }

        public String ExportReportProcessForBranchWiseTrialBalance(List<ExportColumnsData> columnsDataMembersList, List<ExportColumnsData> subColumnsDataMembersList, string reportName, IEnumerable<Object> reportDataCollection, IEnumerable<Object> reportFooterDataCollection, object headerData, StackPanel spOptions, int menuItemId)
        {
            // Besides the main column list, a second list of sub-columns and the menu item id are
            // passed through.
            ExportReportDataWithHeaderAndFooterValuesToExcel erd = new ExportReportDataWithHeaderAndFooterValuesToExcel();
            return erd.GenerateReportAsExcelFileForBranchWiseTrialBalance(columnsDataMembersList,subColumnsDataMembersList, reportName, reportDataCollection, reportFooterDataCollection, headerData, spOptions,menuItemId);
        }

        public String ExportReportProcessForDefaultorsReport(DevExpDynamicReportGridControl dynamicReport,List<ExportColumnsData> columnsDataMembersList, List<ExportColumnsData> subColumnsDataMembersList, string reportName, IEnumerable<Object> reportDataCollection, IEnumerable<Object> reportFooterDataCollection, object headerData, StackPanel spOptions, int menuItemId)
        {
            // Also passes the report grid control itself, so the exporter can read from the grid
            // as well as from the data collections.
            ExportReportDataWithHeaderAndFooterValuesToExcel erd = new ExportReportDataWithHeaderAndFooterValuesToExcel();
            return erd.GenerateReportAsExcelFileForDefaultorsReport(dynamicReport,columnsDataMembersList, subColumnsDataMembersList, reportName, reportDataCollection, reportFooterDataCollection, headerData, spOptions, menuItemId);
        }

        public String ExportReportProcessNew(List<ExportColumnsData> columnsDataMembersList, string reportName, IEnumerable<Object> reportDataCollection, IEnumerable<Object> reportFooterDataCollection, object headerData, StackPanel spOptions, List<string> headerOptionsList, string exportedFilePath)
        {
            // headerOptionsList and exportedFilePath are forwarded as given; this class does not
            // check or build the path.
            ExportReportDataWithHeaderAndFooterValuesToExcel erd = new ExportReportDataWithHeaderAndFooterValuesToExcel();
            return erd.GenerateReportAsExcelFileNew(columnsDataMembersList, reportName, reportDataCollection, reportFooterDataCollection, headerData, spOptions, headerOptionsList,exportedFilePath);
        }

        /// <summary>
        /// Does nothing when fmData is null. The array stores the voucher at index 0, the method
        /// type at index 1 and the "FromReport" marker at index 2. ScreenLoadingFromReport reads
        /// these exact positions.
        /// </summary>
        public void TransactionEditProcessFromReport(string voucher, LandevelMenuItemData fmData,string methodType)
        {
            if (fmData != null)
            {
                string[] strObjects = new string[] { voucher, methodType, "FromReport" };
                // The Tag is set before AssignScreenToContentPanel runs, so it is already in place
                // when the screen for MenuItemId is assigned.
                fmData.Tag = strObjects;

                MainWindowPanelHelper mph = new MainWindowPanelHelper();
                mph.AssignScreenToContentPanel(fmData.MenuItemId);
            }
        }

        /// <summary>
        /// fmData must be non-null, because fmData.Tag is read without a check. If the Tag is null
        /// or is not a string array, the method returns an empty list and leaves the Tag alone. An
        /// array with three or more elements is only used when index 2 is "FromReport". Without the
        /// marker, the result is empty and the Tag is kept. An array with two or fewer elements is
        /// cleared and returns a list holding just its first element.
        /// </summary>
        public List<string> ScreenLoadingFromReport(LandevelMenuItemData fmData)
        {
            List<string> tagObjects = new List<string>();
            if (fmData.Tag != null)
            {
                string[] strObjects = fmData.Tag as string[];
                if (strObjects != null)
                {
                    if (strObjects.Count() > 2)
                    {
                        if (strObjects[2] == "FromReport")
                        {
                            VoucherSeriesNoDisplayHelper vseh = new VoucherSeriesNoDisplayHelper();
                            // The Tag is cleared as soon as the marker is seen, before the voucher
                            // is parsed. A later call therefore returns an empty list even if this
                            // parse fails.
                            fmData.Tag = null;
                            string methodType = strObjects[1];
                            // The result is used only when the split gives at least two parts. For
                            // example, a split of {"S", "12"} with method type "Edit" returns
                            // {"S", "12", "Edit"}.
                            string[] seriesArray = vseh.GetVoucherSeriesAndVoucherNoBySpliting(strObjects[0]);
                            if (seriesArray != null && seriesArray.Count() > 1)
                            {
                                int voucherNo = 0;
                                // The parse only decides whether anything is added. The list keeps
                                // the original text seriesArray[1], so a second part such as "12A"
                                // produces an empty list.
                                bool IsDigits = int.TryParse(seriesArray[1], out voucherNo);
                                if (IsDigits)
                                {
                                    tagObjects.Add(seriesArray[0]);
                                    tagObjects.Add(seriesArray[1]);
                                    tagObjects.Add(methodType);
                                }
                            }
                        }
                    }
                    else
                    {
                        // In this shorter form, the Tag carries one value at index 0. That value
                        // is returned on its own, and the Tag is cleared so it is not read again.
                        fmData.Tag = null;
                        tagObjects.Add(strObjects[0]);
                    }
                }
            }

            return tagObjects;
        }

        /// <summary>
        /// Acts only while LoginUserSession._viewTransactionClicked is set and uc is non-null. The
        /// expected layout has uc inside a Grid, and that Grid inside an outer Grid. The method
        /// searches each Grid child of the outer Grid, each StackPanel child of those Grids, and
        /// each Button child of those panels. Buttons placed anywhere else in the tree are not
        /// found.
        /// </summary>
        public void HideSaveAndEditTransactionOnView(UserControl uc)
        {
            if (LoginUserSession._viewTransactionClicked)
            {
                if (uc != null)
                {
                    // count is shared across every panel and is never reset. The break fires only
                    // in the panel where the fourth match happens and only ends that panel's
                    // button loop. Later panels are still searched, and matches there are still
                    // collapsed, because count then passes 4 without equalling it again.
                    int count = 0;
                    Grid parentGridContainer = uc.Parent as Grid;
                    if (parentGridContainer != null)
                    {
                        Grid childGridContainer = parentGridContainer.Parent as Grid;
                        if (childGridContainer != null)
                        {
                            if (childGridContainer.Children != null)
                            {
                                foreach (var childGrid in childGridContainer.Children)
                                {
                                    if (childGrid != null && childGrid is Grid)
                                    {
                                        Grid childOtherGrid = childGrid as Grid;
                                        if (childOtherGrid != null && childOtherGrid.Children != null && childOtherGrid.Children.Count > 0)
                                        {
                                            foreach (var childStackPanel in childOtherGrid.Children)
                                            {
                                                if (childStackPanel != null && childStackPanel is StackPanel)
                                                {
                                                    StackPanel sp = childStackPanel as StackPanel;
                                                    if (sp != null && sp.Children != null && sp.Children.Count > 0)
                                                    {
                                                        foreach (var childButton in sp.Children)
                                                        {
                                                            if (childButton != null && childButton is Button)
                                                            {
                                                                Button objButton = childButton as Button;
                                                                // Names are compared exactly, so case matters. A
                                                                // button whose Name differs only in case is left
                                                                // visible.
                                                                if (objButton != null && (objButton.Name.ToString() == "btnSave" || objButton.Name.ToString() == "btnEdit" || objButton.Name.ToString() == "btnPrint" || objButton.Name.ToString() == "btnManualVoucher"))
                                                                {
                                                                    // Collapsed also removes the button from layout, so
                                                                    // the buttons beside it close up the gap.
                                                                    objButton.Visibility = Visibility.Collapsed;
                                                                    count++;
                                                                    if (count == 4)
                                                                    {
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Enum.GetValues returns the members of Months in ascending order of their underlying
        /// values. Each member's number and name are passed to the CommonMstData constructor in
        /// that order, so the list follows the enum's numbering.
        /// </summary>
        public List<CommonMstData> GetMonthsList()
        {
            List<CommonMstData> monthsNamesList = new List<CommonMstData>();

            foreach (var monthName in Enum.GetValues(typeof(Months)))
            {
                int value = Convert.ToInt32(monthName);
                string name = Convert.ToString(monthName);
                CommonMstData cmData = new CommonMstData(value, name);
                monthsNamesList.Add(cmData);
            }

            return monthsNamesList;
        }

        public List<CommonMstData> GetYerasList()
        {
            List<CommonMstData> yearsList = new List<CommonMstData>();

            // The range is fixed at 2017 to 2030 inclusive, which gives 14 entries. Each entry has
            // the year as both its Id and its Name text, for example Id 2017 with Name "2017".
            for (int year = 2017; year <= 2030; year++)
            {
                CommonMstData cmData = new CommonMstData();
                cmData.Name = Convert.ToString(year);
                cmData.Id = year;
                yearsList.Add(cmData);
            }

            return yearsList;
        }

        /// <summary>
        /// Sets the cell template on the first column whose FieldName is "BCPrint" and for which
        /// the resource is found. If the resource lookup gives null, the loop moves on to look for
        /// another BCPrint column. The foreach casts every column to DevExpGridTextColumn. Any
        /// exception, including a failed cast, is swallowed by the empty catch, and the grid is
        /// left as it was.
        /// </summary>
        public void BarcodePrintProcess(DevExpDynamicReportGridControl dynamicReport, UserControl uc)
        {
            try
            {
                foreach (DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
                {
                    if (col.FieldName.Equals("BCPrint"))
                    {
                        // The indexer reads only uc's own resource dictionary and does not search
                        // parent elements. It gives null for a missing key, while a resource that
                        // is not a DataTemplate makes the cast throw.
                        DataTemplate d3 = (DataTemplate)uc.Resources["BCPrint"];
                        if (d3 != null)
                        {
                            col.CellTemplate = d3;
                            break;
                        }
                    }
                }
            }
            catch { }
        }
    }
}
