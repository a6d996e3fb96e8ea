/*
 * Builds an Excel workbook through Office interop from the rows currently visible in a report
 * grid, saves it as an .xlsx file in an ExportFiles folder beside the executable, and returns the
 * saved path or an empty string. ExportProcess is the only public method: it gathers the rows,
 * loads company details from the database when allowed, starts Excel, and then fills the sheet
 * from top to bottom by calling the private writers in a fixed order. The writers share the
 * struct's COM handles and the rowNo/columnNo cursor, so each one writes at the current row and
 * the caller moves rowNo between sections. The sheet holds, in order, company lines, the report
 * title, filter options, optional band headers, column captions, data rows and a totals row. Once
 * the Excel work has started, the COM objects are released in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using NetworkInfo = System.Net.NetworkInformation;

namespace GarlaRex.UserReports
{
    /// <summary>
    /// Because this is a struct, assigning or passing it copies every field, including the Excel
    /// handles and the row cursor, so writes made through a copy do not move the original's cursor.
    /// </summary>
    public struct DynamicExportHelper
    {
        #region[Private Variable Declaration]

        /// <summary>
        /// COM handles for the running Excel instance and its first sheet. ExportProcess fills them
        /// and releases them in its finally block; _range and _font always hold whatever the last
        /// write or styling call used.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Application _excelApp;
        private Microsoft.Office.Interop.Excel.Workbooks _books;
        private Microsoft.Office.Interop.Excel._Workbook _book;
        private Microsoft.Office.Interop.Excel.Sheets _sheets;
        private Microsoft.Office.Interop.Excel._Worksheet _sheet;
        private Microsoft.Office.Interop.Excel.Range _range;
        private Microsoft.Office.Interop.Excel.Font _font;

        /// <summary>
        /// Missing.Value, passed wherever an optional COM argument is left out, such as the second
        /// corner in Range[c, _optionalValue].
        /// </summary>
        private Object _optionalValue ;
        /// <summary>
        /// One-based sheet row where the next section is written; AddExcelRows and the styling
        /// helpers all read it, and only the caller and the company-info writers move it.
        /// </summary>
        private int rowNo;
        /// <summary>
        /// Starting column for merges and header styling; ExportProcess sets it to 1, and the
        /// band-header writer leaves it at the last band's final column.
        /// </summary>
        private int columnNo;
             
        /// <summary>
        /// Holds the last company attribute value written by SetCompanyInfoData.
        /// </summary>
        private string name;
        /// <summary>
        /// Menu item whose MenuItemName becomes both the sheet title and the file-name prefix.
        /// </summary>
        private FusilMenuItemData fmData;

        #endregion
        #region[Constructor]

        /// <summary>
        /// A struct constructor has to assign every field before it returns, which is why each
        /// handle is set explicitly to null here.
        /// </summary>
        public DynamicExportHelper(FusilMenuItemData fusilMenuData)
        {
            _excelApp =null;
            _books = null;
            _book = null;
            _sheets=null;
            _sheet = null;
            _range = null;
            _font=null;

            _optionalValue = Missing.Value;
            rowNo = 0;
            columnNo = 0;

            name=string.Empty;
            fmData=fusilMenuData;
        }

        #endregion
        #region[Private methods]
        
        /// <summary>
        /// To get the resulted company information data
        /// </summary>
        /// <returns></returns>
        private XElement GetCompanyInfoDataXEle()
        {
            // The empty CompanyInfo element is both the stored procedure's parameter and the
            // fallback result. When the database returns nothing, the caller gets an element with
            // no children and no company lines are printed.
            XElement companyInfoXEle = new XElement("CompanyInfo");
            string result = new DataConnHelper().GetResultFromDataBase(SPName.spFusilGetUserReportCompanyInfoOnDemand.ToString(), companyInfoXEle, TransType.Select.ToString());
            if (!String.IsNullOrEmpty(result))
            {
                // A result that is not well-formed XML throws here; ExportProcess calls this
                // before its try block, so that exception reaches ExportProcess's caller.
                XElement companyInfoXmlResult = XElement.Parse(result);
                companyInfoXEle = companyInfoXmlResult;
            }
            return companyInfoXEle;
        }

        #endregion
        #region[Export to Excel in local Machine]

        /// <summary>
        /// Export the data to excel
        /// </summary>
        /// <param name="reportData"></param>
        /// <param name="dgReport"></param>
        public string ExportProcess(FusilUserReportData reportData, DevExpGridControl dgReport)
        {
            // Only visible rows are exported, in visible order. Each visible index is turned into
            // a row handle and then into the bound row object, and null rows are skipped, so
            // WriteData never sees a null entry from this path.
            List<DynamicReportDataObject> dgData=new List<DynamicReportDataObject>();
            for (int i = 0; i < dgReport.VisibleRowCount; i++)
            {
                DynamicReportDataObject data = (DynamicReportDataObject)dgReport.GetRow(dgReport.GetRowHandleByVisibleIndex(i));
                if (data != null)
                {
                    dgData.Add(data);
                }            
            }

            // Without database mode or a network connection, the empty element stays in place and
            // the sheet starts directly with the report title in row 1.
            XElement companyInfoXEle = new XElement("CompanyInfo");
           
            if (new ModeHelper().ModeValidation() || NetworkInfo.NetworkInterface.GetIsNetworkAvailable())
            {
                companyInfoXEle = GetCompanyInfoDataXEle();              
            }

            string excelFileStr = string.Empty;
            // An empty grid shows "There is no Data." and returns an empty string without starting
            // Excel.
            if (dgData != null && dgData.Count() > 0)
            {
                try
                {
                    //get the executable file location
                    string baseDirectoryName = AppDomain.CurrentDomain.BaseDirectory + "ExportFiles";

                    DirectoryInfo di = new DirectoryInfo(baseDirectoryName);
                    string excelFileLoc = baseDirectoryName + @"\";
                    // The suffix is day-month-year(hour.minute.second) with no zero padding, so 9
                    // seconds appears as "9"; two exports of the same menu in the same second get
                    // the same name.
                    string uFileName = fmData.MenuItemName + DateTime.Now.Date.Day.ToString() + "-" + DateTime.Now.Date.Month.ToString() + "-" + DateTime.Now.Date.Year.ToString() + "(" + DateTime.Now.Hour + "." + DateTime.Now.Minute + "." + DateTime.Now.Second + ")";

                    if (!di.Exists)
                        di.Create();

                    Boolean result = false;
                    // Excel start-up has its own try so that a missing or failing Excel
                    // installation shows a specific message. Its return still passes through the
                    // outer finally, which releases whichever handles were created before the
                    // failure.
                    try
                    {
                        _excelApp = new Microsoft.Office.Interop.Excel.Application();
                        _books = _excelApp.Workbooks;
                        _book = _books.Add(_optionalValue); ;                      
                        _sheets = _excelApp.Worksheets;
                        // Index 1 is the first worksheet of the newly added workbook, which is the
                        // only sheet this export writes to.
                        _sheet = (Microsoft.Office.Interop.Excel._Worksheet)_sheets.get_Item(1);
                        result = true;
                    }
                    catch
                    {
                        new CustomMessageBox(MessageType.Error, "Excel File Could not be Created").ShowDialog();
                        return excelFileStr;
                    }

                    if (result)
                    {
                        _excelApp.DefaultFilePath = excelFileLoc;
                        // The sheet is always named "Invoice", whatever the report is.
                        _sheet.Name = "Invoice";

                        // The cursor starts at the top-left cell; every section below writes at
                        // rowNo and then moves it down, so the order of these calls fixes the
                        // layout.
                        rowNo = 1;
                        columnNo = 1;

                        List<FusilReportColumnsData> reportColumnsList = new List<FusilReportColumnsData>();

                        // With no advanced group key, the report columns are copied directly.
                        // Otherwise, column names come from the grid's band field names, and group
                        // totals may be added after them.
                        if (reportData.reportAdvGroupKeyData == null)
                        {
                            reportColumnsList = GetReportColumnsList(reportData);
                        }
                        else
                        {
                            reportColumnsList = GetReportColumnsList(reportData, dgData, dgReport);
                        }

                        // Writes the company lines from row 1 down and leaves rowNo on the row
                        // after them, where the title goes.
                        getCompanyInfoData(companyInfoXEle, reportColumnsList.Count());
                        
                        // The title is merged across as many columns as the export has;
                        // SetTheDataTypeToColumns then sets the number format of those same
                        // columns for the whole sheet.
                        MergeCellsForReportNamePrintingInHeader(reportColumnsList.Count(), fmData.MenuItemName);
                        SetTheDataTypeToColumns(reportColumnsList);
                        
                        // Each increment moves the cursor to the next row, so the options, band
                        // headers, column captions and data land on consecutive rows after the
                        // title.
                        rowNo++;
                        SetReportHeaderData(reportData);

                        //Leave one blank row, then print below
                        rowNo++;
                        // Band captions are written only for grouped reports; that method also
                        // changes columnNo to the last band's end column.
                        if (reportData.reportAdvGroupKeyData != null)
                        {
                            GetReportGroupColumnsList(reportData, dgData, dgReport);

                            //Leave one blank row, then print below
                            rowNo++;
                        }
                        // Column captions use the same list and order as WriteData, so each
                        // caption sits over its data column.
                        CreateColumnsHeader(reportColumnsList);

                        //Leave one blank row, then print below
                        rowNo++;
                        WriteData(reportColumnsList, dgData);

                        // The file name is passed to SaveAs without a folder, while the returned
                        // path joins it with excelFileLoc, which was also set as Excel's
                        // DefaultFilePath.
                        string f_type = ".xlsx";
                        string fileName = string.Format(uFileName + f_type);
                        excelFileStr = excelFileLoc + fileName;

                        _book.SaveAs(fileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlExclusive,
                                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                        // The workbook is closed and Excel quit before the finally block releases
                        // the COM references, so no Excel window stays attached to this export.
                        _book.Close(true, Type.Missing, Type.Missing);
                        _excelApp.Quit();
                    }

                }
                catch
                {
                    // Any failure while writing, including a rethrow from WriteData, ends here
                    // with an empty return; the finally block still releases the handles.
                    new CustomMessageBox(MessageType.Error, "Error while generating Excel report").ShowDialog();
                    return string.Empty;
                }
                finally
                {
                    // Release runs from the sheet outwards to the application, reversing the order
                    // in which the handles were obtained.
                    ReleaseObject(_sheet);
                    ReleaseObject(_sheets);
                    ReleaseObject(_book);
                    ReleaseObject(_books);
                    ReleaseObject(_excelApp);                    
                }


                // A non-empty path means SaveAs was reached; that path is shown as a success and
                // returned to the caller.
                if (excelFileStr != null && !string.IsNullOrEmpty(excelFileStr))
                {
                    new CustomMessageBox(MessageType.Information, "Report Exported Successfully.").ShowDialog();
                }
                else
                {
                    new CustomMessageBox(MessageType.Information, "No Data Found to Export.").ShowDialog();
                }

                return excelFileStr;
            }
            else
            {
                new CustomMessageBox(MessageType.Information, "There is no Data.").ShowDialog();
                return excelFileStr;
            }
        }

        /// <summary>
        /// To assign the headers as group
        /// </summary>
        /// <param name="bandColumnsList"></param>
        /// <param name="dgReport"></param>
        private void GetReportGroupColumnsList(List<FusilReportColumnsData> bandColumnsList, DevExpGridControl dgReport)
        {
            int colNo = 1;
            if (dgReport.Bands.Count > 0)
            {
                for (int b = 0; b < dgReport.Bands.Count; b++)
                {
                    string headerCaption = dgReport.Bands[b].Header.ToString();
                    int bColumnCount = dgReport.Bands[b].Columns.Count;
                    columnNo = colNo + bColumnCount - 1;
                    MergeCellsForBodyHeader(colNo, columnNo, headerCaption);

                    colNo = colNo + bColumnCount;
                }
            }
            Microsoft.Office.Interop.Excel.Range mergedRNHC = _sheet.Range[_sheet.Cells[rowNo, 1], _sheet.Cells[rowNo, columnNo]];
            SetHeaderStyle(mergedRNHC);
        }

        /// <summary>
        /// To assign the headers as group
        /// </summary>
        /// <param name="reportData"></param>
        /// <param name="bodyDataSource"></param>
        /// <param name="dgReport"></param>
        private void GetReportGroupColumnsList(FusilUserReportData reportData, List<DynamicReportDataObject> bodyDataSource, DevExpGridControl dgReport)
        {
            // Writes one merged, centred caption per grid band on the current row, spanning as
            // many sheet columns as the band has grid columns. For example, bands with 2 and 3
            // columns merge columns 1–2 and 3–5.
            int colNo = 1;
            List<string> captionsOfSummation = new List<string>();
            if (dgReport.Bands.Count > 0)
            {
                List<FusilReportColumnsData> GroupColumnsList = reportData.reportColumnsList.Where(y => reportData.reportAdvGroupValueList.Any(z => z.ColumnName == y.ColumnName)).ToList();
                for (int b = 0; b < dgReport.Bands.Count; b++)
                {
                    string headerCaption = dgReport.Bands[b].Header.ToString();
                    int bColumnCount = dgReport.Bands[b].Columns.Count;
                    // columnNo is the shared field, not a local, so after the loop it holds the
                    // last band's end column (5 in the example above), which the styling range
                    // below uses.
                    columnNo = colNo + bColumnCount - 1;
                    MergeCellsForBodyHeader(colNo, columnNo, headerCaption);

                    captionsOfSummation.Add(headerCaption);
                    colNo = colNo + bColumnCount;
                }
            }

            // The whole band row, from column 1 to the last band's end, gets the blue header
            // style; with no bands it styles only the cell in column 1.
            Microsoft.Office.Interop.Excel.Range mergedRNHC = _sheet.Range[_sheet.Cells[rowNo, 1], _sheet.Cells[rowNo, columnNo]];
            SetHeaderStyle(mergedRNHC);
        }

        /// <summary>
        /// To get the original columns list
        /// </summary>
        /// <param name="reportData"></param>
        private List<FusilReportColumnsData> GetReportColumnsList(FusilUserReportData reportData)
        {
            // Copies each configured column into a new object so that the captions can be filled
            // in without changing reportData; an empty caption is replaced by the column name.
            List<FusilReportColumnsData> reportColumnsList = new List<FusilReportColumnsData>();
            foreach (FusilReportColumnsData itemColumns in reportData.reportColumnsList)
            {
                FusilReportColumnsData columnsData = new FusilReportColumnsData();
                columnsData.ColumnName = itemColumns.ColumnName;
                columnsData.Caption = itemColumns.Caption == string.Empty ? itemColumns.ColumnName : itemColumns.Caption;
                columnsData.DataType = itemColumns.DataType;

                reportColumnsList.Add(columnsData);
            }

            return reportColumnsList;
        } 

        /// <summary>
        /// To handle the group and non group column data and get the group and non group headers
        /// </summary>
        /// <param name="reportData"></param>
        /// <param name="bodyDataSource"></param>
        /// <param name="dgReport"></param>
        private List<FusilReportColumnsData> GetReportColumnsList(FusilUserReportData reportData, List<DynamicReportDataObject> bodyDataSource, DevExpGridControl dgReport)
        {
            // Builds the export columns for a grouped report from the grid's bands, in band and
            // column order. With no bands, the list stays empty.
            List<FusilReportColumnsData> reportColumnsList = new List<FusilReportColumnsData>();
            if (dgReport.Bands.Count > 0)
            {
                List<FusilReportColumnsData> groupColumnsList = reportData.reportColumnsList.Where(y => reportData.reportAdvGroupValueList.Any(z => z.ColumnName == y.ColumnName)).ToList();
                List<FusilReportColumnsData> columnsList = reportData.reportColumnsList.Where(y => !reportData.reportAdvGroupValueList.Any(z => z.ColumnName == y.ColumnName) && y.ColumnName != reportData.reportAdvGroupKeyData.ColumnName).ToList();
                
                for (int b = 0; b < dgReport.Bands.Count; b++)
                {
                    string headerCaption = dgReport.Bands[b].Header.ToString();
                    int bColumnCount = dgReport.Bands[b].Columns.Count;
                    for (int c = 0; c < dgReport.Bands[b].Columns.Count; c++)
                    {
                        // A grid field matches a configured column when its name is the band
                        // caption followed by the column name. For example, band "North" with
                        // field "NorthAmount" matches column "Amount"; fields with no match are
                        // left out.
                        List<FusilReportColumnsData> reportColumnDetails = reportData.reportColumnsList.Where(y => headerCaption + y.ColumnName == dgReport.Bands[b].Columns[c].FieldName).ToList();
                        if (reportColumnDetails != null && reportColumnDetails.Count > 0)
                        {
                            FusilReportColumnsData columnDetails = new FusilReportColumnsData();
                            // The new ColumnName is the full field name ("NorthAmount"), which
                            // WriteData later uses to read values from the row objects, while the
                            // caption and data type come from the base column.
                            columnDetails.ColumnName = dgReport.Bands[b].Columns[c].FieldName;
                            columnDetails.Caption = reportColumnDetails[0].Caption == string.Empty ? reportColumnDetails[0].ColumnName : reportColumnDetails[0].Caption;
                            columnDetails.DataType = reportColumnDetails[0].DataType;

                            reportColumnsList.Add(columnDetails);
                        }                        
                    }
                }

                // When TotalSum is 1, one extra column is added per grouped value column, except
                // for String, data and Date types, named "Total" + column name with the caption
                // "Total <caption>".
                if (reportData.reportAdvGroupKeyData.TotalSum.Equals(1))
                {
                    foreach (FusilReportColumnsData itemColumns in groupColumnsList)
                    {
                        if (itemColumns.DataType != "String" && itemColumns.DataType!="data" && itemColumns.DataType != "Date")
                        {
                            FusilReportColumnsData columnsData = new FusilReportColumnsData();
                            columnsData.ColumnName = "Total" + itemColumns.ColumnName;
                            columnsData.Caption = itemColumns.Caption == string.Empty ? "Total " + itemColumns.ColumnName : "Total " + itemColumns.Caption;
                            columnsData.DataType = itemColumns.DataType;

                            reportColumnsList.Add(columnsData);
                        }
                    }
                }
            }

            return reportColumnsList;
        }

        /// <summary>
        /// To get each list in the advanced grouping
        /// </summary>
        /// <param name="reportData"></param>
        /// <param name="str"></param>
        /// <returns></returns>
        private List<string> GetListByType(FusilUserReportData reportData, string str)
        {
            // Turns the current value of one filter option into a list of strings; an option with
            // no match, or a type not handled here, returns an empty list.
            List<FusilReportColumnsData> reportOptList = reportData.reportOptionsList.Where(x => x.ColumnName.Equals(str)).ToList();
            List<string> stringList = new List<string>();
            if (reportOptList != null && reportOptList.Count() > 0)
            {
                if (reportOptList[0].DataType.Equals(FusilDataTypes.Date.ToString()))
                {
                    DateTime dateValue = reportData._reportOptData.GetDateTimeResultOfMember(str);
                    // Dates use the fixed ISO form yyyy-MM-dd rather than the culture's short
                    // date.
                    stringList.Add(dateValue.ToString("yyyy-MM-dd"));
                }
                else if (reportOptList[0].DataType.Equals(FusilDataTypes.String.ToString()))
                {
                    stringList.Add(reportData._reportOptData.GetStringResultOfMember(str));
                }
                else if (reportOptList[0].DataType.Equals(FusilDataTypes.ComboCheckBoxType.ToString()))
                {
                    string result = String.Empty;
                    // A single-select combo gives the Id of the selected master record; a
                    // multi-select combo gives record names instead.
                    if(reportOptList[0].MultiSelection==0)
                    {
                        stringList.Add(reportData._reportOptData.GetCommonMstDataResultOfMember(str).Id.ToString());
                    }
                    else if (reportOptList[0].MultiSelection == 1)
                    {
                        // When the first entry is "All" and it is selected, the full set of master
                        // names for the option's type is loaded from the database in the option's
                        // Orderby order, instead of using the checked boxes.
                        if (reportOptList[0].combocheckBoxList.Count() > 0 && reportOptList[0].combocheckBoxList[0].Selected && reportOptList[0].combocheckBoxList[0].Name.Equals("All"))
                        {
                            stringList = GetAllMstNameList(Convert.ToInt32(reportOptList[0].MstType.Id),reportOptList[0].Orderby);
                        }
                        else
                        {
                            // Otherwise only the checked entries' Names are returned, in list
                            // order.
                            stringList = reportOptList[0].combocheckBoxList.Where(x => x.Selected).Select(x => x.Name).ToList<string>();
                            return stringList;
                        }

                    } 
                }
                else if (reportOptList[0].DataType.Equals(FusilDataTypes.Int.ToString()) || reportOptList[0].DataType.Equals(FusilDataTypes.Decimal.ToString()) || reportOptList[0].DataType.Equals(FusilDataTypes.Double.ToString()) || reportOptList[0].DataType.Equals(FusilDataTypes.Float.ToString()))
                {
                    // Numeric options are read as decimals and formatted with the current culture.
                    Decimal totalRecord = reportData._reportOptData.GetDecimalResultOfMember(str);
                    stringList.Add(totalRecord.ToString());
                }
                else if (reportOptList[0].DataType.Equals("Decimal"))
                {
                    Decimal totalRecord = reportData._reportOptData.GetDecimalResultOfMember(str);
                    stringList.Add(totalRecord.ToString());
                }

            }

            return stringList;

        }

        /// <summary>
        /// Gets total mst names for the given mesttype id.        
        /// </summary>
        /// <param name="mstTypeId"></param>
        /// <param name="orderby"></param>
        /// <returns></returns>
        private List<string> GetAllMstNameList(int mstTypeId, string orderby)
        {
            // Turns the master type id into the id-list string that ReportListHelper expects, then
            // fetches all names for those ids in the given order.
            ReportListHelper reportListHelper = new ReportListHelper();
            string mstTypeIdList = new ReportListHelper().GetMstTypeIdListData(mstTypeId);
            return reportListHelper.GetAllMstNameByTypeId(mstTypeIdList, orderby);       
        }

        /// <summary>
        /// To write the data in excel
        /// </summary>
        /// <param name="reportColumnsList"></param>
        /// <param name="reportcollection"></param>
        private void WriteData(List<FusilReportColumnsData> reportColumnsList, List<DynamicReportDataObject> reportcollection)
        {
            // rCnt is the data row count plus the starting row. For example, with rowNo 10 and 3
            // rows, rCnt is 13, and the array has enough room for the data, one gap row and the
            // totals row.
            int rCnt = reportcollection.Count()+rowNo;
             
            // The array is row by column in the order of reportColumnsList, and array row r is
            // written to sheet row rowNo + r.
            object[,] arr = new object[rCnt, reportColumnsList.Count()];
            int rw = 0;
            try
            {
                

                foreach (DynamicReportDataObject data in reportcollection)
                {
                    int cl = 0;

                    foreach (FusilReportColumnsData columnDetails in reportColumnsList)
                    {
                        if (data != null)
                        {
                            // Each cell's value is read from the row object by column name, with a
                            // getter chosen by the column's data type; types not listed here are
                            // read as strings.
                            if (columnDetails.DataType.Equals(FusilDataTypes.String.ToString()))
                            {
                                arr[rw, cl] = data.GetStringResultOfMember(columnDetails.ColumnName).ToString(); ;
                            }
                            else if (columnDetails.DataType.Equals(FusilDataTypes.Date.ToString()))
                            {
                                // Dates go in as short-date text rather than as Excel dates.
                                arr[rw, cl] = data.GetDateTimeResultOfMember(columnDetails.ColumnName).ToShortDateString();
                            }
                            else if (columnDetails.DataType.Equals("Decimal") || columnDetails.DataType.Equals(FusilDataTypes.Int.ToString()) || columnDetails.DataType.Equals(FusilDataTypes.Decimal.ToString()) || columnDetails.DataType.Equals(FusilDataTypes.Float.ToString()) || columnDetails.DataType.Equals(FusilDataTypes.Double.ToString()))
                            {
                                arr[rw, cl] = data.GetDecimalResultOfMember(columnDetails.ColumnName); ;
                            }
                            else if (columnDetails.DataType.Equals(FusilDataTypes.ComboCheckBoxType.ToString()))
                            {
                                // Combo columns show the Name of the master record, not its Id.
                                arr[rw, cl] = data.GetCommonMstDataResultOfMember(columnDetails.ColumnName).Name;                               
                            }
                            else
                            {
                                arr[rw, cl] = data.GetStringResultOfMember(columnDetails.ColumnName).ToString(); ;
                            }
                        }                        
                        // The column counter moves even when a row is null, so values stay aligned
                        // with their headers.
                        cl++;
                    }

                    rw++;
                }
            }
            catch
            {
                // A failure while filling the array is passed on to ExportProcess, which shows the
                // generation error.
                throw;
            }

            //for total decimal column
            try
            {
                if (reportColumnsList != null && reportColumnsList.Count() > 0)
                {
                    // rw already equals the row count here, so the extra increment leaves one
                    // empty array row between the data and the totals. In the 3-row example, the
                    // totals go to array row 4, which is sheet row 14.
                    int subTotalTempTCnt = 0;
                    rw++;
                    foreach (FusilReportColumnsData data in reportColumnsList)
                    {
                        if (data.DataType.Equals(FusilDataTypes.Decimal.ToString()) || data.DataType.Equals(FusilDataTypes.Double.ToString()) || data.DataType.Equals(FusilDataTypes.Int.ToString()))
                        {
                            // Only Decimal, Double and Int columns are summed; each row's value is
                            // converted to decimal and added up, and every other column's totals
                            // cell stays empty.
                            Decimal subTotal = reportcollection.Sum(a => Convert.ToDecimal(a.GetDecimalResultOfMember(data.ColumnName)));
                            arr[rw, subTotalTempTCnt] = subTotal;
                        }
                        subTotalTempTCnt++;
                    }
                    
                    // rCnt + 1 equals rowNo + row count + 1, which is the sheet row that holds the
                    // totals (14 in the example).
                    _sheet.Rows[rCnt + 1, Type.Missing].Font.Bold = true;
                }
            }
            catch
            {

            }

            // The whole array, totals included, is written in one assignment from column A of
            // rowNo. Cells in the array that were never set become empty.
            AddExcelRows(rCnt, reportColumnsList.Count(), arr);
            // Runs after the values are written, so AutoFit measures the real contents.
            AutoFitColumns(rCnt, reportColumnsList.Count());
        }
       
        /// <summary>
        /// To automatically fit the columns based on the content
        /// </summary>
        /// <param name="rowCount"></param>
        /// <param name="colCount"></param>
        private void AutoFitColumns(int rowCount, int colCount)
        {
            // rowNo - 1 is the column caption row, since the caller moved rowNo past it before
            // WriteData, so the fitted area includes the captions.
            string c = "A" + (rowNo-1).ToString();
            _range = _sheet.Range[c, _optionalValue];
            // Resize keeps the top-left cell and covers rowCount rows by colCount columns.
            _range = _range.Resize[rowCount, colCount];
            _range.Columns.AutoFit();
        }
        
        /// <summary>
        /// To merge columns for report header
        /// </summary>
        /// <param name="columnsCount"></param>
        /// <param name="reportName"></param>
        private void MergeCellsForReportNamePrintingInHeader(int columnsCount, string reportName)
        {
            // Merges the current row from columnNo to the last export column and puts the report
            // name in it at 18 points; rowNo is not moved here, so the caller moves it afterwards.
            Microsoft.Office.Interop.Excel.Range startCell = _sheet.Cells[rowNo, columnNo];
            Microsoft.Office.Interop.Excel.Range endCell = _sheet.Cells[rowNo, columnsCount];
            Microsoft.Office.Interop.Excel.Range mergedR = _sheet.Range[startCell, endCell];

            mergedR.MergeCells = true;
            mergedR.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
            mergedR.VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
            mergedR.Value = reportName;
            mergedR.Font.Bold = true;
            mergedR.Font.Size = 18;
        }

        /// <summary>
        /// To handle merge column for body header for advanced grouping
        /// </summary>
        /// <param name="startNo"></param>
        /// <param name="endNo"></param>
        /// <param name="cellValue"></param>
        private void MergeCellsForBodyHeader(int startNo, int endNo, string cellValue)
        {            
            // Merges and centres one caption over sheet columns startNo to endNo on the current
            // row.
            Microsoft.Office.Interop.Excel.Range mergedRNHC = _sheet.Range[_sheet.Cells[rowNo, startNo], _sheet.Cells[rowNo, endNo]];
            mergedRNHC.MergeCells = true;
            mergedRNHC.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
            mergedRNHC.VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
            mergedRNHC.Value = cellValue;
        }

        /// <summary>
        /// To release the object Excel
        /// </summary>
        /// <param name="obj"></param>
        private void ReleaseObject(object obj)
        {
            // Null and objects that are no COM objects are ignored, so objects never created because
            // Excel failed to start are skipped.
            if (obj != null && System.Runtime.InteropServices.Marshal.IsComObject(obj))
            {
                // ReleaseComObject lowers the runtime wrapper's reference count. A failure is
                // shown in a message box rather than thrown, so the remaining handles in
                // ExportProcess's finally block are still released.
                try
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
                    obj = null;
                }
                catch (Exception ex)
                {
                    obj = null;
                    new CustomMessageBox(MessageType.Error, ex.Message).ShowDialog();
                }
                finally
                {
                    // A garbage collection runs after every release attempt, including failed
                    // ones.
                    GC.Collect();
                }
            }
        }

        /// <summary>
        /// To set the data type to the columns
        /// </summary>
        /// <param name="columnsDataMembersList"></param>
        private void SetTheDataTypeToColumns(List<FusilReportColumnsData> columnsDataMembersList)
        {
            try
            {
                // columnNo is 1 when this runs, so colCnt starts at 0 and list entry i formats
                // sheet column i + 1 for the whole column.
                int colCnt = columnNo - 1;
                VoucherDataHelper voucherDataHelper = new VoucherDataHelper();
                foreach (FusilReportColumnsData itemReportDataMembers in columnsDataMembersList)
                {
                    // Type names are compared in lower case; "text" and "date" columns get the
                    // text format "@", so Excel keeps their values as typed.
                    if (itemReportDataMembers.DataType.ToLower() == "text" || itemReportDataMembers.DataType.ToLower() == "date")
                    {
                        _sheet.Columns[colCnt + 1, Type.Missing].NumberFormat = "@";
                    } 
                    else if (itemReportDataMembers.DataType.ToLower() == "string")
                    {
                        _sheet.Columns[colCnt + 1, Type.Missing].NumberFormatLocal = "@";
                    }
                    else if (itemReportDataMembers.DataType.ToLower() == "qty")
                    {
                        // Quantity, rate and amount columns use the user's numeric format with the
                        // decimal places from the login session; every type not listed falls
                        // through to the text format.
                        _sheet.Columns[colCnt + 1, Type.Missing].NumberFormat = voucherDataHelper.GetUserPreferedNumericFormatString(LoginUserSession._qtyDecimalPlaces);
                    }
                    else if (itemReportDataMembers.DataType.ToLower() == "rate")
                    {
                        _sheet.Columns[colCnt + 1, Type.Missing].NumberFormat = voucherDataHelper.GetUserPreferedNumericFormatString(LoginUserSession._rateDecimalPlaces);
                    }
                    else if (itemReportDataMembers.DataType.ToLower() == "amount")
                    {
                        _sheet.Columns[colCnt + 1, Type.Missing].NumberFormat = voucherDataHelper.GetUserPreferedNumericFormatString(LoginUserSession._amountDecimalPlaces);
                    }
                    else
                    {
                        _sheet.Columns[colCnt + 1, Type.Missing].NumberFormatLocal = "@";
                    }
                    colCnt++;
                }
            }
            catch (Exception ex)
            {
                // A formatting failure shows its message and the export goes on without the
                // remaining formats.
                new CustomMessageBox(MessageType.Error, ex.Message.ToString()).ShowDialog();
                ex = null;
            }
        }
        
        /// <summary>
        /// To get the header values
        /// </summary>
        /// <param name="reportData"></param>
        private void SetReportHeaderData(FusilUserReportData reportData)
        {
            try
            {
                // Each option adds three cells: its caption (or its column name when the caption
                // is empty), its current value as text, and an empty spacer. For example, two
                // options fill columns A to F of one row.
                List<string> reportOptionList = new List<string>();
                int i = 0;
                foreach (FusilReportColumnsData itemOptions in reportData.reportOptionsList)
                {

                    if (itemOptions.DataType.Equals(FusilDataTypes.String.ToString()))
                    {
                        reportOptionList.Add(itemOptions.Caption == string.Empty ? itemOptions.ColumnName : itemOptions.Caption);
                        reportOptionList.Add(reportData._reportOptData.GetStringResultOfMember(itemOptions.ColumnName).ToString());
                        reportOptionList.Add(string.Empty);
                    }                    
                    else if (itemOptions.DataType.Equals(FusilDataTypes.Date.ToString()))
                    {
                        reportOptionList.Add(itemOptions.Caption == string.Empty ? itemOptions.ColumnName : itemOptions.Caption);
                        reportOptionList.Add(reportData._reportOptData.GetDateTimeResultOfMember(itemOptions.ColumnName).ToShortDateString());
                        reportOptionList.Add(string.Empty);
                    }  
                    else if (itemOptions.DataType.Equals("Decimal") || itemOptions.DataType.Equals(FusilDataTypes.Int.ToString()) || itemOptions.DataType.Equals(FusilDataTypes.Decimal.ToString()) || itemOptions.DataType.Equals(FusilDataTypes.Float.ToString()) || itemOptions.DataType.Equals(FusilDataTypes.Double.ToString()))
                    {
                        reportOptionList.Add(itemOptions.Caption == string.Empty ? itemOptions.ColumnName : itemOptions.Caption);
                        reportOptionList.Add(reportData._reportOptData.GetDecimalResultOfMember(itemOptions.ColumnName).ToString());
                        reportOptionList.Add(string.Empty);
                    }
                    else if (itemOptions.DataType.Equals(FusilDataTypes.ComboCheckBoxType.ToString()))
                    {
                        // A combo option with a MultiSelection value other than 0 or 1 adds no
                        // cells at all.
                        if (itemOptions.MultiSelection == 0)
                        {
                            reportOptionList.Add(itemOptions.Caption == string.Empty ? itemOptions.ColumnName : itemOptions.Caption);
                            reportOptionList.Add(reportData._reportOptData.GetCommonMstDataResultOfMember(itemOptions.ColumnName).Name);
                            reportOptionList.Add(string.Empty);
                        }
                        else if (itemOptions.MultiSelection == 1)
                        {
                            reportOptionList.Add(itemOptions.Caption == string.Empty ? itemOptions.ColumnName : itemOptions.Caption);
                            reportOptionList.Add(reportData._reportOptData.GetStringResultOfMember(itemOptions.ColumnName).ToString());
                            reportOptionList.Add(string.Empty);
                        }                        
                    }
                    else
                    {
                        reportOptionList.Add(itemOptions.Caption == string.Empty ? itemOptions.ColumnName : itemOptions.Caption);
                        reportOptionList.Add(reportData._reportOptData.GetStringResultOfMember(itemOptions.ColumnName).ToString());
                        reportOptionList.Add(string.Empty);
                    }
                }

                string[] reportOptionStr = reportOptionList.ToArray();

                if (reportOptionStr != null && reportOptionStr.Length != 0)
                {
                    // The string array is written as a single row starting at column A of rowNo.
                    AddExcelRows(1, reportOptionStr.Length, reportOptionStr);
                    // The bold centred style covers columnNo up to the number of configured report
                    // columns, which can differ from the number of export columns in a grouped
                    // report.
                    SetHeaderStyle(reportData.reportColumnsList.Count());
                }

            }
            catch (Exception ex)
            {
                new CustomMessageBox(MessageType.Error, ex.Message).ShowDialog();
                ex = null;
            }
        }
        
        /// <summary>
        /// To set the font style for header based on the number of columns
        /// </summary>
        /// <param name="columnsCount"></param>
        private void SetHeaderStyle(int columnsCount)
        {
            // Styles the current row from columnNo to columnsCount as bold, centred and black; it
            // changes no values or merges.
            Microsoft.Office.Interop.Excel.Range startCell = _sheet.Cells[rowNo, columnNo];
            Microsoft.Office.Interop.Excel.Range endCell = _sheet.Cells[rowNo, columnsCount];
            Microsoft.Office.Interop.Excel.Range mergedR = _sheet.Range[startCell, endCell];
            
            mergedR.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
            mergedR.Font.Bold = true;
            mergedR.Font.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black);           
        }
        
        /// <summary>
        /// To create columns header for report
        /// </summary>
        /// <param name="reportColumnsList"></param>
        private void CreateColumnsHeader(List<FusilReportColumnsData> reportColumnsList)
        {
            // Captions use the column name when the caption is empty, and they are written in list
            // order from column A of the current row.
            List<string> reportHeaderList = new List<string>();
            foreach (FusilReportColumnsData itemColumns in reportColumnsList)
            {               
                reportHeaderList.Add(itemColumns.Caption == string.Empty ? itemColumns.ColumnName : itemColumns.Caption);                
            }

            string[] headerStr = reportHeaderList.ToArray();
            AddExcelRows(1, headerStr.Length, headerStr);
            // _range is the range AddExcelRows has just written, so the header style covers
            // exactly the caption cells.
            SetHeaderStyle(_range);
        }

        /// <summary>
        /// To set the font style for the content of the report
        /// </summary>
        /// <param name="range"></param>
        private void SetHeaderStyle(Microsoft.Office.Interop.Excel.Range range)
        {           
            // The font handle is kept in the _font field.
            _font = range.Font;
            _font.Bold = true;
            _font.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Blue);
            // Adds thin borders and a light blue fill on top of the bold blue font.
            range.Borders.Weight = Microsoft.Office.Interop.Excel.XlBorderWeight.xlThin;
            range.Interior.Color =System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.LightBlue);
        }

        #region CompanyInfo

        /// <summary>
        /// To print company information to export in excel
        /// </summary>
        /// <param name="companyInfoXEle"></param>
        /// <param name="columnsCount"></param>
        private void getCompanyInfoData(XElement companyInfoXEle, int columnsCount)
        {
            // Only child elements named CompanyInfoData are printed. An element with no children,
            // as when offline or when the database returns nothing, writes nothing and leaves
            // rowNo unchanged.
            foreach (XElement xele in companyInfoXEle.Elements())
            {
                if (xele.Name.LocalName.Equals("CompanyInfoData"))
                {
                    // The lines are printed in this fixed order, with only the company name in
                    // bold; a missing or empty attribute is skipped without using up a row.
                    SetCompanyInfoData(xele, "CompanyName", columnsCount,true);
                    SetCompanyInfoData(xele, "Address1", columnsCount, false);
                    SetCompanyInfoData(xele, "Address2", columnsCount, false);
                    SetCompanyInfoData(xele, "City", columnsCount, false);

                    // After the company lines, a full-width merged row is written empty and
                    // skipped, which separates them from the title.
                    Microsoft.Office.Interop.Excel.Range startCell = _sheet.Cells[rowNo, 1];
                    Microsoft.Office.Interop.Excel.Range endCell = _sheet.Cells[rowNo, columnsCount];
                    Microsoft.Office.Interop.Excel.Range mergedR = _sheet.Range[startCell, endCell];
                    mergedR.MergeCells = true;
                    AddExcelRows(rowNo, 1, string.Empty);
        
                    rowNo++;
                }
            }            
        }

        /// <summary>
        /// To set the company information into grid
        /// </summary>
        /// <param name="xele"></param>
        /// <param name="attributeName"></param>
        /// <param name="columnsCount"></param>
        /// <param name="isBold"></param>
        private void SetCompanyInfoData(XElement xele, string attributeName, int columnsCount, bool isBold)
        {
            // An attribute that is missing or has an empty value writes nothing and leaves rowNo
            // as it is.
            if (xele.Attribute(attributeName) != null && !string.IsNullOrEmpty(xele.Attribute(attributeName).Value))
            {
                name = xele.Attribute(attributeName).Value;
                Microsoft.Office.Interop.Excel.Range startCell = _sheet.Cells[rowNo, columnNo];
                Microsoft.Office.Interop.Excel.Range endCell = _sheet.Cells[rowNo, columnsCount];
                Microsoft.Office.Interop.Excel.Range mergedR = _sheet.Range[startCell, endCell];
                // Each company line is merged from columnNo to the last export column, and its
                // text is written from column A.
                mergedR.MergeCells = true;
                AddExcelRows(rowNo, 1, name);

                if (isBold)
                    mergedR.Font.Bold = true;

                // The cursor moves only after a line has been written, so the next attribute goes
                // on the row directly below.
                rowNo++;
            }
        }

        #endregion
        
        /// <summary>
        /// To add rows based on the number of records
        /// </summary>
        /// <param name="rowCount"></param>
        /// <param name="colCount"></param>
        /// <param name="values"></param>
        private void AddExcelRows(int rowCount, int colCount, object values)
        {
            // Every write is anchored at column A of the current row, whatever columnNo is, and
            // the range is then resized to the requested number of rows and columns.
            string c = "A" + rowNo.ToString();
            _range = _sheet.Range[c, _optionalValue];
            _range = _range.Resize[rowCount, colCount];
            // set_Value with a 1-D array fills a single row across its columns, a 2-D array fills
            // rows by columns, and a single string fills every cell in the range. The final range
            // is kept in _range for later styling.
            _range.set_Value(_optionalValue, values);
        }
        #endregion
    }
}
