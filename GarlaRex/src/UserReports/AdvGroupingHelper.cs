/*
 * Turns flat report rows into a cross-tab grid. The grid gets one band of ordinary columns, one
 * band for each value of the group key column, and an optional total band. The rows are then
 * collapsed into one row per existing combination of ordinary column values. AddGridControlBands
 * drives the flow: it splits the report columns, resets the grid, builds the bands, and then calls
 * GroupingTheGivenListByUsingKeysAndValues, which recurses through GetRec down to
 * GetFinalGroupByList. The field names given to band columns (group value or "Total" followed by
 * the column name) must match the dictionary keys built in GetFinalGroupByList, or the returned
 * rows will not bind to the columns.
 */
using DevExpress.Xpf.Grid;
using GarlaRex.ControlFactory;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GarlaRex.UserReports
{
    /// <summary>
    /// Holds the report definition, the body rows and the grid control from the constructor, and
    /// changes that grid in place each time bands are built.
    /// </summary>
    public class AdvGroupingHelper
    {
        LandevelUserReportData _reportData;
        List<DynamicReportDataObject> bodyDataSource;
        DevExpReportGridControl dynamicReport;

        public AdvGroupingHelper(LandevelUserReportData reportData, List<DynamicReportDataObject> bodySource, DevExpReportGridControl dynReport)
        {
            _reportData = reportData;
            bodyDataSource = bodySource;
            dynamicReport = dynReport;
        }

        /// <summary>
        /// Removes all bands, columns and total summaries, then puts back a single read-only,
        /// wrapping, unbound string column of width 50 on field "Rno", so repeated builds do not
        /// pile up columns.
        /// </summary>
        private void ClearingBands()
        {
            dynamicReport.tableView1.Grid.Bands.Clear();
            dynamicReport.dgReport.Columns.Clear();
            DevExpGridTextColumn dataGridText = new DevExpGridTextColumn();
            dataGridText.UnboundType = DevExpress.Data.UnboundColumnType.String;
            dataGridText.Visible = true;
            dataGridText.Width = 50;
            dataGridText.FieldName = "Rno";
            dataGridText.ReadOnly = true;
            dataGridText.EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings { TextWrapping = TextWrapping.Wrap };
            dynamicReport.dgReport.Columns.Add(dataGridText);
            dynamicReport.dgReport.TotalSummary.Clear();
        }


        public List<DynamicReportDataObject> AddGridControlBands()
        {
            // Group value columns are the report columns named in reportAdvGroupValueList; they
            // are repeated under every group band.
            List<LandevelReportColumnsData> AllTheReportGroupColumnsList = _reportData.reportColumnsList.Where(y => _reportData.reportAdvGroupValueList.Any(z => z.ColumnName == y.ColumnName)).ToList();
            // Ordinary columns are everything else except the group key column itself, whose
            // values become band headers instead of a column; they later serve as the grouping
            // keys.
            List<LandevelReportColumnsData> NormalColumnsList = _reportData.reportColumnsList.Where(y => !_reportData.reportAdvGroupValueList.Any(z => z.ColumnName == y.ColumnName) && y.ColumnName != _reportData.reportAdvGroupKeyData.ColumnName).ToList();

            ClearingBands();

            // The first band has no header and no name prefix, so its field names equal the plain
            // column names, matching the keys copied into each row at the start of
            // GetFinalGroupByList.
            AddBandGroupColumnFields(string.Empty, string.Empty, string.Empty, NormalColumnsList);

            List<string> groupHeaderDataList = new List<string>();
            // With IsOption equal to 1 the headers come from the option values the user picked;
            // otherwise they are the distinct key values found in the body rows, in order of first
            // appearance.
            if (_reportData.reportAdvGroupKeyData.IsOption == 1)
                groupHeaderDataList = GetListByType(_reportData.reportAdvGroupKeyData.ColumnName);
            else
                groupHeaderDataList = bodyDataSource.Select(x => x.GetStringResultOfMember(_reportData.reportAdvGroupKeyData.ColumnName)).Distinct().ToList();
            string totalHeader;
            // Group and total bands are added only when at least one header exists; otherwise the
            // grid shows just the ordinary band.
            if (groupHeaderDataList != null & groupHeaderDataList.Count > 0)
            {
                foreach (string group in groupHeaderDataList)
                {
                    // The group value serves as both band header and field prefix, e.g. group
                    // "North" with column "Qty" gives field "NorthQty".
                    AddBandGroupColumnFields(group, group, string.Empty, AllTheReportGroupColumnsList);
                }
                // The total band uses the prefix "Total", matching the "Total" + column name keys
                // summed in GetFinalGroupByList; its header falls back to "Total " plus the key
                // column name when no caption is set.
                if (_reportData.reportAdvGroupKeyData.TotalSum.Equals(1))
                {
                    totalHeader = string.Empty;
                    if (!string.IsNullOrEmpty(_reportData.reportAdvGroupKeyData.TotalCaption))
                        totalHeader = _reportData.reportAdvGroupKeyData.TotalCaption;
                    else
                        totalHeader = "Total " + _reportData.reportAdvGroupKeyData.ColumnName;
                    AddBandGroupColumnFields(totalHeader, "Total", "Total", AllTheReportGroupColumnsList);
                }
            }

            dynamicReport.tableView1.AutoWidth = true;
            dynamicReport.tableView1.AutoWidth = false;
            // Ordinary columns are passed as grouping keys and group value columns as the values
            // spread across the header bands.
            return GroupingTheGivenListByUsingKeysAndValues(NormalColumnsList, AllTheReportGroupColumnsList, _reportData.reportAdvGroupKeyData.ColumnName, groupHeaderDataList);
        }

        /// <summary>
        /// Builds one band from the column list and registers sum summaries; the band stays hidden
        /// while its columns are added and is shown once it is filled. Each column's field name is
        /// bandColumnName + ColumnName. An empty or null list adds no band at all.
        /// </summary>
        private void AddBandGroupColumnFields(string bandName, string bandColumnName, string bandColumnCaption, List<LandevelReportColumnsData> groupColumnsList)
        {
            // This mehod is to add fields to the band accordong to their datatype(not string and not date) and if able to summary(sum)

            if (groupColumnsList != null && groupColumnsList.Count > 0)
            {
                DevExpress.Xpf.Grid.GridControlBand newGridBand = new DevExpress.Xpf.Grid.GridControlBand();
                newGridBand.Header = bandName;
                newGridBand.Visible = false;

                foreach (LandevelReportColumnsData field in groupColumnsList)
                {
                    // In the total band only columns whose type is not String, Rate or Date are
                    // created, each with a summary; other bands show every column but add
                    // summaries only for those types.
                    if (bandColumnName.Equals("Total"))
                    {
                        if (field.DataType != "String" && field.DataType != "Rate" && field.DataType != "Date")
                        {
                            // The caption falls back to the column name when the caption is an
                            // empty string.
                            string captHead = field.Caption == string.Empty ? field.ColumnName : field.Caption;
                            DevExpGridTextColumn column = dynamicReport.GetDataGridBandColumn(field, bandColumnCaption + " " + captHead, bandColumnName + field.ColumnName);
                            dynamicReport.dgReport.TotalSummary.Add(dynamicReport.GetDataGridBandSummaryColumn(bandColumnName + field.ColumnName, column));
                            newGridBand.Columns.Add(column);
                        }
                    }
                    else
                    {
                        string captHead = field.Caption == string.Empty ? field.ColumnName : field.Caption;
                        DevExpGridTextColumn column = dynamicReport.GetDataGridBandColumn(field, bandColumnCaption + " " + captHead, bandColumnName + field.ColumnName);
                        if (field.DataType != "String" && field.DataType != "Rate" && field.DataType != "Date")
                        {
                            dynamicReport.dgReport.TotalSummary.Add(dynamicReport.GetDataGridBandSummaryColumn(bandColumnName + field.ColumnName, column));
                        }
                        newGridBand.Columns.Add(column);
                    }
                }

                newGridBand.HorizontalHeaderContentAlignment = HorizontalAlignment.Center;
                newGridBand.Visible = true;
                dynamicReport.tableView1.Grid.Bands.Add(newGridBand);
            }
        }

        private List<string> GetListByType(string str)
        {
            // Only the first option entry for the column decides the result; with no entry, or a
            // data type not handled below, an empty list is returned and no group bands are built.
            List<LandevelReportColumnsData> GroupTypeList = _reportData.reportOptionsList.Where(x => x.ColumnName.Equals(str)).ToList();
            List<string> list = new List<string>();

            if (GroupTypeList != null && GroupTypeList.Count() > 0)
            {
                if (GroupTypeList[0].DataType.Equals(LandevelDataTypes.Date.ToString()))
                {
                    // Date options give a single header formatted as yyyy-MM-dd, so body values
                    // must use the same text form to match.
                    DateTime dt = _reportData._reportOptData.GetDateTimeResultOfMember(str);
                    list.Add(dt.ToString("yyyy-MM-dd"));
                }
                else if (GroupTypeList[0].DataType.Equals(LandevelDataTypes.String.ToString()))
                {
                    list.Add(_reportData._reportOptData.GetStringResultOfMember(str));
                }
                else if (GroupTypeList[0].DataType.Equals(LandevelDataTypes.MST.ToString()))
                {
                    if (GroupTypeList[0].MultiSelection == 0)
                    {
                        // Single-selection master options give the selected item's Id as the only
                        // header.
                        list.Add(_reportData._reportOptData.GetCommonMstDataResultOfMember(str).Id.ToString());
                    }
                    else if (GroupTypeList[0].MultiSelection == 1)
                    {
                        // When the first checkbox is a selected "All" entry, every name of that
                        // master type is listed in the given order; otherwise only the names of
                        // the ticked checkboxes are used.
                        if (GroupTypeList[0].combocheckBoxList.Count() > 0 && GroupTypeList[0].combocheckBoxList[0].Selected && GroupTypeList[0].combocheckBoxList[0].Name.Equals("All"))
                        {
                            list = GetAllMstNameList(Convert.ToInt32(GroupTypeList[0].MstType.Id), GroupTypeList[0].Orderby);
                        }
                        else
                        {
                            list = GroupTypeList[0].combocheckBoxList.Where(x => x.Selected).Select(x => x.Name).ToList();
                            return list;
                        }
                    }
                }
                else if (GroupTypeList[0].DataType.Equals(LandevelDataTypes.Int.ToString()) || GroupTypeList[0].DataType.Equals(LandevelDataTypes.Decimal.ToString()) || GroupTypeList[0].DataType.Equals(LandevelDataTypes.Rate.ToString()) || GroupTypeList[0].DataType.Equals(LandevelDataTypes.Long.ToString()))
                {
                    // Numeric option values are read as decimal and turned into text for the
                    // single header.
                    decimal valu = _reportData._reportOptData.GetDecimalResultOfMember(str);
                    list.Add(valu.ToString());
                }
                else if (GroupTypeList[0].DataType.Equals("Decimal"))
                {
                    decimal valu = _reportData._reportOptData.GetDecimalResultOfMember(str);
                    list.Add(valu.ToString());
                }
            }

            return list;
        }

        /// <summary>
        /// Looks up the id list for the master type, then fetches all names for those ids, sorted
        /// by orderby.
        /// </summary>
        private List<string> GetAllMstNameList(int mstTypeId, string orderby)
        {
            ReportListHelper helper = new ReportListHelper();
            ReportListHelper reportListHelperMstTypeId = new ReportListHelper();
            return helper.GetAllMstNameByTypeId(reportListHelperMstTypeId.GetMstTypeIdListData(mstTypeId), orderby);
        }

        /// <summary>
        /// With ordinary columns present, recursion starts at key level 0 using the distinct values
        /// of the first key. Without them, the whole body collapses into a single summarised row.
        /// </summary>
        public List<DynamicReportDataObject> GroupingTheGivenListByUsingKeysAndValues(List<LandevelReportColumnsData> keysList, List<LandevelReportColumnsData> valuesList, string valueHeader, List<string> groupHeaderList)
        {
            List<DynamicReportDataObject> finalDataList = new List<DynamicReportDataObject>();
            if (keysList.Count > 0)
            {
                List<string> distincList = bodyDataSource.Select(x => x.GetResultOfMember(keysList[0].ColumnName).ToString()).Distinct().ToList();

                if (distincList != null && distincList.Count > 0)
                {
                    GetRec(bodyDataSource, distincList, keysList, 0, finalDataList, valuesList, valueHeader, groupHeaderList);
                }
            }
            else
            {
                List<DynamicReportDataObject> summDataList = GetFinalGroupByList(bodyDataSource, valuesList, keysList, valueHeader, groupHeaderList);
                if (summDataList != null && summDataList.Count > 0)
                {
                    finalDataList = summDataList;
                }
            }

            return finalDataList;
        }

        /// <summary>
        /// Walks the keys depth first: for each distinct value at level i it filters the rows, then
        /// either recurses into the next key with the values found in that subset or, at the last
        /// key, appends one summary row. For keys Region, City and rows (N,A), (N,B), (S,A), it
        /// produces rows N/A, N/B, S/A in that order. Only combinations present in the data appear.
        /// </summary>
        private void GetRec(List<DynamicReportDataObject> reportDataList, List<string> distincList, List<LandevelReportColumnsData> keysList, int i, List<DynamicReportDataObject> finalDataList, List<LandevelReportColumnsData> valuesList, string valueHeader, List<string> groupHeaderList)
        {
            foreach (var key1 in distincList)
            {
                List<DynamicReportDataObject> subList = reportDataList.Where(x => x.GetStringResultOfMember(keysList[i].ColumnName).Equals(key1)).ToList();

                if (keysList.Count() > i + 1)
                {
                    List<string> distincList2 = subList.Select(x => x.GetResultOfMember(keysList[i + 1].ColumnName).ToString()).Distinct().ToList();
                    int j = i + 1;
                    GetRec(subList, distincList2, keysList, j, finalDataList, valuesList, valueHeader, groupHeaderList);
                }
                else
                {
                    if (subList != null && subList.Count > 0)
                    {
                        // Every row in this subset shares the same value for each key, which is
                        // why GetFinalGroupByList can copy key values from its first row.
                        List<DynamicReportDataObject> summDataList = GetFinalGroupByList(subList, valuesList, keysList, valueHeader, groupHeaderList);
                        if (summDataList != null && summDataList.Count > 0)
                        {
                            finalDataList.AddRange(summDataList);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one row as a dictionary: key values, then one entry per header and value column,
        /// then optional totals. An empty or null subset gives an empty list. Dictionary.Add throws
        /// if two header and column pairs form the same key, for example through repeated headers.
        /// </summary>
        public List<DynamicReportDataObject> GetFinalGroupByList(List<DynamicReportDataObject> subList, List<LandevelReportColumnsData> valuesList, List<LandevelReportColumnsData> keysList, string valueHeader, List<string> groupHeaderList)
        {
            List<DynamicReportDataObject> resultList = new List<DynamicReportDataObject>();
            if (subList != null && subList.Count() > 0)
            {
                Dictionary<string, object> resultDictr = new Dictionary<string, object>();

                foreach (LandevelReportColumnsData key in keysList)
                {
                    resultDictr.Add(key.ColumnName, subList[0].GetResultOfMember(key.ColumnName));
                }

                foreach (var headerData in groupHeaderList)
                {
                    foreach (LandevelReportColumnsData value in valuesList)
                    {
                        if (value.DataType.Equals("String"))
                        {
                            string join = string.Empty;

                            // String value columns collect the distinct texts of rows whose
                            // key-column text equals this header and join them with ", ", e.g.
                            // "Red" and "Blue" give "Red, Blue"; when no row matches, the entry is
                            // an empty string.
                            List<string> selectedStrings = subList.Where(x => x.GetStringResultOfMember(valueHeader).Equals(headerData)).Select(x => x.GetStringResultOfMember(value.ColumnName)).Distinct().ToList();
                            if (selectedStrings != null && selectedStrings.Count > 0)
                            {
                                foreach (string str in selectedStrings)
                                {
                                    if (!string.IsNullOrEmpty(join))
                                    {
                                        join = join + ", " + str;
                                    }
                                    else
                                        join = str;
                                }
                            }

                            resultDictr.Add(headerData + value.ColumnName, join);
                        }
                        else
                            resultDictr.Add(headerData + value.ColumnName, subList.Where(x => x.GetStringResultOfMember(valueHeader).Equals(headerData)).Sum(x => x.GetDecimalResultOfMember(value.ColumnName)));
                    }
                }

                // Totals cover every non-string value column and sum over all rows of the subset,
                // whether or not their key value is among the headers.
                if (_reportData.reportAdvGroupKeyData.TotalSum.Equals(1))
                {
                    foreach (LandevelReportColumnsData value in valuesList)
                    {
                        if (value.DataType != "String")
                        {
                            resultDictr.Add("Total" + value.ColumnName, subList.Sum(x => x.GetDecimalResultOfMember(value.ColumnName)));
                        }
                    }
                }

                resultList.Add(new DynamicReportDataObject(resultDictr));
            }

            return resultList;
        }
    }
}
