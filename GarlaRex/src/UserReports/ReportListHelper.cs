/*
 * Builds the data behind the report screens: lists of master records, report parameter values and
 * a few report-related database lookups. A numeric type id is first resolved to a comma-separated
 * list of master type ids, either the type itself or the members of a type group. That list is
 * placed in `TypeId IN (...)` queries. Those queries return `for xml raw` results, which the
 * Prepare methods parse into lists. For custom reports built on stored procedures, the procedure's
 * parameters are read from `sys.parameters`. Each parameter then gets a value from the user's
 * report options through `GetValueByType`. The values are passed as a literal argument string
 * together with a name/type-to-value dictionary. The struct holds no state: each call creates its
 * own database helpers, so methods can be called in any order.
 */
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace GarlaRex.UserReports
{
    /// <summary>
    /// Has no fields, so any default or fresh instance behaves the same. Nested calls simply create
    /// a new `ReportListHelper()`.
    /// </summary>
    public struct ReportListHelper
    {
        #region "Methods"

        /// <summary>
        /// Returns the active, non-group masters for a type or type group. An empty list is
        /// returned when the type id resolves to no master types. Branch is the one type not read
        /// from the Mst table: it comes from the configuration helper's list of branches for the
        /// current user, so only branches that user may see are offered.
        /// </summary>
        public List<CommonMstData> GetMastersByTypeIds(int typeId, string orderby)
        {
            List<CommonMstData> mstList = new List<CommonMstData>();
            string mstTypeId = GetMstTypeIdListData(typeId);
            if (!string.IsNullOrEmpty(mstTypeId))
            {
                // The comparison uses the caller's raw `typeId`, not the resolved id list. This
                // means only a request for the Branch type itself takes the per-user path.
                if (typeId.Equals(Convert.ToInt32(MstTypeId.Branch)))
                {
                    ConfigurationHelper confHelper = new ConfigurationHelper();
                    mstList = confHelper.GetUserWiseBranchesListInCommonMstDataFormat();
                }
                else
                    mstList = GetAllCommonMstDataByTypeId(mstTypeId, orderby);
            }
            return mstList;
        }

        /// <summary>
        /// Search variant for report selection combos. `strName` goes into a SQL `LIKE` after its
        /// quotes are doubled, but no wildcards are added, so the caller must supply any `%` or
        /// `_`. The result is capped at 50 rows.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetMastersByTypeIds(MstType typeId, string strName, string orderby)
        {
            List<ReportSelectionCommonMstData> mstList = new List<ReportSelectionCommonMstData>();
            string mstTypeId = GetMstTypeIdListData(Convert.ToInt32(typeId.Id));
            if (!string.IsNullOrEmpty(mstTypeId))
            {
                mstList = GetTop50ReportCommonMstDataByTypeId(mstTypeId, strName, orderby);
            }
            return mstList;
        }

        /// <summary>
        /// Copies Id and Name of each item into the report selection type, keeping the order. A
        /// null or empty input gives an empty list, not null.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetMastersByTypeIds(List<CommonMstData> list)
        {
            List<ReportSelectionCommonMstData> mstList = new List<ReportSelectionCommonMstData>();
            if (list != null && list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    ReportSelectionCommonMstData cmstData = new ReportSelectionCommonMstData(list[i].Id, list[i].Name);
                    mstList.Add(cmstData);
                }
            }
            return mstList;
        }

        /// <summary>
        /// Runs any query the caller passes and parses its result as master XML. The query must
        /// therefore return `&lt;Mst&gt;&lt;MstData MstId=".." Name=".."/&gt;...&lt;/Mst&gt;`, as
        /// the `for xml raw('MstData'), root('Mst')` queries in this struct do. An empty query
        /// skips the database and returns an empty list.
        /// </summary>
        public List<CommonMstData> GetMstList(string query)
        {
            List<CommonMstData> mstList = new List<CommonMstData>();
            if (!string.IsNullOrEmpty(query))
            {
                string xml = new GetDataBaseResultHelper().GetResultFromDB(query);
                mstList = PrepareMasterList(xml);
            }
            return mstList;
        }

        /// <summary>
        /// Joins the resolved master type ids with commas, with no spaces. For example, ids 3 and 7
        /// give "3,7", which is ready to drop into `TypeId IN ( ... )`. Returns an empty string
        /// when nothing resolves, and callers test for that before building a query.
        /// </summary>
        public string GetMstTypeIdListData(int typeId)
        {
            string mstType = string.Empty;
            List<MstType> MstTypeIds = GetMstTypeIdsList(typeId);
            if (MstTypeIds != null && MstTypeIds.Count() > 0)
            {
                foreach (MstType mstTyedId in MstTypeIds)
                {
                    if (string.IsNullOrEmpty(mstType))
                        mstType = mstTyedId.Id.ToString();
                    else
                        mstType = mstType + "," + mstTyedId.Id.ToString();
                }
            }
            return mstType;
        }
        /// <summary>
        /// Active, non-group masters of the given type ids. The default sort is by Name. `mstType`
        /// and `orderbyValue` are placed into the SQL text as they are, so they must already be a
        /// valid id list and a valid ORDER BY expression.
        /// </summary>
        private List<CommonMstData> GetAllCommonMstDataByTypeId(string mstType, string orderbyValue)
        {
            if (string.IsNullOrEmpty(orderbyValue))
                orderbyValue = "Name";
            // `GroupId = 0` keeps plain masters and leaves out group records. `Inactive != 1`
            // drops inactive ones.
            string query = "select * from dbo.Mst where TypeId IN ( " + mstType + ") and GroupId = 0 and Inactive != 1" +
                " order by " + orderbyValue + " for xml raw('MstData'), root('Mst')";
            string xml = new GetDataBaseResultHelper().GetResultFromDB(query);
            return PrepareMasterList(xml);
        }

        /// <summary>
        /// Same filter as `GetAllCommonMstDataByTypeId`, but selects and returns only the names.
        /// </summary>
        public List<string> GetAllMstNameByTypeId(string mstType, string orderbyValue)
        {
            if (string.IsNullOrEmpty(orderbyValue))
                orderbyValue = "Name";
            string query = "select Name from dbo.Mst where TypeId IN ( " + mstType + ") and GroupId = 0 and Inactive != 1" +
                " order by " + orderbyValue + " for xml raw('MstData'), root('Mst')";
            string xml = new GetDataBaseResultHelper().GetResultFromDB(query);
            return PrepareMasterNameList(xml);
        }
        /// <summary>
        /// Builds the combo search query. `top(50)` is applied after the ORDER BY, so the first 50
        /// rows by the chosen order are returned.
        /// </summary>
        private List<ReportSelectionCommonMstData> GetTop50ReportCommonMstDataByTypeId(string mstType, string strName, string orderbyValue)
        {
            if (string.IsNullOrEmpty(orderbyValue))
                orderbyValue = "Name";
            string query = "select top(50)* from dbo.Mst where TypeId IN ( " + mstType + ") and GroupId = 0  and Inactive != 1 and Name like ('" + EscapeSqlLiteral(strName) + "') order by " + orderbyValue + " for xml raw('MstData'), root('Mst')";
            string xml = new GetDataBaseResultHelper().GetResultFromDB(query);
            return PrepareReportMasterList(xml);
        }

        /// <summary>
        /// Parses master XML into selection items. Every row element must carry both MstId and Name
        /// attributes. `XElement.Attribute` returns null for a missing one, so `.Value` would
        /// throw. A MstId that is not numeric makes `Convert.ToInt64` throw.
        /// </summary>
        private List<ReportSelectionCommonMstData> PrepareReportMasterList(string result)
        {
            List<ReportSelectionCommonMstData> list = new List<ReportSelectionCommonMstData>();
            if (!string.IsNullOrEmpty(result))
            {
                XElement root = XElement.Parse(result);
                foreach (XElement res in root.Elements())
                {
                    ReportSelectionCommonMstData cmstData = new ReportSelectionCommonMstData();
                    cmstData.Id = Convert.ToInt64(res.Attribute("MstId").Value);
                    cmstData.Name = res.Attribute("Name").Value;
                    list.Add(cmstData);
                }
            }
            return list;
        }

        /// <summary>
        /// Same parsing as `PrepareReportMasterList`, with the same MstId/Name attribute
        /// requirement, but producing `CommonMstData`. An empty or null result gives an empty list
        /// without parsing.
        /// </summary>
        private List<CommonMstData> PrepareMasterList(string result)
        {
            List<CommonMstData> list = new List<CommonMstData>();
            if (!string.IsNullOrEmpty(result))
            {
                XElement root = XElement.Parse(result);
                foreach (XElement res in root.Elements())
                {
                    CommonMstData cmstData = new CommonMstData();
                    cmstData.Id = Convert.ToInt64(res.Attribute("MstId").Value);
                    cmstData.Name = res.Attribute("Name").Value;
                    list.Add(cmstData);
                }
            }
            return list;
        }

        /// <summary>
        /// Reads only the Name attribute of each row into a list of strings, in the order the query
        /// returned them.
        /// </summary>
        private List<string> PrepareMasterNameList(string result)
        {
            List<string> list = new List<string>();
            if (!string.IsNullOrEmpty(result))
            {
                XElement root = XElement.Parse(result);
                foreach (XElement res in root.Elements())
                {
                    list.Add(res.Attribute("Name").Value);
                }
            }
            return list;
        }

        /// <summary>
        /// Resolves an id either as a single master type or as a type group. The SQL `if exists`
        /// checks `dbo.MstType` first and falls back to `dbo.MstTypeGroups` only when no type has
        /// that id. So if an id exists in both tables, the type wins.
        /// </summary>
        private List<MstType> GetMstTypeIdsList(int typeId)
        {
            List<MstType> TypeIdsList = new List<MstType>();

            // The two branches use different row element names, MstTypeData and MstTypeGroupsData.
            // The loop below relies on those names to tell which table answered.
            string query = " if exists (Select * from dbo.MstType Where TypeId = " + typeId.ToString() + " ) " +
                "select * From dbo.MstType where TypeId = " + typeId.ToString() + " for xml raw('MstTypeData'), Root('MstType')" +
                "else select * from dbo.MstTypeGroups Where  MstTypeGroupId =  " + typeId.ToString() + " for xml raw('MstTypeGroupsData'), Root('MstTypeGroups')";

            string xml = new GetDataBaseResultHelper().GetResultFromDB(query);
            if (!string.IsNullOrEmpty(xml))
            {
                XElement root = XElement.Parse(xml);
                foreach (XElement res in root.Elements())
                {
                    // A type row gives one entry with its TypeId and TypeName. Attributes that are
                    // absent are left at their defaults rather than throwing.
                    if (res.Name.ToString().Equals("MstTypeData"))
                    {
                        MstType MstTypeData = new MstType();
                        if (res.Attribute("TypeId") != null)
                            MstTypeData.Id = Convert.ToInt64(res.Attribute("TypeId").Value);
                        if (res.Attribute("TypeName") != null)
                            MstTypeData.Name = res.Attribute("TypeName").Value;
                        TypeIdsList.Add(MstTypeData);
                    }
                    else if (res.Name.ToString().Equals("MstTypeGroupsData"))
                    {
                        MstType MstTypeData = new MstType();
                        if (res.Attribute("TypeId") != null)
                            MstTypeData.Id = Convert.ToInt64(res.Attribute("TypeId").Value);
                        TypeIdsList.Add(MstTypeData);
                    }
                }
            }

            return TypeIdsList;
        }

        /// <summary>
        /// Looks up a menu item in the logged-in session's menu list and returns the first match. A
        /// non-positive id, or no match, returns a new empty `LandevelMenuItemData` rather than
        /// null, so callers must test its fields instead of testing for null.
        /// </summary>
        public LandevelMenuItemData GetLandevelMenuItemData(int menuItemId)
        {
            if (menuItemId > 0)
            {
                List<LandevelMenuItemData> list = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(menuItemId)).ToList();
                if (list.Count > 0)
                {
                    return list[0];
                }
            }
            return new LandevelMenuItemData();
        }

        /// <summary>
        /// Opens a transaction screen from a report. The context menu name is stored in the
        /// transfer data, which is attached to the menu item's Tag. This happens before the screen
        /// is assigned to the content panel, so the data is already in place when the screen opens.
        /// A null `fmData` makes the call do nothing.
        /// </summary>
        public void TransactionEditProcessFromReport(FReportToTransData reportToTransData, string contextMenuItemName, LandevelMenuItemData fmData)
        {
            if (fmData != null)
            {
                reportToTransData.ContextMenuItemName = contextMenuItemName;
                fmData.Tag = reportToTransData;
                MainWindowPanelHelper mpanel = new MainWindowPanelHelper();
                mpanel.AssignScreenToContentPanel(fmData.MenuItemId);
            }
        }

        /// <summary>
        /// Checks whether a row with this barcode and EFD value exists in the given table. The
        /// query selects 1 or 0, and that result is returned as a string. The table name is
        /// bracket-quoted and the two values have their quotes doubled before being put into the
        /// SQL text.
        /// </summary>
        public string ValidateBarcodeWithDate(string barcodeId, string date, string tableName)
        {

            string query = "if exists(select * from dbo." + QuoteSqlIdentifier(tableName) + " where BarcodeId='" + EscapeSqlLiteral(barcodeId) + "' and EFD ='" + EscapeSqlLiteral(date) + "') " + "select 1 else select 0";
            return new GetDataBaseResultHelper().GetResultFromDB(query);
        }

        /// <summary>
        /// Builds the parameter set for saving a user report menu item. Text values are stored
        /// already wrapped in single quotes with inner quotes doubled. Numeric values are stored as
        /// boxed ints. Query, ReportOptions and ReportColumns are always saved as empty string
        /// literals. A null name or transaction id becomes `''` through `EscapeSqlLiteral`.
        /// </summary>
        public Dictionary<string, object> GetUserReportsSaveScript(int menuitemId, string menuitemName, int subModule, int position, int existingReportMenuItemId, string existingTransactionId)
        {
            Dictionary<string, object> queryParameters = new Dictionary<string, object>();
            queryParameters.Add("MenuItemId", menuitemId);
            queryParameters.Add("MenuItemName", "'" + EscapeSqlLiteral(menuitemName) + "'");
            queryParameters.Add("SubModule", subModule);
            queryParameters.Add("Query", "''");
            queryParameters.Add("ReportOptions", "''");
            queryParameters.Add("ReportColumns", "''");
            queryParameters.Add("Position", position);
            queryParameters.Add("ExistingReportMenuItemId", existingReportMenuItemId);
            queryParameters.Add("ExistingTransactionId", "'" + EscapeSqlLiteral(existingTransactionId) + "'");

            return queryParameters;
        }

        /// <summary>
        /// Asks the global stored procedure for the highest menu item id. The fixed value 7000000
        /// is returned both when the answer does not parse as a long and when it parses as zero.
        /// Any other parsed value is returned unchanged, including a negative one.
        /// </summary>
        public long GetMaxMenuItemId()
        {
            XElement xmlDataMaster = new XElement("Data");
            string res = new DataConnHelper().GetResultFromDataBase(SPName.USP_Global.ToString(), xmlDataMaster, TransType.Browse_GetMaxMenuItemId.ToString());
            long resVal = 0;
            bool result = long.TryParse(res, out resVal);
            if (result)
            {
                if (resVal == 0)
                    return 7000000;
                else
                    return resVal;
            }
            else
                return 7000000;
        }

        /// <summary>
        /// Fills a custom report option combo from that option's stored procedure. The procedure
        /// name is looked up by option id. Its parameters are filled from the report's current
        /// option values, and only rows with a positive Id are kept. A non-positive option id, or
        /// an unknown option, gives an empty list.
        /// </summary>
        public List<CommonMstData> GetCustomReportOptionsComboList(long reportoptId, LandevelUserReportData reportData)
        {
            List<CommonMstData> cmList = new List<CommonMstData>();
            if (reportoptId > 0)
            {
                string inputSPQuery = "select SPName from dbo.LandevelCustomReportOptions Where Id =" + reportoptId.ToString();
                string spName = new GetDataBaseResultHelper().GetResultFromDB(inputSPQuery);
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                if (!string.IsNullOrEmpty(spName))
                {
                    string queryRes = GetReportDataParameters(spName, reportData, out parameters);
                    bool excuteResult = false;
                    // The procedure runs only when the parameter dictionary and the argument
                    // string are both filled, or both empty. If the procedure has parameters but
                    // every value came out empty, the argument string is empty and nothing is
                    // executed.
                    if (parameters.Count > 0 && !string.IsNullOrEmpty(queryRes))
                    {
                        excuteResult = true;
                    }
                    else if (parameters.Count == 0 && string.IsNullOrEmpty(queryRes))
                    {
                        excuteResult = true;
                    }
                    else
                        excuteResult = false;
                    if (excuteResult)
                    {
                        DataTable dt = new GetDataBaseResultHelper().GetDataTableBySPName(spName, queryRes, parameters);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                CommonMstData cmData = new CommonMstData();
                                // Id and Name are read only if the result has columns with those
                                // exact names. A result without an Id column leaves every item's
                                // Id unset, so the positive-Id test at the end of this loop
                                // rejects those items.
                                if (dt.Columns.Contains("Id"))
                                    cmData.Id = Convert.ToInt64(dt.Rows[i]["Id"]);
                                if (dt.Columns.Contains("Name"))
                                    cmData.Name = dt.Rows[i]["Name"].ToString();
                                if (cmData.Id > 0)
                                    cmList.Add(cmData);
                            }
                        }
                    }
                }
            }
            return cmList;
        }

        public string GetReportDataParameters(string spName, LandevelUserReportData reportData, out Dictionary<string, string> paramsDict)
        {
            paramsDict = new Dictionary<string, string>();
            DataTable dtSPInputs = GetInputsFromSPNameQuery(spName);
            string queryRes = string.Empty;
            if (dtSPInputs != null && dtSPInputs.Rows.Count > 0)
            {
                for (int i = 0; i < dtSPInputs.Rows.Count; i++)
                {
                    string type_Name = string.Empty;

                    string paraName = dtSPInputs.Rows[i]["Parameter_name"].ToString();
                    string typeval = dtSPInputs.Rows[i]["Type"].ToString();
                    if (!string.IsNullOrEmpty(paraName))
                    {
                        string colname = string.Empty;
                        string val = string.Empty;
                        // Text and date types are quoted, with inner quotes doubled, and are
                        // always declared as `nvarchar(max)`, whatever their real length. All
                        // other types keep their real SQL type name, and their value is placed
                        // unquoted.
                        switch (typeval.ToLower().ToString())
                        {
                            case "nvarchar":
                            case "nvarchar(250)":
                            case "nvarchar(max)":
                            case "xml":
                            case "datetime":
                            case "varchar":
                            case "char":
                            case "date":
                                // The option column name is the parameter name without its @ sign.
                                // So `@BranchId` reads the report option column BranchId.
                                colname = paraName.Replace("@", "");
                                val = "'" + EscapeSqlLiteral(GetValueByType(colname, reportData)) + "'";
                                type_Name = paraName + " nvarchar(max)";
                                break;
                            default:
                                colname = paraName.Replace("@", "");
                                val = GetValueByType(colname, reportData);
                                type_Name = paraName + " " + typeval;
                                break;
                        }
                        if (!paramsDict.ContainsKey(paraName))
                        {
                            paramsDict.Add(type_Name, val);
                        }
                        // Empty values are left out of the argument string but are still added to
                        // the dictionary. A quoted text value is never empty, because it is at
                        // least `''`, so only unquoted values can be dropped.
                        if (!string.IsNullOrEmpty(queryRes))
                        {
                            if (!string.IsNullOrEmpty(val))
                            {
                                queryRes = queryRes + " , " + val;
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(val))
                            {
                                queryRes = val;
                            }
                        }
                    }
                }
            }
            return queryRes;
        }

        /// <summary>
        /// Reads the procedure's parameter list from `sys.parameters`, ordered by `parameter_id`.
        /// The return value is excluded because its `parameter_id` is 0 and it has no name. The
        /// columns are named Parameter_name, Type and Param_order, which `GetReportDataParameters`
        /// reads. An unknown procedure name gives no rows.
        /// </summary>
        public DataTable GetInputsFromSPNameQuery(string spName)
        {
            string s = " select 'Parameter_name' = name, 'Type'   = type_name(user_type_id), 'Param_order'  = parameter_id  "
                        + Environment.NewLine
                        + " from sys.parameters where object_id = object_id('" + EscapeSqlLiteral(spName) + "') order by parameter_id";
            return new GetDataBaseResultHelper().GetDataTableByQuery(s);
        }
        /// <summary>
        /// Turns the current value of one report option into text for a procedure argument. The
        /// format is chosen by the option column's declared data type. Any exception is caught and
        /// the text built so far is returned, which is empty unless a branch had already set it.
        /// </summary>
        public string GetValueByType(string str, LandevelUserReportData reportData)
        {
            string str1 = string.Empty;
            try
            {
                // The first option column whose name matches exactly decides the data type. If no
                // column matches, the value is read as a plain string member; that case is handled
                // at the end of this method.
                List<LandevelReportColumnsData> lt = reportData.reportOptionsList.Where(x => x.ColumnName.Equals(str)).ToList();
                if (lt != null && lt.Count() > 0)
                {
                    if (lt[0].DataType.Equals(LandevelDataTypes.DateTime.ToString()))
                    {
                        // Dates are passed as yyyy-MM-dd, so the time of day is dropped.
                        str1 = reportData._reportOptData.GetDateTimeResultOfMember(str).ToString("yyyy-MM-dd");
                        return str1;
                    }

                    if (lt[0].DataType.Equals(LandevelDataTypes.String.ToString()))
                    {
                        var mstStr = reportData._reportOptData.GetStringResultOfMember(str);
                        str1 = mstStr;
                        return str1;
                    }

                    if (lt[0].DataType.Equals(LandevelDataTypes.CommonMstData.ToString()))
                    {
                        string mstStr = string.Empty;
                        // With single selection the selected master's Id is used. Multi-selection
                        // joins ids as a newline followed by a comma, so ids 4 and 9 give "4", a
                        // line break, then ",9". A MultiSelection value other than 0 or 1 gives an
                        // empty string.
                        if (lt[0].MultiSelection == 0)
                        {
                            mstStr = reportData._reportOptData.GetCommonMstDataResultOfMember(str).Id.ToString();
                        }
                        else if (lt[0].MultiSelection == 1)
                        {
                            // A selected first item named All stands for every master of the type.
                            // The ids are then read from the database instead of from the combo's
                            // checked items.
                            if (lt[0].combocheckBoxList.Count() > 0 && lt[0].combocheckBoxList[0].Selected && lt[0].combocheckBoxList[0].Name.Equals("All"))
                            {
                                if (reportData.UseSP == 1)
                                {
                                    int mstTypeid = Convert.ToInt32(lt[0].MstType.Id);
                                    if (mstTypeid == Convert.ToInt32(MstTypeId.Branch))
                                    {
                                        // For branches, "all" means the branches that
                                        // `GetApplicableBranches` returns for the logged-in user.
                                        // It does not mean every branch in the Mst table.
                                        string query = "Select BranchId as MstId from GetApplicableBranches(" + LoginUserSession._userId.ToString() + ")";
                                        DataTable dtBranches = new GetDataBaseResultHelper().GetDataTableByQuery(query);
                                        if (dtBranches != null && dtBranches.Rows.Count > 0)
                                        {
                                            foreach (DataRow dr in dtBranches.Rows)
                                            {
                                                if (string.IsNullOrEmpty(mstStr))
                                                    mstStr += dr["MstId"].ToString();
                                                else
                                                    mstStr += Environment.NewLine + "," + dr["MstId"].ToString();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // For other types, "all" means every active, non-group
                                        // master of the resolved type ids. If the type resolves to
                                        // nothing, the `IN ()` list is empty and the query fails;
                                        // the catch then returns the empty string.
                                        string query = "Select MstId from dbo.Mst Where TypeId in (" + new ReportListHelper().GetMstTypeIdListData(mstTypeid) + ") and GroupId=0 and Inactive != 1";
                                        DataTable dtBranches = new GetDataBaseResultHelper().GetDataTableByQuery(query);
                                        if (dtBranches != null && dtBranches.Rows.Count > 0)
                                        {
                                            foreach (DataRow dr in dtBranches.Rows)
                                            {
                                                if (string.IsNullOrEmpty(mstStr))
                                                    mstStr += dr["MstId"].ToString();
                                                else
                                                    mstStr += Environment.NewLine + "," + dr["MstId"].ToString();
                                            }
                                        }
                                    }

                                }
                                else
                                {
                                    // Same lookups as the stored-procedure branch above, so the
                                    // UseSP flag does not change the result for plain masters.
                                    int mstTypeid = Convert.ToInt32(lt[0].MstType.Id);
                                    if (mstTypeid == Convert.ToInt32(MstTypeId.Branch))
                                    {
                                        string query = "Select BranchId as MstId from GetApplicableBranches(" + LoginUserSession._userId.ToString() + ")";
                                        DataTable dtBranches = new GetDataBaseResultHelper().GetDataTableByQuery(query);
                                        if (dtBranches != null && dtBranches.Rows.Count > 0)
                                        {
                                            foreach (DataRow dr in dtBranches.Rows)
                                            {
                                                if (string.IsNullOrEmpty(mstStr))
                                                    mstStr += dr["MstId"].ToString();
                                                else
                                                    mstStr += Environment.NewLine + "," + dr["MstId"].ToString();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        string query = "Select MstId from dbo.Mst Where TypeId in (" + new ReportListHelper().GetMstTypeIdListData(mstTypeid) + ") and GroupId=0 and Inactive != 1";
                                        DataTable dtBranches = new GetDataBaseResultHelper().GetDataTableByQuery(query);
                                        if (dtBranches != null && dtBranches.Rows.Count > 0)
                                        {
                                            foreach (DataRow dr in dtBranches.Rows)
                                            {
                                                if (string.IsNullOrEmpty(mstStr))
                                                    mstStr += dr["MstId"].ToString();
                                                else
                                                    mstStr += Environment.NewLine + "," + dr["MstId"].ToString();
                                            }
                                        }
                                    }
                                }

                            }
                            else
                            {
                                // Joins the ids of the checked items in list order.
                                List<ReportSelectionCommonMstData> mstList = lt[0].combocheckBoxList.Where(x => x.Selected).ToList();
                                foreach (ReportSelectionCommonMstData mst in mstList)
                                {
                                    if (string.IsNullOrEmpty(mstStr))
                                        mstStr += mst.Id.ToString();
                                    else
                                        mstStr += Environment.NewLine + "," + mst.Id.ToString();
                                }
                                // When nothing is checked, a Branch option falls back to every
                                // branch the user may see. Other types stay empty.
                                if (mstList.Count == 0)
                                {
                                    int mstTypeid = Convert.ToInt32(lt[0].MstType.Id);
                                    if (mstTypeid == Convert.ToInt32(MstTypeId.Branch))
                                    {
                                        string query = "Select BranchId as MstId from GetApplicableBranches(" + LoginUserSession._userId.ToString() + ")";
                                        DataTable dtBranches = new GetDataBaseResultHelper().GetDataTableByQuery(query);
                                        if (dtBranches != null && dtBranches.Rows.Count > 0)
                                        {
                                            foreach (DataRow dr in dtBranches.Rows)
                                            {
                                                if (string.IsNullOrEmpty(mstStr))
                                                    mstStr += dr["MstId"].ToString();
                                                else
                                                    mstStr += Environment.NewLine + "," + dr["MstId"].ToString();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        str1 = mstStr;
                        return str1;
                    }

                    // Group masters follow the same pattern as plain masters but select GroupId=1
                    // rows. A single selection is read only when the report and its option data
                    // exist.
                    if (lt[0].DataType.Equals(LandevelDataTypes.CommonMstGroupData.ToString()))
                    {
                        string groupst = string.Empty;
                        if (lt[0].MultiSelection == 0)
                        {
                            if (reportData != null && reportData._reportOptData != null)
                                groupst = reportData._reportOptData.GetCommonMstDataResultOfMember(str).Id.ToString();
                        }
                        else if (lt[0].MultiSelection == 1)
                        {
                            if (lt[0].combocheckBoxList.Count() > 0 && lt[0].combocheckBoxList[0].Selected && lt[0].combocheckBoxList[0].Name.Equals("All"))
                            {
                                if (reportData.UseSP == 1)
                                {
                                    int mstTypeid = Convert.ToInt32(lt[0].MstType.Id);
                                    string query = "Select MstId from dbo.Mst Where TypeId in (" + new ReportListHelper().GetMstTypeIdListData(mstTypeid) + ") and GroupId=1 and Inactive != 1";
                                    DataTable dtGroups = new GetDataBaseResultHelper().GetDataTableByQuery(query);
                                    if (dtGroups != null && dtGroups.Rows.Count > 0)
                                    {
                                        foreach (DataRow dr in dtGroups.Rows)
                                        {
                                            if (string.IsNullOrEmpty(groupst))
                                                groupst += dr["MstId"].ToString();
                                            else
                                                groupst += Environment.NewLine + "," + dr["MstId"].ToString();
                                        }
                                    }
                                }
                                else
                                {
                                    int mstTypeid = Convert.ToInt32(lt[0].MstType.Id);
                                    // Without a stored procedure, "all" groups yields the select
                                    // statement text itself, not a list of ids.
                                    groupst = "Select MstId from dbo.Mst Where TypeId in (" + new ReportListHelper().GetMstTypeIdListData(mstTypeid) + ") and GroupId=1 and Inactive != 1";
                                }
                            }
                            else
                            {
                                List<ReportSelectionCommonMstData> cmList = lt[0].combocheckBoxList.Where(x => x.Selected).ToList();
                                foreach (ReportSelectionCommonMstData mst in cmList)
                                {
                                    if (string.IsNullOrEmpty(groupst))
                                        groupst += mst.Id.ToString();
                                    else
                                        groupst += Environment.NewLine + "," + mst.Id.ToString();
                                }
                            }

                        }
                        str1 = groupst;
                        return str1;
                    }

                    // Parent options always read a single master's Id, regardless of
                    // MultiSelection.
                    if (lt[0].DataType.Equals(LandevelDataTypes.ParentData.ToString()))
                    {
                        string mstStr = string.Empty;

                        mstStr = reportData._reportOptData.GetCommonMstDataResultOfMember(str).Id.ToString();

                        str1 = mstStr;
                        return str1;
                    }

                    // Int32 values use their default ToString. Int64, Decimal and Double are all
                    // read through the decimal member and formatted as decimals.
                    if (lt[0].DataType.Equals(LandevelDataTypes.Int32.ToString()))
                    {
                        str1 = reportData._reportOptData.GetIntResultOfMember(str).ToString();
                        return str1;
                    }

                    if (lt[0].DataType.Equals(LandevelDataTypes.Int64.ToString()) || lt[0].DataType.Equals(LandevelDataTypes.Decimal.ToString()) || lt[0].DataType.Equals(LandevelDataTypes.Double.ToString()))
                    {
                        str1 = reportData._reportOptData.GetDecimalResultOfMember(str).ToString();
                        return str1;
                    }

                    if (lt[0].DataType.Equals("Decimal"))
                    {
                        str1 = reportData._reportOptData.GetDecimalResultOfMember(str).ToString();
                        return str1;
                    }
                }
                else
                {
                    // This is the branch reached when no option column matches the parameter name,
                    // as noted where `lt` is built.
                    str1 = reportData._reportOptData.GetStringResultOfMember(str);
                    return str1;
                }
            }
            catch (Exception)
            { }
            return str1;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a SQL string literal: it's becomes
        /// it''s. Null becomes the empty string, so the literal becomes `''`.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// Wraps a name in square brackets and doubles any closing bracket, so a]b becomes [a]]b].
        /// Null gives `[]`.
        /// </summary>
        private static string QuoteSqlIdentifier(string name)
        {
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }
        #endregion
    }
}
