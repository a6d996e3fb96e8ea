/*
 * Builds up a transaction screen's TransFeaturesData for one menu item and user role from database
 * rows and stored JSON. ApplyConfiguration runs four stages in a fixed order. First it adds custom
 * buttons and user-defined columns to the header and body tabs and attaches inbound function
 * details. Then it reads the saved configuration JSON and builds header and body config lists from
 * the columns gathered so far. Last it attaches custom pending definitions and custom financial
 * posting definitions. Each stage changes configData's lists and returns configData, which becomes
 * the next stage's input; tabs are told apart by address prefix, H for header tabs and B for body
 * tabs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Newtonsoft.Json.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using GarlaRex.Helpers;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using TalleTor.DataModel;
using System.Windows;

namespace ZendaVan.BriroRen.TransHelper
{
    /// <summary>
    /// A struct whose methods work only on their parameters and on new helper instances created
    /// inside each call, so calls share no state through the struct.
    /// </summary>
    public struct TransConfigJSONHelper
    {
        private Object _obj;

        public TransConfigJSONHelper(Object obj)
        {
            this._obj = obj;
        }

        #region ApplyConfiguration

        /// <summary>
        /// The order of the four steps matters. Step 2 matches saved JSON against the columns that
        /// step 1 put into TransHeaderColsList and TransBodyColsList, so buttons and user-defined
        /// columns must already be there. Steps 3 and 4 look up header and body tabs by address,
        /// including tabs that step 1 may have created.
        /// </summary>
        public TransFeaturesData ApplyConfiguration(int menuItemId, long userRoleId, TransFeaturesData configData)
        {
            #region Underlaying methods

            //1
            configData = GetUserDefinedColumnsWithOtherCols(menuItemId, configData);
            //2
            configData = GetTransConfigurationValues(menuItemId, userRoleId, configData);
            //3
            configData = GetCustomPendingData(menuItemId, configData);

            //4
            configData = GetCustomFinancialPostingsData(menuItemId, configData);

            #endregion 

            return configData;
        }

        #endregion

        #region Custom columns

        /// <summary>
        /// Buttons go in before the user-defined columns, so a button's Position is counted from
        /// the columns that existed before this call. Inbound details come last because they are
        /// looked up by column name among columns that GetUserDefinedColumns has just added.
        /// </summary>
        public TransFeaturesData GetUserDefinedColumnsWithOtherCols(int menuItemId, TransFeaturesData configData)
        {
            #region 1

            configData = AddCustomPendingSetoffButtonsToHeader(menuItemId, configData);

            configData = AddCustomFillingButtonsToHeader(menuItemId, configData);

            #endregion

            #region 2


            configData = GetUserDefinedColumns(menuItemId, configData);

            #endregion


            #region 3 

            configData = GetUserInboundColumns(menuItemId, configData);

            #endregion

            return configData;
        }

        /// <summary>
        /// For every inbound-column row, loads the linked function and stores its code and parsed
        /// parameter names on the matching column. Rows whose tab or column is not found change
        /// nothing.
        /// </summary>
        private TransFeaturesData GetUserInboundColumns(int menuItemId, TransFeaturesData configData)
        {
            UserTransHelper imp = new UserTransHelper();
            DataTable dt = imp.GetInboundColumnPropertiesData(menuItemId);

            if (dt != null && dt.Rows.Count > 0)
            {
                // Each row names a tab, a column and a FunctionId; one row updates at most one
                // column.
                for (int i = 0; i < dt.Rows.Count; i++ )
                {
                    string tabName = dt.Rows[i]["TabName"].ToString();
                    string colName = dt.Rows[i]["ColumnName"].ToString();
                    string[] inParam = null;
                    long functionId = 0;
                    // A FunctionId that does not parse leaves functionId at 0, and the lookup
                    // below still runs with that value.
                    Int64.TryParse(dt.Rows[i]["FunctionId"].ToString(), out functionId);
                    FunctionData fd = imp.GetFunctionDataById(functionId);
                    string code = fd.FunctionCode;
                    string inPara = fd.FunctionParameter;

                    if (!string.IsNullOrEmpty(inPara))
                    {
                        // Each comma-separated parameter loses its first three characters. For
                        // example "abcQty,,abcRate" gives ["Qty", null, "Rate"]: the array keeps
                        // one slot per segment, and an empty segment leaves its slot null so
                        // positions still line up.
                        string[] inParamSplit = inPara.Split(',');
                        if (inParamSplit != null && inParamSplit.Count() > 0)
                        {
                            inParam = new string[inParamSplit.Count()];
                            int counter = 0;
                            foreach (var item in inParamSplit)
                            {
                                if (!string.IsNullOrEmpty(item))
                                {
                                    // Remove(0, 3) needs a segment of at least three characters.
                                    string str = item.Remove(0, 3);
                                    inParam[counter] = str;
                                }
                                counter++;
                            }
                        }
                    }
                    #region Header

                    if (!string.IsNullOrEmpty(tabName))
                    {
                        // A header row matches by column name across all header tabs, not only the
                        // tab it names; only the first match is updated.
                        if (tabName.StartsWith(FTabs.H.ToString()))
                        {
                            var headerColumn = configData.TransHeaderColsList.SelectMany(x => x.headerColsList.Where(y => y.ColumnName.Equals(colName))).ToArray();
                            if (headerColumn != null && headerColumn.Count() > 0)
                            {
                                headerColumn[0].InboundColParameters = inParam;
                                headerColumn[0].InboundColCode = code;
                            }
                        }
                    #endregion

                    #region Body
                        else if (tabName.StartsWith(FTabs.B.ToString()))
                        {
                            // A body row first picks the body tab whose address equals the row's
                            // TabName exactly, then the first column with the matching name in
                            // that tab.
                            var bodyAddressData = configData.TransBodyColsList.Where(x => x.address.Equals(tabName)).ToArray();
                            if (bodyAddressData != null && bodyAddressData.Count() > 0)
                            {
                                var headerColumn = bodyAddressData[0].bodyColsList.Where(x => x.ColumnName.Equals(colName)).ToArray();
                                if (headerColumn != null && headerColumn.Count() > 0)
                                {
                                    headerColumn[0].InboundColParameters = inParam;
                                    headerColumn[0].InboundColCode = code;
                                }
                            }

                        }
                    } 

                    #endregion

                }
            }
            return configData;
        }

        #endregion

        #region U23

        /// <summary>
        /// Attaches each custom pending definition for the menu item to a tab. Financial pendings
        /// always go to header tab H1, and inventory pendings go to the body tab named in the row.
        /// Rows of any other category, or whose tab is not present, are skipped.
        /// </summary>
        private TransFeaturesData GetCustomPendingData(int menuItemId, TransFeaturesData configData)
        {
            UserTransHelper imp = new UserTransHelper();
            DataTable dt = imp.GetCustomPendingsData(menuItemId);

            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string categoryId = dt.Rows[i]["CategoryId"].ToString();
                    // CategoryId is compared as text with the enum's integer value turned into a
                    // string, so a stored "2" matches only if the enum value is 2.
                    if (categoryId.Equals(Convert.ToInt32(FPendingCategories.FinancialPendings).ToString()))
                    {
                        var headerList = configData.TransHeaderColsList.Where(x => x.address.Equals(FTabs.H1.ToString())).ToArray();

                        if (headerList != null && headerList.Count() > 0)
                        {
                            TransPendingsData pendingData = new TransPendingsData(0);

                            // The direct (int) cast needs PendingTypeId to come back as a 32-bit
                            // integer column; another numeric type would make the cast throw.
                            pendingData.PendingType = (int)dt.Rows[i]["PendingTypeId"];

                            // The helper fills the rest of the pending from the whole row and
                            // returns the object that is then stored.
                            pendingData = imp.GetCustomPendingGenerationData(dt.Rows[i], pendingData);
                            
                            // The pending is recorded in two places: on the tab itself, and, when
                            // screenFunctionalityList exists, in a new screen-level entry for that
                            // address.
                            headerList[0]._screenLevelPendingsList.Add(pendingData);

                            if (configData.screenFunctionalityList != null)
                            {
                                // A separate ScreenLevelFunctionalityData is added for every
                                // pending row, so two pendings on H1 give two entries with the
                                // same address rather than one merged entry.
                                ScreenLevelFunctionalityData sdg = new ScreenLevelFunctionalityData(0);
                                sdg.address = FTabs.H1.ToString();

                                sdg._screenLevelPendingsList.Add(pendingData);

                                configData.screenFunctionalityList.Add(sdg);
                            }
                        }
                    }
                    else if (categoryId.Equals(Convert.ToInt32(FPendingCategories.InventoryPendings).ToString()))
                    {
                        // The cast needs TabName to be a non-null string here; inventory pendings
                        // must name their body tab.
                        string pendingTab = (string)dt.Rows[i]["TabName"];

                        var bodyList = configData.TransBodyColsList.Where(x => x.address.Equals(pendingTab)).ToArray();
                        if (bodyList != null && bodyList.Count() > 0)
                        {
                            TransPendingsData pendingData = new TransPendingsData(0);

                            pendingData.PendingType = (int)dt.Rows[i]["PendingTypeId"];
                            
                            pendingData = imp.GetCustomPendingGenerationData(dt.Rows[i], pendingData);

                            bodyList[0]._screenLevelPendingsList.Add(pendingData);

                            if (configData.screenFunctionalityList != null)
                            {
                                ScreenLevelFunctionalityData sdg = new ScreenLevelFunctionalityData(0);
                                sdg.address = pendingTab;

                                sdg._screenLevelPendingsList.Add(pendingData);

                                configData.screenFunctionalityList.Add(sdg);
                            }
                        }
                    }

                }
            }
            return configData;
        }


        /// <summary>
        /// Attaches custom financial posting definitions as ledger entries. Header rows always go
        /// to the first header entry, whatever H tab they name. Body rows go to the tab that
        /// OtherFunHelper resolves from the tab name.
        /// </summary>
        private TransFeaturesData GetCustomFinancialPostingsData(int menuItemId, TransFeaturesData configData)
        {
            UserTransHelper imp = new UserTransHelper();
            DataTable dt = imp.GetFinancialPostingsData(menuItemId);

            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string tabName = dt.Rows[i]["TabName"].ToString();

                    if (tabName.StartsWith(FTabs.H.ToString()))
                    {
                        // With no header tabs at all, header posting rows are skipped.
                        if (configData.TransHeaderColsList.Count > 0)
                        {
                            FTransLedgerData transLedgerData = new FTransLedgerData(0);
                            transLedgerData = imp.GetCustomFiancialGenerationData(dt.Rows[i], transLedgerData);

                            configData.TransHeaderColsList[0]._screenLevelLedgerList.Add(transLedgerData);
                        }
                    }
                    else if (tabName.StartsWith(FTabs.B.ToString()))
                    {
                        // Unlike the header branch, there is no check here that the body tab
                        // exists; the lookup's result is used directly.
                        TransBodyFeaturesData transBodyData = new OtherFunHelper().GetTransBodyFeaturesData(tabName, configData);

                        FTransLedgerData transLedgerData = new FTransLedgerData(0);
                        transLedgerData = imp.GetCustomFiancialGenerationData(dt.Rows[i], transLedgerData);

                        transBodyData._screenLevelLedgerList.Add(transLedgerData);
                    }
                }
            }
            return configData;
        }

        /// <summary>
        /// Adds one button column per set-off row for this menu item, placed on the header tab
        /// named by the row. Rows for tabs not in TransHeaderColsList, including body tabs, add
        /// nothing.
        /// </summary>
        private TransFeaturesData AddCustomPendingSetoffButtonsToHeader(int menuItemId, TransFeaturesData configData)
        {
            LandevelCustomPendingsSetoffData[] pendingData = GetCustomPendingSetoffButtons(menuItemId);

            if (pendingData != null)
            {
                // The whole set-off record is passed as the button's Tag, so handlers can later
                // read its PendingTypeId.
                for (int k = 0; k < pendingData.Count(); k++)
                    AddBtnToList(configData, pendingData[k].ButtonName, pendingData[k].TabName, pendingData[k]);
            }
            return configData;
        }

        /// <summary>
        /// Same as the set-off buttons, but for filling-button rows; the filling record becomes the
        /// button's Tag.
        /// </summary>
        private TransFeaturesData AddCustomFillingButtonsToHeader(int menuItemId, TransFeaturesData configData)
        {
            LandevelCustomFillingData[] landevelCustomFillingData = GetLandevelCustomFillingData(menuItemId);

            if (landevelCustomFillingData != null)
            {
                for (int k = 0; k < landevelCustomFillingData.Count(); k++)
                    AddBtnToList(configData, landevelCustomFillingData[k].ButtonName, landevelCustomFillingData[k].TabName, landevelCustomFillingData[k]);
            }
            return configData;
        }

        /// <summary>
        /// Appends a Button-type column to the first header tab whose address equals tabName; when
        /// none matches, nothing is added.
        /// </summary>
        private void AddBtnToList(TransFeaturesData configData, string buttonName, string tabName, object tag)
        {
            var headerList = configData.TransHeaderColsList.Where(x => x.address.Equals(tabName)).ToArray();

            if (headerList != null && headerList.Count() > 0)
            {
                TransColumnPropertiesData btnProps = new TransColumnPropertiesData();
                // The column name is the caption with all whitespace removed, e.g. "Fill Rate"
                // becomes "FillRate", while Caption keeps the original text.
                btnProps.ColumnName = new string(buttonName.Where(x => !Char.IsWhiteSpace(x)).ToArray());
                btnProps.DataType = FDataTypes.Button.ToString();
                btnProps.Caption = buttonName;
                btnProps.Address = tabName;
                btnProps.Tag = tag;
                // Position equals the current column count, so the button is placed after every
                // column already on that tab; with 5 columns it gets Position 5.
                btnProps.Position = headerList[0].headerColsList.Count();

                headerList[0].headerColsList.Add(btnProps);
            }
        }

        /// <summary>
        /// Returns one record per set-off button row for the menu item, or null when the query
        /// returns no rows or a null table; callers check for null.
        /// </summary>
        public LandevelCustomPendingsSetoffData[] GetCustomPendingSetoffButtons(int menuItemId)
        {
            LandevelCustomPendingsSetoffData[] list = null;
            string sqlCommandText = null;
            sqlCommandText = "  select ButtonName, TabName, PendingTypeId from dbo." + FTables.LandevelCustomPendingsSetoff.ToString() + " where MenuItemId = " + menuItemId;

            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(sqlCommandText);
            if (dt != null && dt.Rows.Count > 0)
            {
                list = new LandevelCustomPendingsSetoffData[dt.Rows.Count];

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    list[i] = default(LandevelCustomPendingsSetoffData);

                    list[i].ButtonName = dt.Rows[i]["ButtonName"].ToString();
                    // Convert.ToInt32 accepts any numeric column type, but fails on a DBNull
                    // PendingTypeId.
                    list[i].PendingTypeId = Convert.ToInt32(dt.Rows[i]["PendingTypeId"]);
                    list[i].TabName = dt.Rows[i]["TabName"].ToString();
                }
            }

            return list;
        }


        /// <summary>
        /// Returns the filling buttons configured for the menu item, or null when there are none.
        /// </summary>
        public LandevelCustomFillingData[] GetLandevelCustomFillingData(int menuItemId)
        {
            LandevelCustomFillingData[] list = null;

            string sqlCommandText = null;
            sqlCommandText = "  select ButtonName, TabName from dbo." + FTables.LandevelButtonAction.ToString() + " where MenuItemId = " + menuItemId;

            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(sqlCommandText);
            if (dt != null && dt.Rows.Count > 0)
            {
                list = new LandevelCustomFillingData[dt.Rows.Count];

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    list[i] = default(LandevelCustomFillingData);

                    list[i].ButtonName = dt.Rows[i]["ButtonName"].ToString();
                    list[i].TabName = dt.Rows[i]["TabName"].ToString();
                }
            }

            return list;
        }
        #endregion

        #region Configuration
        /// <summary>
        /// Loads the saved configuration for the menu item and role, keeps the raw JSON on
        /// configData, and turns it into header and body config lists. With no stored row,
        /// configData comes back unchanged and both lists keep their previous values.
        /// </summary>
        public TransFeaturesData GetTransConfigurationValues(int menuitemId, long userRoleId, TransFeaturesData configData)
        {
            string sqlCommandText = null;

            sqlCommandText = " Select ConfigurationValues From dbo." + FTables.TransConfiguration.ToString() +
                    "  Where MenuItemId In (" + menuitemId.ToString() + ") " +
                    " And UserRoleId In (" + userRoleId.ToString() + ")";

            string jsonResult = null;
            DBHelper jsonImp = new DBHelper();
            // The result is expected to be a JSON array of row objects, each holding a
            // ConfigurationValues property whose value is itself JSON text.
            jsonResult = jsonImp.GetJSONResult(sqlCommandText);

            if (!String.IsNullOrEmpty(jsonResult))
            {
                // The raw JSON is stored before parsing, so it is kept even if the parsing below
                // fails.
                configData.configJSONFormat = jsonResult;
                JArray a = JArray.Parse(jsonResult);

                // When several rows match, each one is processed in turn; the config lists are
                // rebuilt for each, so the last row's lists are the ones kept.
                foreach (JObject o in a)
                {
                    foreach (JToken token in o.Children())
                    {
                        JProperty j = (JProperty)token;

                        if (j.Name.Equals("ConfigurationValues"))
                        {
                            JSONHelper jsonHelper = new JSONHelper();
                            // ConfigurationValues is parsed a second time because it is stored as
                            // a string inside the outer JSON.
                            JObject jsonData = jsonHelper.GetJObjectByString(((Object)j.Value).ToString());

                            #region Transaction Config
                            // TransactionConfiguration, Header and Body must each be present: the
                            // code reads Type on each of them without a null check.
                            JToken transactionConfig = jsonData["TransactionConfiguration"];
                            if (transactionConfig.Type == JTokenType.Object)
                            {
                                // SendSMS is stored as a number; 0 gives false and any other
                                // value, e.g. 1, gives true.
                                if (transactionConfig[FTransConfigurationConstants.SendSMS.ToString()] != null) configData.SendSMS = Convert.ToBoolean((int)transactionConfig[FTransConfigurationConstants.SendSMS.ToString()]);
                            }
                            #endregion

                            #region Header
                            JToken header = jsonData["Header"];
                            if (header.Type == JTokenType.Object)
                            {
                                var headerJson = ((JToken)jsonData).SelectToken("Header." + FTransConfigurationConstants.HeaderData.ToString());
                                if (headerJson != null)
                                {
                                    // Columns from every header tab are flattened into one list,
                                    // so a saved entry is matched by both name and address.
                                    List<TransColumnPropertiesData> headerColumns = configData.TransHeaderColsList.SelectMany(x => x.headerColsList).ToList();
                                    List<TransColumnPropertiesData> configHeaderColumns = GetConfigColsList(headerJson, headerColumns);
                                    List<TransColumnPropertiesData> newHeaderColumns = AddNewlyAddedColumnsToList(headerJson, headerColumns);
                                    // The header config list holds the columns named in the JSON,
                                    // in JSON order, followed by columns the JSON does not
                                    // mention. A column added since the configuration was saved
                                    // still appears, with its database settings.
                                    configData.headerConfigList = new List<TransColumnPropertiesData>();
                                    configData.headerConfigList.AddRange(configHeaderColumns);
                                    configData.headerConfigList.AddRange(newHeaderColumns);
                                }
                            }
                            #endregion

                            #region Body
                            JToken body = jsonData["Body"];
                            if (body.Type == JTokenType.Object)
                            {
                                var bodyJson = ((JToken)jsonData).SelectToken("Body." + FTransConfigurationConstants.BodyData.ToString());
                                if (bodyJson != null)
                                {
                                    // Only tabs whose address starts with the B tab name take part
                                    // in the body config.
                                    List<TransColumnPropertiesData> bodyColumns = configData.TransBodyColsList.Where(y => y.address.StartsWith(FTabs.B.ToString())).SelectMany(x => x.bodyColsList).ToList();

                                    List<TransColumnPropertiesData> configBodyColumns = GetConfigColsList(bodyJson, bodyColumns);
                                    List<TransColumnPropertiesData> newBodyColumns = AddNewlyAddedColumnsToList(bodyJson, bodyColumns);
                                    configData.bodyConfigList = new List<TransColumnPropertiesData>();
                                    configData.bodyConfigList.AddRange(configBodyColumns);
                                    configData.bodyConfigList.AddRange(newBodyColumns);
                                }
                            } 
                            #endregion
                        }
                    }
                }

            }

            return configData;
        }

        /// <summary>
        /// For each saved entry, finds the first column with the same ColumnName and Address,
        /// copies the saved settings onto it and collects it. Entries with no matching column are
        /// skipped, so the result can be shorter than the JSON array.
        /// </summary>
        public List<TransColumnPropertiesData> GetConfigColsList(JToken jsonData, List<TransColumnPropertiesData> columnsList)
        {
            GetMstListHelper gm = new GetMstListHelper();
            List<TransColumnPropertiesData> headerCols = new List<TransColumnPropertiesData>();
            using (IEnumerator<JToken> hdr = jsonData.Children().GetEnumerator())
            {
                while (hdr.MoveNext())
                {
                    // Every child of the token must be an object; anything else makes this cast
                    // throw.
                    JObject jobj = (JObject)hdr.Current;
                    List<TransColumnPropertiesData> colProps = columnsList.Where(x => x.ColumnName.Equals((string)jobj[FTransConfigurationConstants.ColumnName.ToString()])
                        && x.Address.Equals((string)jobj[FTransConfigurationConstants.Address.ToString()])).ToList();

                    if (colProps != null && colProps.Count() > 0)
                    {
                        TransColumnPropertiesData headerColProps = colProps[0];
                        // Position, IsReadOnly, IsRequired and IsHidden are read without a null
                        // check, so every saved entry must contain them. Optional keys below are
                        // applied only when present.
                        headerColProps.Position = (int)jobj[FTransConfigurationConstants.Position.ToString()];

                        // An empty or missing caption keeps the column's existing caption.
                        if (!string.IsNullOrEmpty((string)jobj[FTransConfigurationConstants.Caption.ToString()])) headerColProps.Caption = (string)jobj[FTransConfigurationConstants.Caption.ToString()];
                        else headerColProps.Caption = colProps[0].Caption;

                        headerColProps.IsReadOnly = (bool)jobj[FTransConfigurationConstants.IsReadOnly.ToString()];
                        headerColProps.IsRequired = (bool)jobj[FTransConfigurationConstants.IsRequired.ToString()];
                        headerColProps.IsHidden = (bool)jobj[FTransConfigurationConstants.IsHidden.ToString()];

                        if (jobj[FTransConfigurationConstants.Height.ToString()] != null) headerColProps.Height = (double)(double)jobj[FTransConfigurationConstants.Height.ToString()];
                        if (jobj[FTransConfigurationConstants.Width.ToString()] != null) headerColProps.Width = (double)(double)jobj[FTransConfigurationConstants.Width.ToString()];

                        if (jobj[FTransConfigurationConstants.GroupValue.ToString()] != null)
                        {
                            headerColProps.GroupValue = (string)jobj[FTransConfigurationConstants.GroupValue.ToString()];

                            // GroupValue is a comma-separated list of master ids. For example
                            // "3,7" adds two selected entries, ids 3 and 7, each with its
                            // looked-up name. Entries are added to DefaultGroupValuesList without
                            // clearing what is already there.
                            string str = (string)jobj[FTransConfigurationConstants.GroupValue.ToString()];
                            if (!string.IsNullOrEmpty(str))
                            {
                                string[] strSplit = str.Split(',');
                                if (strSplit != null && strSplit.Count() > 0)
                                {
                                    foreach (var item in strSplit)
                                    {
                                        // Each segment must be a number; an empty segment such as
                                        // in "3,,7" makes Convert.ToInt64 throw.
                                        headerColProps.DefaultGroupValuesList.Add(new ReportSelectionCommonMstData() { Id = Convert.ToInt64(item), Name = gm.GetMstNameById(item), Selected = true });
                                    }
                                }
                            }
                        }

                        if (jobj[FTransConfigurationConstants.DefaultValue.ToString()] != null)
                        {
                            if (!string.IsNullOrEmpty((string)jobj[FTransConfigurationConstants.DefaultValue.ToString()]))
                            {
                                // This tests the MstTypeGroup the column already had from the
                                // database; the JSON's MstTypeGroup is applied a few lines further
                                // down.
                                if (headerColProps.MstTypeGroup.Id > 0)
                                {
                                    long mstId = 0;
                                    long.TryParse(((Object)jobj[FTransConfigurationConstants.DefaultValue.ToString()]).ToString(), out mstId);

                                    // A master-typed column stores the id and fills its name from
                                    // the lookup. A non-numeric value parses to 0 and sets
                                    // neither.
                                    if (mstId > 0)
                                    {
                                        headerColProps.CommonMst.Id = mstId;
                                        headerColProps.CommonMst.Name = DefaultValueByType(headerColProps.CommonMst.Id, Convert.ToInt32(headerColProps.MstTypeGroup.Id));
                                    }
                                }
                                else
                                    headerColProps.CommonMst.Name = (string)jobj[FTransConfigurationConstants.DefaultValue.ToString()];
                            }
                        }

                        if (jobj[FTransConfigurationConstants.MstTypeGroup.ToString()] != null)
                        {
                            // The double cast needs the saved MstTypeGroup to be a JSON integer.
                            headerColProps.MstTypeGroup.Id = (long)(int)jobj[FTransConfigurationConstants.MstTypeGroup.ToString()];
                            headerColProps.MstTypeGroup.Name = gm.GetTypeName(headerColProps.MstTypeGroup.Id);
                        }

                        if (jobj[FTransConfigurationConstants.ButtonId.ToString()] != null)
                        {
                            headerColProps.Button.Id = (long)jobj[FTransConfigurationConstants.ButtonId.ToString()];
                            // The button reference takes the column's name as its display name.
                            headerColProps.Button.Name = headerColProps.ColumnName;
                        }

                        if (!string.IsNullOrEmpty((string)jobj[FTransConfigurationConstants.Foreground.ToString()])) headerColProps.Foreground = (string)jobj[FTransConfigurationConstants.Foreground.ToString()];
                        if (!string.IsNullOrEmpty((string)jobj[FTransConfigurationConstants.Background.ToString()])) headerColProps.Background = (string)jobj[FTransConfigurationConstants.Background.ToString()];
                        if (!string.IsNullOrEmpty((string)jobj[FTransConfigurationConstants.FontFamily.ToString()])) headerColProps.FontFamily = (string)jobj[FTransConfigurationConstants.FontFamily.ToString()];
                        if (!string.IsNullOrEmpty((string)jobj[FTransConfigurationConstants.FontWeight.ToString()])) headerColProps.FontWeight = (string)jobj[FTransConfigurationConstants.FontWeight.ToString()];

                        if (jobj[FTransConfigurationConstants.FontSize.ToString()] != null) headerColProps.FontSize = (int)jobj[FTransConfigurationConstants.FontSize.ToString()];
                        if (jobj[FTransConfigurationConstants.Unload.ToString()] != null) headerColProps.Unload = (bool)jobj[FTransConfigurationConstants.Unload.ToString()];

                        // Every column matched from the JSON is flagged as modified.
                        headerColProps.IsRowModified = true;
                        headerCols.Add(headerColProps);
                    }
                }
            }
            return headerCols;
        }

        /// <summary>
        /// Resolves the display name of a default master id: round-off types use the round-off
        /// lookup, and every other type uses the general master-name lookup.
        /// </summary>
        private string DefaultValueByType(long mstId, int typeId)
        {
            switch (typeId)
            {
                case (int)FTypeNames.Roundoff:
                    LandevelTransHelper imp = new LandevelTransHelper();
                    return imp.GetRoundoffTypeNameById(mstId);

                default:
                    GetMstListHelper gm = new GetMstListHelper();
                    return gm.GetMstNameById(mstId.ToString());
            }

        }

        /// <summary>
        /// Returns the columns whose ColumnName does not appear in any saved entry, in their
        /// original order, or an empty list when all are named; it never returns null. Only names
        /// are compared, not addresses: with saved Qty and Rate and columns Qty, Rate and Disc,
        /// only Disc is returned.
        /// </summary>
        public List<TransColumnPropertiesData> AddNewlyAddedColumnsToList(JToken jsonData, List<TransColumnPropertiesData> columnsList)
        {
            List<TransColumnPropertiesData> nonSelectColumns = columnsList.Where(x => !jsonData.Children().Select(y => (String)y[FTransConfigurationConstants.ColumnName.ToString()]).Contains(x.ColumnName)).ToList();

            if (nonSelectColumns != null && nonSelectColumns.Count() > 0)
            {
                return nonSelectColumns;
            }
            return new List<TransColumnPropertiesData>();
        }

        #endregion

        #region GetUserDefinedColumns

        /// <summary>
        /// Reads the user-defined column layout, joined with its tool master name and column
        /// properties. Rows for menu item 1 are always included alongside the requested menu item.
        /// </summary>
        public TransColumnPropertiesData[] GetUserDefinedColumnsList(int menuItemId)
        {
            string sqlCommandText = "";
            sqlCommandText += " select MenuItemId as MenuItemId,dbo.MenuItemName(MenuItemId) as MenuItemName, " +
                " a.ColumnId as ColumnId,TabName as TabName, Position as Position, Width as Width , " +
                " b.Name as ColumnName,c.DataType as DataType,c.ColumnType as ColumnType, " +
                " c.NonPostingColumn As NonPostingColumn, " +
                " c.TableName as TableName,c.TableColumnName as TableColumnName,c.FunctionId as FunctionId, " +
                " c.MstTypeId as MstTypeId ,c.Formula as Formula, c.EventType as EventType " +
                " from dbo." + FTables.LandevelUserDataStructure.ToString() + " a join dbo." + FTables.LandevelToolMst.ToString() + " b on a.ColumnId = b.Id " +
                " join dbo." + FTables.LandevelColumnProperties.ToString() + " c on b.Id = c.ColumnId " +
                " Where MenuItemId IN( " + menuItemId.ToString() + ",1)";

            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(sqlCommandText);

            // Returns null when the query yields no rows.
            TransColumnPropertiesData[] list = GetLandevelUserDataStructureList(dt);

            return list;
        }

        /// <summary>
        /// Adds user-defined columns to the tab with the same address, creating the tab when
        /// configData has none. Addresses that start with neither the H nor the B tab name are
        /// ignored.
        /// </summary>
        public TransFeaturesData GetUserDefinedColumns(int menuItemId, TransFeaturesData configData)
        {
            TransColumnPropertiesData[] list = GetUserDefinedColumnsList(menuItemId);

            if (list != null && list.Count() > 0)
            {
                #region Header
                // Distinct addresses make each header tab handled once, even when it has many
                // columns.
                List<string> headerAddress = list.Where(x => x.Address.StartsWith(FTabs.H.ToString())).Select(x => x.Address).Distinct().ToList();

                if (headerAddress != null && headerAddress.Count() > 0)
                {
                    foreach (string address in headerAddress)
                    {
                        List<TransHeaderFeaturesData> headerColsList = configData.TransHeaderColsList.Where(x => x.address.Equals(address)).ToList();
                        if (headerColsList != null && headerColsList.Count > 0)
                        {
                            if (headerColsList[0].headerColsList != null)
                            {
                                // Columns are appended after any existing ones; their Position
                                // values come from the database and are not renumbered.
                                var eachHeaderList = list.Where(x => x.Address.Equals(address)).ToList();
                                if (eachHeaderList.Count > 0) headerColsList[0].headerColsList.AddRange(eachHeaderList);
                            }
                        }
                        else
                        {
                            // A header tab that does not exist yet is created with the address,
                            // filled with its columns and added at the end of TransHeaderColsList.
                            TransHeaderFeaturesData headerList = new TransHeaderFeaturesData(0);
                            headerList.address = address;
                            if (headerList.headerColsList != null)
                            {
                                var eachHeaderList = list.Where(x => x.Address.Equals(address)).ToList();
                                if (eachHeaderList.Count > 0) headerList.headerColsList.AddRange(eachHeaderList);
                            }
                            configData.TransHeaderColsList.Add(headerList);
                        }
                    }
                }
                #endregion

                #region Body
                // The body section mirrors the header section, using TransBodyColsList and
                // bodyColsList.
                List<string> bodyAddress = list.Where(x => x.Address.StartsWith(FTabs.B.ToString())).Select(x => x.Address).Distinct().ToList();

                if (bodyAddress != null && bodyAddress.Count() > 0)
                {
                    foreach (string address in bodyAddress)
                    {
                        List<TransBodyFeaturesData> bodyColsList = configData.TransBodyColsList.Where(x => x.address.Equals(address)).ToList();
                        if (bodyColsList != null && bodyColsList.Count > 0)
                        {
                            if (bodyColsList[0].bodyColsList != null)
                            {
                                var eachBodyList = list.Where(x => x.Address.Equals(address)).ToList();
                                if (eachBodyList.Count > 0) bodyColsList[0].bodyColsList.AddRange(eachBodyList);
                            }
                        }
                        else
                        {
                            TransBodyFeaturesData bodyFeatures = new TransBodyFeaturesData(0);
                            bodyFeatures.address = address;
                            if (bodyFeatures.bodyColsList != null)
                            {
                                var eachBodyList = list.Where(x => x.Address.Equals(address)).ToList();
                                if (eachBodyList.Count > 0) bodyFeatures.bodyColsList.AddRange(eachBodyList);
                            }
                            configData.TransBodyColsList.Add(bodyFeatures);
                        }
                    }
                }
                #endregion
            }

            return configData;
        }

        /// <summary>
        /// Converts layout rows into column property objects, one per row in the same order, or
        /// returns null for a null or empty table. The direct casts need MenuItemName, TabName,
        /// ColumnName, DataType, ColumnType and Formula to be non-null strings and ColumnId a
        /// 64-bit integer.
        /// </summary>
        public TransColumnPropertiesData[] GetLandevelUserDataStructureList(DataTable dt)
        {
            TransColumnPropertiesData[] list = null;

            if (dt != null && dt.Rows.Count > 0)
            {
                list = new TransColumnPropertiesData[dt.Rows.Count];

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    list[i] = new TransColumnPropertiesData();

                    list[i].Transaction.MenuItemId = Convert.ToInt32(dt.Rows[i]["MenuItemId"]);
                    list[i].Transaction.MenuItemName = (string)dt.Rows[i]["MenuItemName"];
                    list[i].Position = Convert.ToInt32(dt.Rows[i]["Position"]);
                    list[i].Address = (string)dt.Rows[i]["TabName"];
                    // Width goes through Convert.ToInt32, so a fractional stored width is rounded
                    // to a whole number before it becomes a double.
                    list[i].Width = (double)Convert.ToInt32(dt.Rows[i]["Width"]);
                    list[i].ColumnId = (long)dt.Rows[i]["ColumnId"];
                    list[i].ColumnName = (string)dt.Rows[i]["ColumnName"];
                    list[i].DataType = (string)dt.Rows[i]["DataType"];

                    if (list[i].DataType.Equals(FDataTypes.Masterdwb.ToString()))
                    {
                        // A Masterdwb column with no stored width gets 235.
                        if (list[i].Width == 0)
                        {
                            list[i].Width = 235;
                        }
                    }

                    list[i].ColumnType = (string)dt.Rows[i]["ColumnType"];
                    list[i].Formula = (string)dt.Rows[i]["Formula"];

                    // Optional columns are read only if the query returned them;
                    // GetUserDefinedColumnsList selects all of them.
                    if (dt.Columns.Contains(FTransConfigurationConstants.EventType.ToString()))
                    {
                        list[i].EventType = dt.Rows[i][FTransConfigurationConstants.EventType.ToString()].ToString();
                    }

                    if (dt.Rows[i]["NonPostingColumn"] != null)
                    {
                        list[i].NonPostingColumn = Convert.ToInt32(dt.Rows[i]["NonPostingColumn"]);
                    }
                    if (dt.Columns.Contains("MstTypeId"))
                    {
                        // MstTypeId must be a 32-bit integer, and its type name is looked up only
                        // for positive ids.
                        list[i].MstTypeGroup.Id = (long)(int)dt.Rows[i]["MstTypeId"];
                        if (list[i].MstTypeGroup.Id > 0) list[i].MstTypeGroup.Name = new UserTransHelper().GetMstTypeNameById(list[i].MstTypeGroup.Id);
                    }
                    if (dt.Columns.Contains("FunctionId"))
                    {
                        // For a positive FunctionId, the function's name, parameter text and code
                        // are copied onto the column.
                        list[i].Function.FunctionId = (long)Convert.ToInt32(dt.Rows[i]["FunctionId"]);
                        if (list[i].Function.FunctionId > 0)
                        {
                            FunctionData functionData = new UserTransHelper().GetFunctionDataById(list[i].Function.FunctionId);

                            list[i].Function.FunctionName = functionData.FunctionName;
                            list[i].Function.FunctionParameter = functionData.FunctionParameter;
                            list[i].Function.FunctionCode = functionData.FunctionCode;

                            if (!string.IsNullOrEmpty(list[i].Function.FunctionParameter))
                            {
                                // Parameters are parsed the same way as for inbound columns: each
                                // segment loses its first three characters, and empty segments
                                // leave null slots.
                                string[] inParamSplit = list[i].Function.FunctionParameter.Split(',');
                                if (inParamSplit != null && inParamSplit.Count() > 0)
                                {
                                    list[i].funParametersArray = new string[inParamSplit.Count()];
                                    int counter = 0;
                                    foreach (var item in inParamSplit)
                                    {
                                        if (!string.IsNullOrEmpty(item))
                                        {
                                            string str = item.Remove(0, 3);
                                            list[i].funParametersArray[counter] = str;
                                        }
                                        counter++;
                                    }
                                }
                            }
                        }

                    }

                    // TableColumnName and TableName must be non-null strings when present, because
                    // of the direct casts.
                    if (dt.Columns.Contains("TableColumnName")) list[i].TableColumnName = (string)dt.Rows[i]["TableColumnName"];
                    if (dt.Columns.Contains("TableName")) list[i].TableName = (string)dt.Rows[i]["TableName"];
                }
            }

            return list;
        }

        #endregion

    }
}
