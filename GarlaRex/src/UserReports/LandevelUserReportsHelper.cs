/*
 * Loads report definitions and per-role report settings from the database as XML, maps them into
 * report data objects, and drives the report configuration dialog, screen refresh and e-mailing of
 * exported files. Settings come from a stored procedure that is sent a ReportConfiguration request
 * carrying the menu item and user role. GetConfigurationData and GetReportFeaturesData walk the
 * reply's child elements by name and hand columns, group-by lists and conditions to
 * FillingReportColumnsList, GetKeysList, GetValuesList and GetConditionsDataList.
 * GetDynamicUserReportData reads a report's query, option columns, display columns, advanced
 * grouping and formatted-report layout, then sorts options and columns by Position. Mail goes from
 * SendingtheExportedFile through SendingExportingData to SendingMail, and the user role, user id
 * and refresh flag are shared through static LoginUserSession fields.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.PivotGrid;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Reflection;

namespace GarlaRex.UserReports
{
    /// <summary>
    /// The struct declares no fields, so every instance behaves the same and callers can create one
    /// with new wherever they need it; the only shared state it reads or writes is held in
    /// LoginUserSession.
    /// </summary>
    public struct LandevelUserReportsHelper
    {
        /// <summary>
        /// Fetches the settings for the menu item under the logged-in user's role and fills a new
        /// ReportFeaturesData. If the procedure returns null or an empty string, the object comes
        /// back with its default values. Unlike GetReportFeaturesData, this overload reads no
        /// ApplyAll, Options or ColorsData, and builds the colour columns from StandardColumns
        /// instead.
        /// </summary>
        public ReportFeaturesData GetConfigurationData(LandevelMenuItemData fmData)
        {
            ReportFeaturesData reportFeaturesData = new ReportFeaturesData();
            // The request is shaped as <ReportConfiguration><ReportConfigurationData
            // MenuItemId=".." UserRoleId=".."/></ReportConfiguration>, the same shape
            // GetConfigurationDataFromDB sends.
            XElement reqXEle = new XElement("ReportConfiguration", new XElement("ReportConfigurationData", new XAttribute("MenuItemId", fmData.MenuItemId), new XAttribute("UserRoleId", LoginUserSession._userRoleId)));
            string result = new DataConnHelper().GetResultFromDataBase(SPName.LandevelGetDataToConfigureReport.ToString(), reqXEle, TransType.Save.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                XElement dataXEle = XElement.Parse(result);
                // Only the reading of EnableMsgBox depends on the root being named
                // ReportConfiguration; the children below are walked whatever the root is called.
                if (dataXEle.Name.ToString().Equals("ReportConfiguration"))
                {
                    if (dataXEle.Attribute("EnableMsgBox") != null)
                        reportFeaturesData.EnableMsgBox = Convert.ToInt32(dataXEle.Attribute("EnableMsgBox").Value);
                }
                // Children are matched by exact, case-sensitive element name. Names not handled
                // below are skipped, and a later element with the same name overwrites what an
                // earlier one set.
                foreach (XElement ele in dataXEle.Elements())
                {
                    if (ele.Name.ToString().Equals("StandardColumns") && ele.HasElements)
                    {
                        XElement[] colsXEleArr = ele.Elements().ToArray();
                        // Keeps only the column elements that have a ColumnColor or RowColor
                        // child. For example, a column holding <ColumnColor/> is kept and a column
                        // with attributes only is dropped. Elements that already have a parent are
                        // copied, not moved, when placed under the new ColumnsData element, so ele
                        // itself is left intact.
                        XElement allColorCols = new XElement("ColumnsData", colsXEleArr.Where(x => (x.Element("ColumnColor") != null || x.Element("RowColor") != null) && x.HasElements));
                        LandevelReportColumnsData[] colsDataArr = FillingReportColumnsList(ele);
                        reportFeaturesData.configColumnsList = colsDataArr;
                        reportFeaturesData.configColumnsList = colsDataArr;
                        if (allColorCols != null) reportFeaturesData.AllColorColsXEle = allColorCols;
                    }
                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        // Reads the first FormulaColumn child of the root rather than ele, so the
                        // first such element is the one used. An empty FormulaColumn leaves
                        // FormulaEle as it was.
                        XElement formulaCols = dataXEle.Element("FormulaColumn");
                        if (formulaCols != null && formulaCols.HasElements)
                        {
                            reportFeaturesData.FormulaEle = formulaCols;
                        }
                    }
                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read. Each one replaces
                        // its list with the ColumnName values in document order.
                        foreach (XElement grpByEle in ele.Elements())
                        {
                            if (grpByEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                reportFeaturesData.keysList = GetKeysList(grpByEle).ToList();
                            }
                            else if (grpByEle.Name.ToString().Equals("GroupByValues"))
                            {
                                reportFeaturesData.valuesList = GetValuesList(grpByEle).ToList();
                            }
                        }
                    }
                    else if (ele.Name.ToString().Equals("Conditions"))
                    {
                        // Each Conditions element replaces conditionsList, so when there are
                        // several, only the last one counts.
                        reportFeaturesData.conditionsList = GetConditionsDataList(ele);
                    }
                }
            }
            return reportFeaturesData;
        }
        /// <summary>
        /// Maps a numeric pivot type to the Description attribute text on the matching DXPivotType
        /// member. It returns String.Empty when the member has no Description or when any step
        /// throws.
        /// </summary>
        public string GetPivotTypeEnumDescriptionByGivenId(int value)
        {
            try
            {
                Object obj = Enum.ToObject(typeof(DXPivotType), value);
                if (obj != null)
                {
                    // Enum.GetName returns null for an id that has no named member, and GetField
                    // then throws; the empty catch turns this into String.Empty. For example,
                    // (int)DXPivotType.RowFields yields that member's description, while an
                    // undefined id yields an empty string.
                    FieldInfo fi = Enum.ToObject(typeof(DXPivotType), value).GetType().GetField(Enum.GetName(typeof(DXPivotType), obj));
                    if (fi != null)
                    {
                        DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
                        if (attributes != null && attributes.Length > 0)
                        {
                            return attributes[0].Description;
                        }
                    }
                }
            }
            catch { }
            return String.Empty;
        }
        /// <summary>
        /// Builds one LandevelReportColumnsData per child element of columnsXEle, in document
        /// order. The array length is the child count, and an empty element gives an empty array.
        /// Every attribute is optional; when one is missing, the matching property keeps its
        /// default value.
        /// </summary>
        public LandevelReportColumnsData[] FillingReportColumnsList(XElement columnsXEle)
        {
            XElement[] colsXEleArr = columnsXEle.Elements().ToArray();
            XElement allColorCols = new XElement("ColumnsData");
            LandevelReportColumnsData[] colsDataArr = new LandevelReportColumnsData[colsXEleArr.Count()];
            for (int i = 0; i < colsXEleArr.Count(); i++)
            {
                colsDataArr[i] = new LandevelReportColumnsData();
                if (colsXEleArr[i].Attribute("RNo") != null)
                    colsDataArr[i].RNo = Convert.ToInt32(colsXEleArr[i].Attribute("RNo").Value);
                if (colsXEleArr[i].Attribute("ColumnName") != null)
                    colsDataArr[i].ColumnName = colsXEleArr[i].Attribute("ColumnName").Value;
                if (colsXEleArr[i].Attribute("Caption") != null)
                    colsDataArr[i].Caption = colsXEleArr[i].Attribute("Caption").Value;
                if (colsXEleArr[i].Attribute("DataType") != null)
                    colsDataArr[i].DataType = colsXEleArr[i].Attribute("DataType").Value;
                if (colsXEleArr[i].Attribute("Width") != null)
                    colsDataArr[i].Width = Convert.ToDouble(colsXEleArr[i].Attribute("Width").Value);
                if (colsXEleArr[i].Attribute("IsHidden") != null)
                    colsDataArr[i].IsHidden = Convert.ToInt32(colsXEleArr[i].Attribute("IsHidden").Value);
                if (colsXEleArr[i].Attribute("Total") != null)
                    colsDataArr[i].Total = Convert.ToInt32(colsXEleArr[i].Attribute("Total").Value);
                if (colsXEleArr[i].Attribute("GroupSum") != null)
                    colsDataArr[i].GroupSum = Convert.ToInt32(colsXEleArr[i].Attribute("GroupSum").Value);
                if (colsXEleArr[i].Attribute("GroupCount") != null)
                    colsDataArr[i].GroupCount = Convert.ToInt32(colsXEleArr[i].Attribute("GroupCount").Value);
                if (colsXEleArr[i].Attribute("TotalSum") != null)
                    colsDataArr[i].TotalSum = Convert.ToInt32(colsXEleArr[i].Attribute("TotalSum").Value);
                if (colsXEleArr[i].Attribute("TotalCount") != null)
                    colsDataArr[i].TotalCount = Convert.ToInt32(colsXEleArr[i].Attribute("TotalCount").Value);
                if (colsXEleArr[i].Attribute("PivotType") != null)
                {
                    // The id is kept together with its enum description in an MstType, so the
                    // pivot choice can be shown by name; an undefined id gets an empty
                    // description.
                    int pivotTypeId = Convert.ToInt32(colsXEleArr[i].Attribute("PivotType").Value);
                    colsDataArr[i].PivotTypeCMD = new MstType(pivotTypeId, GetPivotTypeEnumDescriptionByGivenId(pivotTypeId));
                }
                if (colsXEleArr[i].Attribute("TypeId") != null)
                    colsDataArr[i].TypeId = Convert.ToInt32(colsXEleArr[i].Attribute("TypeId").Value);
                if (colsXEleArr[i].Attribute("GroupAverage") != null)
                    colsDataArr[i].GroupAverage = Convert.ToInt32(colsXEleArr[i].Attribute("GroupAverage").Value);
                if (colsXEleArr[i].Attribute("GroupMax") != null)
                    colsDataArr[i].GroupMax = Convert.ToInt32(colsXEleArr[i].Attribute("GroupMax").Value);
                if (colsXEleArr[i].Attribute("GroupMin") != null)
                    colsDataArr[i].GroupMin = Convert.ToInt32(colsXEleArr[i].Attribute("GroupMin").Value);
                if (colsXEleArr[i].Attribute("TotalAverage") != null)
                    colsDataArr[i].TotalAverage = Convert.ToInt32(colsXEleArr[i].Attribute("TotalAverage").Value);
                if (colsXEleArr[i].Attribute("TotalMax") != null)
                    colsDataArr[i].TotalMax = Convert.ToInt32(colsXEleArr[i].Attribute("TotalMax").Value);
                if (colsXEleArr[i].Attribute("TotalMin") != null)
                    colsDataArr[i].TotalMin = Convert.ToInt32(colsXEleArr[i].Attribute("TotalMin").Value);
                // A column that has a ColumnColor or RowColor child keeps all of its child
                // elements in colorsColumnXEle, not only the colour ones.
                if ((colsXEleArr[i].Element("ColumnColor") != null || colsXEleArr[i].Element("RowColor") != null) && colsXEleArr[i].HasElements)
                {
                    if (colsXEleArr[i].HasElements)
                    {
                        colsDataArr[i].colorsColumnXEle = new List<XElement>();
                        colsDataArr[i].colorsColumnXEle.AddRange(colsXEleArr[i].Elements().ToList());
                        allColorCols.Add(colsXEleArr[i]);
                    }
                }
            }
            return colsDataArr;
        }
        /// <summary>
        /// Returns the ColumnName attribute of every child element, in document order. A child
        /// without ColumnName throws NullReferenceException, and this method does not catch it.
        /// </summary>
        private string[] GetKeysList(XElement element)
        {
            XElement[] xeleArr = element.Elements().ToArray();
            string[] keysArr = new string[xeleArr.Count()];
            for (int i = 0; i < keysArr.Count(); i++)
            {
                keysArr[i] = xeleArr[i].Attribute("ColumnName").Value;
            }
            return keysArr;
        }
        /// <summary>
        /// Works exactly as GetKeysList does, over the GroupByValues children.
        /// </summary>
        private string[] GetValuesList(XElement element)
        {
            XElement[] xeleArr = element.Elements().ToArray();
            string[] valsArr = new string[xeleArr.Count()];
            for (int i = 0; i < valsArr.Count(); i++)
            {
                valsArr[i] = xeleArr[i].Attribute("ColumnName").Value;
            }
            return valsArr;
        }
        /// <summary>
        /// Getting Conditions From the XML
        /// </summary>
        /// <param name="dataXEle"></param>
        /// <returns>CondData List</returns>
        private List<ReportConfigConditionsData> GetConditionsDataList(XElement dataXEle)
        {
            List<ReportConfigConditionsData> condDataList = new List<ReportConfigConditionsData>();
            // Only children named ConditionsData are read; others are ignored. The resulting list
            // keeps document order.
            foreach (XElement ele in dataXEle.Elements())
            {
                if (ele.Name.ToString().Equals("ConditionsData"))
                {
                    ReportConfigConditionsData condData = new ReportConfigConditionsData();
                    // An element with a NewConditionFormat attribute, whatever its value, is read
                    // in the formula format. Elements without that attribute are read in the
                    // BindingMember/Criteria/Value format.
                    if (ele.Attribute("NewConditionFormat") != null)
                    {
                        // The comparison is exact and case-sensitive, so "true" or "1" leaves
                        // NewConditionFormat false even though the formula format is still used.
                        if (ele.Attribute("NewConditionFormat").Value == "True") condData.NewConditionFormat = true;
                        if (ele.Attribute("Condition") != null)
                            condData.BindingMember = ele.Attribute("Condition").Value;
                        if (ele.Attribute("ConditionFormula") != null)
                            condData.Value = ele.Attribute("ConditionFormula").Value;
                        // A formula condition is kept only if both Condition and ConditionFormula
                        // are non-empty; for example, Condition="Qty" with no ConditionFormula is
                        // dropped.
                        if (!string.IsNullOrEmpty(condData.BindingMember) && !string.IsNullOrEmpty(condData.Value))
                            condDataList.Add(condData);
                    }
                    else
                    {
                        if (ele.Attribute("BindingMember") != null)
                            condData.BindingMember = ele.Attribute("BindingMember").Value;
                        if (ele.Attribute("Criteria") != null)
                            condData.Criteria = ele.Attribute("Criteria").Value;
                        if (ele.Attribute("Value") != null)
                            condData.Value = ele.Attribute("Value").Value;
                        // Here Value may be empty; a condition is dropped only when BindingMember
                        // or Criteria is missing or empty.
                        if (!string.IsNullOrEmpty(condData.BindingMember) && !string.IsNullOrEmpty(condData.Criteria))
                            condDataList.Add(condData);
                    }
                }
            }
            return condDataList;
        }
        /// <summary>
        /// Loads a report definition by menu item id. It looks in SystemReports first and in
        /// UserReports only when no SystemReports row exists. When neither has a row, the query
        /// returns nothing and a default LandevelUserReportData is returned. Options and columns
        /// are sorted by Position before returning.
        /// </summary>
        public LandevelUserReportData GetDynamicUserReportData(int menuItemId)
        {
            LandevelUserReportData reportData = new LandevelUserReportData();
            // The id is written into the batch as integer text. FOR XML RAW('UserReportsData')
            // with ROOT('UserReports') returns each matching row as a UserReportsData element
            // under a UserReports root, which is the shape the loop below walks.
            string qry = @"declare @menuItemId int set @menuItemId = " + menuItemId.ToString() + @" 
if exists(Select MenuItemId from dbo.SystemReports where MenuItemId = @menuItemId)
begin
Select * from dbo.SystemReports where MenuItemId = @menuItemId
for XML raw('UserReportsData'), root('UserReports')
end
else if exists(Select MenuItemId from dbo.UserReports where MenuItemId = @menuItemId)
begin
Select * from dbo.UserReports where MenuItemId = @menuItemId
for XML raw('UserReportsData'), root('UserReports')
end ";
            string result = new GetDataBaseResultHelper().GetResultFromDB(qry);
            if (!string.IsNullOrEmpty(result))
            {
                XElement primaryData = XElement.Parse(result);
                // Each row element overwrites MenuItem, SubModule and Position, so with several
                // rows the last one wins for these fields, while the option and column lists keep
                // adding items from every row.
                foreach (XElement mainData in primaryData.Elements())
                {
                    // MenuItemId, MenuItemName, SubModule and Position are required. A missing one
                    // throws NullReferenceException, which this method does not catch.
                    reportData.MenuItem.Id = Convert.ToInt64(mainData.Attribute("MenuItemId").Value);
                    reportData.MenuItem.Name = mainData.Attribute("MenuItemName").Value;
                    reportData.SubModule.Id = Convert.ToInt32(mainData.Attribute("SubModule").Value);
                    reportData.Position = Convert.ToInt32(mainData.Attribute("Position").Value);
                    foreach (XElement data in mainData.Elements())
                    {
                        if (data.Name.ToString().Equals("Query"))
                        {
                            // Each child of Query may set Query, UseSP and SPName; a later child
                            // overwrites values set by an earlier one.
                            foreach (XElement ele in data.Elements())
                            {
                                if (ele.Attribute("Query") != null) reportData.Query = ele.Attribute("Query").Value;
                                if (ele.Attribute("UseSP") != null) reportData.UseSP
                                = Convert.ToInt32(ele.Attribute("UseSP").Value);
                                if (ele.Attribute("SPName") != null) reportData.SPName = ele.Attribute("SPName").Value;
                            }
                        }
                        else if (data.Name.ToString().Equals("ReportOptions"))
                        {
                            // Only ReportOptionsData children are read. ColumnName, Caption,
                            // DataType, Position and TypeId must be present; the rest are
                            // optional.
                            foreach (XElement ele in data.Elements("ReportOptionsData"))
                            {
                                LandevelReportColumnsData reportColumnData = new LandevelReportColumnsData();
                                reportColumnData.ColumnName = ele.Attribute("ColumnName").Value;
                                reportColumnData.Caption = ele.Attribute("Caption").Value;
                                reportColumnData.DataType = ele.Attribute("DataType").Value;
                                reportColumnData.Position = Convert.ToInt32(ele.Attribute("Position").Value);
                                reportColumnData.MstType.Id = Convert.ToInt32(ele.Attribute("TypeId").Value);
                                if (ele.Attribute("CustomReportOpt") != null) reportColumnData.CustomReportOpt = Convert.ToInt32(ele.Attribute("CustomReportOpt").Value);
                                if (ele.Attribute("MultiSelection") != null) reportColumnData.MultiSelection = Convert.ToInt32(ele.Attribute("MultiSelection").Value);
                                if (ele.Attribute("OrderBy") != null) reportColumnData.Orderby = ele.Attribute("OrderBy").Value;
                                if (ele.Attribute("Width") != null) reportColumnData.Width = Convert.ToDouble(ele.Attribute("Width").Value);
                                reportData.reportOptionsList.Add(reportColumnData);
                            }
                        }
                        else if (data.Name.ToString().Equals("ReportColumns"))
                        {
                            // Report columns sit two levels down, under ReportColumns and then its
                            // children. Each inner element is sorted by name into
                            // ReportColumnsData, AdvGrouping or FormattedReports.
                            foreach (XElement dataEle in data.Elements())
                            {
                                foreach (XElement ele in dataEle.Elements())
                                {
                                    if (ele.Name.ToString().Equals("ReportColumnsData"))
                                    {
                                        LandevelReportColumnsData reportColumnData = new LandevelReportColumnsData();
                                        reportColumnData.ColumnName = ele.Attribute("ColumnName").Value;
                                        reportColumnData.Caption = ele.Attribute("Caption").Value;
                                        reportColumnData.DataType = ele.Attribute("DataType").Value;
                                        // The DataType text is compared with the enum member
                                        // names, case-sensitively. For String and Date columns,
                                        // Total, GroupSum and TotalSum are set to 1.
                                        if (reportColumnData.DataType.Equals(LandevelDataTypes.String.ToString())
                                            || reportColumnData.DataType.Equals(LandevelDataTypes.Date.ToString()))
                                        {
                                            reportColumnData.Total = 1;
                                            reportColumnData.GroupSum = 1;
                                            reportColumnData.TotalSum = 1;
                                        }
                                        reportColumnData.Position = Convert.ToInt32(ele.Attribute("Position").Value);
                                        // A column without Width gets 100.
                                        if (ele.Attribute("Width") != null)
                                            reportColumnData.Width = Convert.ToDouble(ele.Attribute("Width").Value);
                                        else
                                            reportColumnData.Width = 100;
                                        // In this XML the hidden flag is named Hide; the
                                        // configuration XML read by FillingReportColumnsList names
                                        // it IsHidden.
                                        if (ele.Attribute("Hide") != null) reportColumnData.IsHidden = Convert.ToInt32(ele.Attribute("Hide").Value);
                                        // An explicit PivotType attribute wins. Without one, the
                                        // pivot area is chosen by exact, case-sensitive column
                                        // name.
                                        if (ele.Attribute("PivotType") != null)
                                        {
                                            int pivotTypeId = Convert.ToInt32(ele.Attribute("PivotType").Value);
                                            reportColumnData.PivotTypeCMD = new MstType(pivotTypeId, GetPivotTypeEnumDescriptionByGivenId(pivotTypeId));
                                        }
                                        else
                                        {
                                            // Branch, BranchId and Date go to row fields; Product
                                            // and ProductId to column fields; Qty and Gross to
                                            // summary fields; every other name to filter fields.
                                            // For example, "ProductName" is not an exact match for
                                            // "Product", so it becomes a filter field.
                                            if (reportColumnData.ColumnName.Equals("Branch") || reportColumnData.ColumnName.Equals("BranchId") || reportColumnData.ColumnName.Equals("Date"))
                                            {
                                                int pivotTypeId = (int)DXPivotType.RowFields; //Row
                                                reportColumnData.PivotTypeCMD = new MstType(pivotTypeId, GetPivotTypeEnumDescriptionByGivenId(pivotTypeId));
                                            }
                                            else if (reportColumnData.ColumnName.Equals("Product") || reportColumnData.ColumnName.Equals("ProductId"))
                                            {
                                                int pivotTypeId = (int)DXPivotType.ColumnFields; //Column
                                                reportColumnData.PivotTypeCMD = new MstType(pivotTypeId, GetPivotTypeEnumDescriptionByGivenId(pivotTypeId));
                                            }
                                            else if (reportColumnData.ColumnName.Equals("Qty") || reportColumnData.ColumnName.Equals("Gross"))
                                            {
                                                int pivotTypeId = (int)DXPivotType.SummaryFields; //Data
                                                reportColumnData.PivotTypeCMD = new MstType(pivotTypeId, GetPivotTypeEnumDescriptionByGivenId(pivotTypeId));
                                            }
                                            else
                                            {
                                                int pivotTypeId = (int)DXPivotType.FilterFields; //Filter
                                                reportColumnData.PivotTypeCMD = new MstType(pivotTypeId, GetPivotTypeEnumDescriptionByGivenId(pivotTypeId));
                                            }
                                        }
                                        reportData.reportColumnsList.Add(reportColumnData);
                                    }
                                    else if (ele.Name.ToString().Equals("AdvGrouping"))
                                    {
                                        foreach (XElement elem in ele.Elements())
                                        {
                                            if (elem.Name.ToString().Equals("AdvGroupingKey"))
                                            {
                                                foreach (XElement subElem in elem.Elements())
                                                {
                                                    // A new key object is created for each
                                                    // AdvGroupingKey child, so only the last child's
                                                    // Key, IsOption, RequiredTotal and TotalCaption
                                                    // remain. All four attributes are required.
                                                    reportData.reportAdvGroupKeyData = new LandevelReportAdvGroupingData();
                                                    reportData.reportAdvGroupKeyData.ColumnName = subElem.Attribute("Key").Value;
                                                    reportData.reportAdvGroupKeyData.IsOption = Convert.ToInt32(subElem.Attribute("IsOption").Value);
                                                    reportData.reportAdvGroupKeyData.TotalSum = Convert.ToInt32(subElem.Attribute("RequiredTotal").Value);
                                                    reportData.reportAdvGroupKeyData.TotalCaption = subElem.Attribute("TotalCaption").Value;
                                                }
                                            }
                                            else if (elem.Name.ToString().Equals("AdvGroupingValue"))
                                            {
                                                foreach (XElement subElem in elem.Elements())
                                                {
                                                    // Unlike the key, every AdvGroupingValue child is
                                                    // appended to reportAdvGroupValueList; Value and
                                                    // TotalSum are required.
                                                    LandevelReportAdvGroupingData valGroupData = new LandevelReportAdvGroupingData();
                                                    valGroupData.ColumnName = subElem.Attribute("Value").Value;
                                                    valGroupData.TotalSum = Convert.ToInt32(subElem.Attribute("TotalSum").Value);
                                                    reportData.reportAdvGroupValueList.Add(valGroupData);
                                                }
                                            }
                                        }
                                    }
                                    else if (ele.Name.ToString().Equals("FormattedReports"))
                                    {
                                        foreach (XElement elem in ele.Elements())
                                        {
                                            if (elem.Name.ToString().Equals("FilePathData"))
                                            {
                                                reportData._formattedReportViewModel.headerData.FilePath = elem.Attribute("FilePath").Value;                                            }
                                            else if (elem.Name.ToString().Equals("SheetDetails"))
                                            {
                                                // The list is cleared before it is filled, so
                                                // whatever it held before is discarded and a later
                                                // SheetDetails element replaces an earlier one.
                                                reportData._formattedReportViewModel.dgSheetDetailsList.Clear();
                                                foreach (XElement subElem in elem.Elements())
                                                {
                                                    LandevelFormattingReportsData formdata = new LandevelFormattingReportsData();
                                                    formdata.SheetName = subElem.Attribute("SheetName").Value;
                                                    formdata.Caption = subElem.Attribute("Caption").Value;
                                                    reportData._formattedReportViewModel.dgSheetDetailsList.Add(formdata);
                                                }
                                            }
                                            else if (elem.Name.ToString().Equals("FormattedReportColumns"))
                                            {
                                                // It is cleared in the same way as the sheet list.
                                                // Each column needs ColumnName, Caption, DataType,
                                                // SheetName, Address and Query, or a
                                                // NullReferenceException is thrown.
                                                reportData._formattedReportViewModel.dgReportColumnslist.Clear();
                                                foreach (XElement subElem in elem.Elements())
                                                {
                                                    LandevelFormattingReportsData subFormdata = new LandevelFormattingReportsData();
                                                    subFormdata.ColumnName = subElem.Attribute("ColumnName").Value;
                                                    subFormdata.Caption = subElem.Attribute("Caption").Value;
                                                    subFormdata.DataType = subElem.Attribute("DataType").Value;
                                                    subFormdata.SheetName = subElem.Attribute("SheetName").Value;
                                                    subFormdata.Address = subElem.Attribute("Address").Value;
                                                    subFormdata.Query = subElem.Attribute("Query").Value;
                                                    reportData._formattedReportViewModel.dgReportColumnslist.Add(subFormdata);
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
            // OrderBy is stable, so options and columns with equal Position keep the order they
            // had in the XML.
            if (reportData.reportOptionsList != null && reportData.reportOptionsList.Count() > 0)
                reportData.reportOptionsList = reportData.reportOptionsList.OrderBy(x => x.Position).ToList();
            if (reportData.reportColumnsList != null && reportData.reportColumnsList.Count() > 0)
                reportData.reportColumnsList = reportData.reportColumnsList.OrderBy(x => x.Position).ToList();
            return reportData;
        }
        /// <summary>
        /// Opens the configuration control as a modal window for the report. Only when the user
        /// saved does it reload the menu item's screen, with LoginUserSession.refreshClicked raised
        /// for the length of that reload.
        /// </summary>
        public void ReportConfigurationProcess(LandevelUserReportData reportData, LandevelMenuItemData fmData)
        {
            LandevelV2ReportConfigurationUC reportConfigUC = new LandevelV2ReportConfigurationUC();
            // The default values for the menu item are assigned before the report's current
            // settings are loaded into the control.
            reportConfigUC.AssignDefaultValues(fmData);
            reportConfigUC.GettingConfigurationValuesOfSelectedDynamicReport(reportData);
            // For any user whose id is not 1, the role selector and the apply-all checkbox are
            // disabled before the window opens.
            if (LoginUserSession._userId != 1) { reportConfigUC.comboUserRole.IsEnabled = false; }
            if (LoginUserSession._userId != 1) { reportConfigUC.chbxApplyAll.IsEnabled = false; }
            CustomWindow wind = new CustomWindow(reportConfigUC, string.Empty, "Close", "Report Configuration");
            wind.Title = "Report Configuration";
            wind.Height = 1000.0; wind.Width = 1250.0;
            // ShowDialog blocks until the window closes, so saveClicked is read only after the
            // user has finished with the control.
            wind.ShowDialog();
            if (reportConfigUC.saveClicked)
            {
                LoginUserSession.refreshClicked = true;
                new MainWindowPanelHelper().AssignScreenToContentPanel(fmData.MenuItemId);
            }
            // The flag is reset whether or not a save happened. If the reload throws, this line is
            // not reached.
            LoginUserSession.refreshClicked = false;
        }
        /// <summary>
        /// Reloads the menu item's screen with LoginUserSession.refreshClicked set to true during
        /// the call and reset to false afterward.
        /// </summary>
        public void RefreshProcess(LandevelMenuItemData _fmData)
        {
            LoginUserSession.refreshClicked = true;
            new MainWindowPanelHelper().AssignScreenToContentPanel(_fmData.MenuItemId);
            LoginUserSession.refreshClicked = false;
        }
        /// <summary>
        /// Asks the mailing procedure for the mail settings of this menu item and the current user.
        /// When nothing comes back, it asks again with MenuItemId 0. When that also returns
        /// nothing, it tells the user to check the e-mail configuration. Success is reported to the
        /// user by the message box in SendingExportingData.
        /// </summary>
        public bool SendingtheExportedFile(string filePath, int _menuItemId)
        {
            XElement reqXEle = new XElement("MailData",
                new XElement("Mail",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("UserId", LoginUserSession._userId)));
            string result = new DataConnHelper().GetResultFromDataBase(SPName.LandevelMailingViaMenuItem.ToString(), reqXEle, TransType.Insert.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                SendingExportingData(filePath, result);
            }
            else
            {
                // The second request differs from the first only in MenuItemId being 0.
                XElement reqXEle1 = new XElement("MailData",
                    new XElement("Mail",
                    new XAttribute("MenuItemId", 0),
                    new XAttribute("UserId", LoginUserSession._userId)));
                string result1 = new DataConnHelper().GetResultFromDataBase(SPName.LandevelMailingViaMenuItem.ToString(), reqXEle1, TransType.Insert.ToString());
                if (!string.IsNullOrEmpty(result1))
                {
                    SendingExportingData(filePath, result1);
                }
                else
                {
                    new CustomMessageBox(MessageType.Tick, "Please Check the EMAIL Configuration.").ShowDialog();
                }
            }
            return false;
        }
        /// <summary>
        /// Tries each child element of the settings XML in order, with the file path added as a
        /// Path attribute. The first child that sends stops the loop and shows a success message.
        /// When every child fails, it returns false without a message of its own; SendingMail has
        /// already shown the reason for each failure.
        /// </summary>
        private bool SendingExportingData(string filePath, string result)
        {
            XElement reqDataXEle = XElement.Parse(result);
            foreach (XElement xele in reqDataXEle.Elements())
            {
                // SendingMail reads the attachment from Path, so the attribute must be added
                // before the call.
                xele.Add(new XAttribute("Path", filePath));
                if (EmailReportData(xele))
                {
                    new CustomMessageBox(MessageType.Tick, "Mail Sent successfully.").ShowDialog();
                    return true;
                }
            }
            return false;
        }
        private bool EmailReportData(XElement xele)
        {
            return SendingMail(xele);
        }
        /// <summary>
        /// Sends one mail described by the attributes of xEle, attaching the single file named by
        /// Path. It returns true only when EmailHelper.SendingMail finishes without throwing.
        /// </summary>
        public bool SendingMail(XElement xEle)
        {
            try
            {
                // Every attribute from SMTP to Path must be present. A missing one throws
                // NullReferenceException, and a non-numeric PortNo throws FormatException; both
                // are caught below.
                string smtp = xEle.Attribute("SMTP").Value;
                int portno = Convert.ToInt32(xEle.Attribute("PortNo").Value);
                string frommail = xEle.Attribute("FromMail").Value;
                string password = xEle.Attribute("Password").Value;
                string tomails = xEle.Attribute("ToMail").Value;
                string cc = xEle.Attribute("Cc").Value;
                string bcc = xEle.Attribute("Bcc").Value;
                string subject = xEle.Attribute("Subject").Value;
                string body = xEle.Attribute("Body").Value;
                string path = xEle.Attribute("Path").Value;
                List<string> attachmentPaths = new List<string>();
                attachmentPaths.Add(path);
                // An empty ToMail shows a prompt and returns false without trying to send; Cc and
                // Bcc may be empty.
                if (!string.IsNullOrEmpty(tomails))
                {
                    new EmailHelper().SendingMail(smtp, portno, frommail, password, tomails, cc, bcc, subject, body, attachmentPaths);
                    return true;
                }
                else
                {
                    new CustomMessageBox(MessageType.Information, "Please Enter ToMailId").ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one thrown inside EmailHelper, is shown to the user as
                // its message text and turned into a false result.
                new CustomMessageBox(MessageType.Information, ex.Message).ShowDialog();
            } return false;
        }

        /// <summary>
        /// Overload that loads the settings for a menu item under the logged-in role and merges
        /// them with the caller's report options through GetReportFeaturesData.
        /// </summary>
        public ReportFeaturesData GetConfigurationData(int menuItemId, List<LandevelReportColumnsData> reportOptionsList)
        {
            ReportFeaturesData reportFeaturesData = new ReportFeaturesData();
            XElement dataXEle = GetConfigurationDataFromDB(menuItemId, LoginUserSession._userRoleId);
            reportFeaturesData = GetReportFeaturesData(dataXEle, reportFeaturesData, reportOptionsList);
            return reportFeaturesData;
        }
        /// <summary>
        /// Returns the procedure's reply parsed as XML, or an empty element named Data when the
        /// reply is null or empty. GetReportFeaturesData finds no ReportConfiguration root and no
        /// children in Data, so the features keep their defaults.
        /// </summary>
        public XElement GetConfigurationDataFromDB(int menuItemId, long userRoleId)
        {
            XElement dataXEle = new XElement("Data");
            string result = string.Empty;
            XElement reqXEle = new XElement("ReportConfiguration", new XElement("ReportConfigurationData", new XAttribute("MenuItemId", menuItemId), new XAttribute("UserRoleId", userRoleId)));
            result = new DataConnHelper().GetResultFromDataBase(SPName.LandevelGetDataToConfigureReport.ToString(), reqXEle, TransType.Save.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                dataXEle = XElement.Parse(result);
            }
            return dataXEle;
        }
        /// <summary>
        /// Fills featuresData from a configuration element and returns it. It reads the same
        /// sections as the first GetConfigurationData, plus ApplyAll, Options and ColorsData.
        /// Colour columns here come only from a ColorsData element.
        /// </summary>
        public ReportFeaturesData GetReportFeaturesData(XElement dataXEle, ReportFeaturesData featuresData, List<LandevelReportColumnsData> reportOptionsList)
        {
            if (dataXEle.Name.ToString().Equals("ReportConfiguration"))
            {
                if (dataXEle.Attribute("EnableMsgBox") != null)
                    featuresData.EnableMsgBox = Convert.ToInt32(dataXEle.Attribute("EnableMsgBox").Value);
                if (dataXEle.Attribute("ApplyAll") != null)
                    featuresData.ApplyAll = Convert.ToInt32(dataXEle.Attribute("ApplyAll").Value);
            }
            foreach (XElement ele in dataXEle.Elements())
            {
                if (ele.Name.ToString().Equals("StandardColumns") && ele.HasElements)
                {
                    LandevelReportColumnsData[] reportColumnData = FillingReportColumnsList(ele);
                    // OrderBy is stable, so columns with equal Position stay in document order.
                    if (reportColumnData != null && reportColumnData.Count() > 0)
                        featuresData.configColumnsList = reportColumnData.OrderBy(x => x.Position).ToArray();
                }
                else if (ele.Name.ToString().Equals("Options") && ele.HasElements)
                {
                    List<LandevelReportColumnsData> colsDataArr = new List<LandevelReportColumnsData>();
                    // The result follows reportOptionsList: one entry per option, in the same
                    // order. Option elements whose ColumnName matches no option are ignored, and
                    // reportOptionsList must not be null when an Options element is present.
                    for (int i = 0; i < reportOptionsList.Count; i++)
                    {
                        // Every child of Options must carry ColumnName, or Where throws
                        // NullReferenceException. When several children share a name, only the
                        // first is applied.
                        List<XElement> optionColEle = ele.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(reportOptionsList[i].ColumnName)).ToList();
                        if (optionColEle != null && optionColEle.Count > 0)
                        {
                            LandevelReportColumnsData repOptColData = reportOptionsList[i];
                            // Only Caption, Position, Width and IsHidden are overridden, each only
                            // when present. For example, an option saved with Caption="Branch
                            // Name" keeps its other properties from the report definition.
                            if (optionColEle[0].Attribute("Caption") != null)
                                repOptColData.Caption = optionColEle[0].Attribute("Caption").Value;
                            if (optionColEle[0].Attribute("Position") != null)
                                repOptColData.Position = Convert.ToInt32(optionColEle[0].Attribute("Position").Value);
                            if (optionColEle[0].Attribute("Width") != null)
                                repOptColData.Width = Convert.ToDouble(optionColEle[0].Attribute("Width").Value);
                            if (optionColEle[0].Attribute("IsHidden") != null)
                                repOptColData.IsHidden = Convert.ToInt32(optionColEle[0].Attribute("IsHidden").Value);
                            colsDataArr.Add(repOptColData);
                        }
                        else
                        {
                            // An option with no saved settings is passed through unchanged.
                            LandevelReportColumnsData repOptColData = reportOptionsList[i];
                            colsDataArr.Add(repOptColData);
                        }
                    }
                    featuresData.configOptionsList = colsDataArr.ToArray();
                }
                else if (ele.Name.ToString().Equals("FormulaColumn"))
                {
                    // As in the first overload, the first FormulaColumn child of the root is used,
                    // and only if it has child elements.
                    XElement formulaCols = dataXEle.Element("FormulaColumn");
                    if (formulaCols != null && formulaCols.HasElements)
                    {
                        featuresData.FormulaEle = formulaCols;
                    }
                }
                else if (ele.Name.ToString().Equals("ColorsData"))
                {
                    // The first ColorsData child of the root is taken as a whole for
                    // AllColorColsXEle, and only when it has child elements.
                    XElement allColorCols = dataXEle.Element("ColorsData");
                    if (allColorCols != null && allColorCols.HasElements)
                    {
                        featuresData.AllColorColsXEle = allColorCols;
                    }
                }
                else if (ele.Name.ToString().Equals("GroupByData"))
                {
                    // Each GroupByKeys or GroupByValues child replaces its list with the
                    // ColumnName values in document order.
                    foreach (XElement grpByEle in ele.Elements())
                    {
                        if (grpByEle.Name.ToString().Equals("GroupByKeys"))
                        {
                            featuresData.keysList = GetKeysList(grpByEle).ToList();
                        }
                        else if (grpByEle.Name.ToString().Equals("GroupByValues"))
                        {
                            featuresData.valuesList = GetValuesList(grpByEle).ToList();
                        }
                    }
                }
                else if (ele.Name.ToString().Equals("Conditions"))
                {
                    featuresData.conditionsList = GetConditionsDataList(ele);
                }
            }
            return featuresData;
        }
    }
}
