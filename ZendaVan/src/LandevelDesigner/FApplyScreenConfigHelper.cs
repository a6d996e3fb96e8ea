/*
 * Builds the runtime screen configuration for a menu item by layering database-defined settings
 * onto an FTransFeaturesData object. These settings are extra header buttons, user-defined
 * columns, inbound-function and dependency metadata on named columns, role-specific JSON settings,
 * and pending, ledger, stock-ledger and other-table posting entries. Each step takes configData,
 * changes or appends to it and returns it, and callers reassign the result so every later step
 * sees the earlier step's output. Tabs are addressed by strings: a leading "H" is treated as a
 * header tab and a leading "B" as a body tab.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using GarlaRex.Rules;
using GarlaRex.Helpers;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.TransHelper;

namespace ZendaVan.LandevelDesigner
{
    /// <summary>
    /// Holds no data of its own beyond the two helper fields; all input arrives through menuItemId,
    /// userRoleId and the configData argument, and all results go back through the returned
    /// configData.
    /// </summary>
    public struct FApplyScreenConfigHelper
    {
        /// <summary>
        /// Tab helper, used here to resolve a body tab by address (GetBFD) and the header columns
        /// of a given header tab (GetHeaderColsList) from configData.
        /// </summary>
        LandevelDesignerHelper _fdh;
        /// <summary>
        /// Supplies the user-defined column definitions for a menu item and applies JSON column
        /// settings to a column list through GetConfigColsList.
        /// </summary>
        TransConfigJSONHelper _tch;

        /// <summary>
        /// Entry point that runs three phases in order. Columns and buttons come first, so the role
        /// JSON read by GetTransConfigurationValues is applied against the full header and body
        /// column lists. Posting entries are appended last.
        /// </summary>
        public FTransFeaturesData ApplyConfiguration(int menuItemId, Int64 userRoleId, FTransFeaturesData configData)
        {
            // Columns and buttons must exist before the JSON step, which only receives the column
            // lists as they stand at that moment.
            configData = GetUserDefinedColumnsWithOtherCols(menuItemId, configData);
            configData = GetTransConfigurationValues(menuItemId, userRoleId, configData);
            // The posting phase only appends screen functionality entries and does not change any
            // column list.
            configData = AssignTablePostings(menuItemId, configData);

            return configData;
        }

        /// <summary>
        /// Appends posting-related ScreenLevelFunctionalityData entries in a fixed order: custom
        /// pendings, financial ledger postings, inventory stock-ledger postings, then other-table
        /// postings. These follow any entries added earlier, such as the set-off entry from the
        /// button step. Each source row yields its own entry, so two rows for tab H1 give two
        /// separate entries with the same address.
        /// </summary>
        public FTransFeaturesData AssignTablePostings(int menuItemId, FTransFeaturesData configData)
        {
            configData = GetCustomPendingData(menuItemId, configData);
            configData = GetCustomFinancialPostingsData(menuItemId, configData);
            configData = GetCustomInventoryPostingsData(menuItemId, configData);
            configData = AssingTablePostingsData(menuItemId, configData);

            return configData;
        }

        /// <summary>
        /// Buttons go in first and user-defined columns before the inbound and dependency steps.
        /// Those two steps attach metadata only to columns they find by name, so a user-defined
        /// column gets inbound or dependency settings only if it is already in the lists when they
        /// run.
        /// </summary>
        public FTransFeaturesData GetUserDefinedColumnsWithOtherCols(int menuItemId, FTransFeaturesData configData)
        {
            configData = AddCustomPendingSetoffButtonsToHeader(menuItemId, configData);
            configData = AddLandevelButtonActionButtonsToHeader(menuItemId, configData);
            configData = AddLandevelPopupButtonActionButtonsToHeader(menuItemId, configData);
            configData = GetUserDefinedColumns(menuItemId, configData);
            configData = GetUserInboundColumns(menuItemId, configData);
            configData = GetUserDependencyColumns(menuItemId, configData);

            return configData;
        }

        /// <summary>
        /// Reads the dependency definitions for the menu item and copies them onto the matching
        /// header or body column. Each definition carries a column name resolved through the SQL
        /// function LandevelToolMstName, a query, a dependent value, a tab and the DoNotFillTopOne
        /// flag. A row is ignored when its tab is empty, starts with neither H nor B, or names a
        /// column or body tab that configData does not hold.
        /// </summary>
        private FTransFeaturesData GetUserDependencyColumns(int menuItemId, FTransFeaturesData configData)
        {
            string query = " select dbo.LandevelToolMstName(a.ColumnId) as DependencyColumnName, b.Query as Query ,b.Dependent as Dependent, b.TabName as TabName,b.DoNotFillTopOne as DoNotFillTopOne " +
                                        " from dbo." + FTables.LandevelAssignDependencyColumns.ToString() + " a " +
                                        " join dbo." + FTables.LandevelDependencyColumnProperties.ToString() + " b on a.ColumnId = b.ColumnId " +
                                        " where MenuItemId = " + menuItemId.ToString();

            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);

            // A null or empty result leaves configData unchanged.
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string depColName = dt.Rows[i]["DependencyColumnName"].ToString();
                    string depQuery = dt.Rows[i]["Query"].ToString();
                    string dependent = dt.Rows[i]["Dependent"].ToString();
                    string tabName = dt.Rows[i]["TabName"].ToString();
                    // Convert.ToInt32 throws if DoNotFillTopOne comes back as a database NULL.
                    int donotFillTopOne = Convert.ToInt32(dt.Rows[i]["DoNotFillTopOne"]);

                    if (!string.IsNullOrEmpty(tabName))
                    {
                        // Header columns of all header tabs share one flat HeaderColsList, so the
                        // match is by column name alone. If two header tabs share a column name,
                        // only the first one in list order receives the settings.
                        if (tabName.StartsWith("H"))
                        {
                            TransColumnPropertiesData[] headerCols = configData.HeaderColsList.Where(y => y.ColumnName.Equals(depColName)).ToArray();
                            if (headerCols != null && headerCols.Count() > 0)
                            {
                                headerCols[0].DependencyColumnName = depColName;
                                headerCols[0].DependencyQuery = depQuery;
                                headerCols[0].DependenctyDependent = dependent;
                                headerCols[0].DependencyDonotFillTopOne = donotFillTopOne;
                            }
                        }
                        else if (tabName.StartsWith("B"))
                        {
                            // Body tabs are matched by an address exactly equal to the full tab
                            // name, such as "B1". Only the first BFD with that address, and within
                            // it the first column with the name, is updated.
                            BFD[] bfd = configData.BfdList.Where(x => x.address.Equals(tabName)).ToArray();
                            if (bfd != null && bfd.Count() > 0)
                            {
                                TransColumnPropertiesData[] bodyCols = bfd[0].bodyColsList.Where(x => x.ColumnName.Equals(depColName)).ToArray();

                                if (bodyCols != null && bodyCols.Count() > 0)
                                {
                                    bodyCols[0].DependencyColumnName = depColName;
                                    bodyCols[0].DependencyQuery = depQuery;
                                    bodyCols[0].DependenctyDependent = dependent;
                                    bodyCols[0].DependencyDonotFillTopOne = donotFillTopOne;
                                }
                            }
                        }
                    }
                }
            }
            return configData;
        }

        /// <summary>
        /// Attaches inbound-function settings to columns. For each row the FunctionId is resolved
        /// to a FunctionData, and its comma-separated FunctionParameter string becomes an array of
        /// names. That array, together with the function code and name, is set on the first header
        /// or body column whose name equals the row's ColumnName.
        /// </summary>
        private FTransFeaturesData GetUserInboundColumns(int menuItemId, FTransFeaturesData configData)
        {
            DataTable dtInbCols = new UserTransHelper().GetInboundColumnPropertiesData(menuItemId);

            if (dtInbCols != null && dtInbCols.Rows.Count > 0)
            {
                for (int i = 0; i < dtInbCols.Rows.Count; i++)
                {
                    string tabName = dtInbCols.Rows[i]["TabName"].ToString();
                    string colName = dtInbCols.Rows[i]["ColumnName"].ToString();
                    // Stays null when the function has no parameters, so the target column then
                    // receives a null parameter array.
                    string[] inboudCols = null;
                    Int64 inboundColId = 0;
                    string inboundColFunId = dtInbCols.Rows[i]["FunctionId"].ToString();

                    // A FunctionId that is not a valid Int64 leaves inboundColId at 0, and the
                    // lookup below still runs with 0.
                    Int64.TryParse(inboundColFunId, out inboundColId);

                    FunctionData fd = new UserTransHelper().GetFunctionDataById(inboundColId);
                    string inboundFunParameters = fd.FunctionParameter;
                    string inboundColCode = fd.FunctionCode;
                    string inboundColFunName = fd.FunctionName;

                    if (!string.IsNullOrEmpty(inboundFunParameters))
                    {
                        string[] cols = inboundFunParameters.Split(',');

                        if (cols != null && cols.Count() > 0)
                        {
                            // The array has one slot per split part, including empty parts, so its
                            // length always equals the number of commas plus one.
                            inboudCols = new string[cols.Count()];

                            int index = 0;
                            foreach (string col in cols)
                            {
                                if (!string.IsNullOrEmpty(col))
                                {
                                    // Each non-empty part loses its first three characters, and an
                                    // empty part leaves null in its slot so indexes stay aligned
                                    // with the split. For example, "abcCust,,abcQty" gives
                                    // ["Cust", null, "Qty"]. A non-empty part shorter than three
                                    // characters makes Remove throw.
                                    string newCol = col.Remove(0, 3);
                                    inboudCols[index] = newCol;
                                }

                                // The index advances for empty parts too; this keeps each name at
                                // the same position it had in the parameter string.
                                index++;
                            }
                        }
                    }

                    // Routing matches the dependency step: H tabs match by name in HeaderColsList,
                    // and B tabs match by exact BFD address, then by name within that tab.
                    if (!string.IsNullOrEmpty(tabName))
                    {
                        if (tabName.StartsWith("H"))
                        {
                            TransColumnPropertiesData[] headerCols = configData.HeaderColsList.Where(y => y.ColumnName.Equals(colName)).ToArray();
                            if (headerCols != null && headerCols.Count() > 0)
                            {
                                headerCols[0].InboundColParameters = inboudCols;
                                headerCols[0].InboundColCode = inboundColCode;
                                headerCols[0].InboundColFunName = inboundColFunName;
                            }
                        }
                        else if (tabName.StartsWith("B"))
                        {
                            BFD[] bfd = configData.BfdList.Where(x => x.address.Equals(tabName)).ToArray();
                            if (bfd != null && bfd.Count() > 0)
                            {
                                TransColumnPropertiesData[] bodyCols = bfd[0].bodyColsList.Where(x => x.ColumnName.Equals(colName)).ToArray();

                                if (bodyCols != null && bodyCols.Count() > 0)
                                {
                                    bodyCols[0].InboundColParameters = inboudCols;
                                    bodyCols[0].InboundColCode = inboundColCode;
                                    bodyCols[0].InboundColFunName = inboundColFunName;
                                }
                            }
                        }
                    }

                }
            }

            return configData;
        }

        /// <summary>
        /// Turns custom pending rows into screen functionality entries, one entry per accepted row.
        /// CategoryId is compared as text with the integer value of an FPendingCategories member,
        /// so a CategoryId of "1" matches only the member whose value is 1. Rows of any other
        /// category are skipped.
        /// </summary>
        private FTransFeaturesData GetCustomPendingData(int menuItemId, FTransFeaturesData configData)
        {
            DataTable dtPendings = new UserTransHelper().GetCustomPendingsData(menuItemId);

            if (dtPendings != null && dtPendings.Rows.Count > 0)
            {
                for (int i = 0; i < dtPendings.Rows.Count; i++)
                {
                    string categoryId = dtPendings.Rows[i]["CategoryId"].ToString();

                    if (categoryId.Equals(Convert.ToInt32(FPendingCategories.FinancialPendings).ToString()))
                    {
                        string pendingTab = dtPendings.Rows[i]["TabName"].ToString();

                        TransPendingsData pendings = new TransPendingsData(0);
                        // The (int) cast unboxes directly, so PendingTypeId must come back as a
                        // 32-bit integer; a NULL or a different numeric type throws
                        // InvalidCastException.
                        pendings.PendingType = (int)dtPendings.Rows[i]["PendingTypeId"];
                        // The row and the TransPendingsData with PendingType already set are
                        // handed to GetCustomPendingGenerationData, and its return value replaces
                        // the local object.
                        pendings = new UserTransHelper().GetCustomPendingGenerationData(dtPendings.Rows[i], pendings);

                        // The entry is added only when screenFunctionalityList exists; otherwise
                        // the row produces nothing.
                        if (configData.screenFunctionalityList != null)
                        {
                            ScreenLevelFunctionalityData screenLevelFunctionality = new ScreenLevelFunctionalityData(0);
                            // A financial pending row with no tab is addressed to the H1 header
                            // tab.
                            if (string.IsNullOrEmpty(pendingTab)) pendingTab = FTabs.H1.ToString();
                            screenLevelFunctionality.address = pendingTab;
                            screenLevelFunctionality._screenLevelPendingsList.Add(pendings);

                            configData.screenFunctionalityList.Add(screenLevelFunctionality);
                        }
                    }
                    else if (categoryId.Equals(Convert.ToInt32(FPendingCategories.InventoryPendings).ToString()))
                    {
                        // An inventory pending row is kept only when its tab name equals the
                        // address of an existing body tab. The direct (string) cast throws if
                        // TabName is NULL.
                        string pendingTab = (string)dtPendings.Rows[i]["TabName"];
                        BFD[] bfd = configData.BfdList.Where(x => x.address.Equals(pendingTab)).ToArray();
                        if (bfd != null && bfd.Count() > 0)
                        {
                            TransPendingsData pendings = new TransPendingsData(0);
                            pendings.PendingType = (int)dtPendings.Rows[i]["PendingTypeId"];
                            pendings = new UserTransHelper().GetCustomPendingGenerationData(dtPendings.Rows[i], pendings);

                            if (configData.screenFunctionalityList != null)
                            {
                                ScreenLevelFunctionalityData screenLevelFunctionality = new ScreenLevelFunctionalityData(0);
                                screenLevelFunctionality.address = pendingTab;
                                screenLevelFunctionality._screenLevelPendingsList.Add(pendings);

                                configData.screenFunctionalityList.Add(screenLevelFunctionality);
                            }
                        }
                    }
                }
            }

            return configData;
        }

        /// <summary>
        /// Creates one stock-ledger entry per inventory posting row.
        /// GetCustomInventoryGenerationData builds the entry from the row, and it is placed in a
        /// new ScreenLevelFunctionalityData addressed to that row's tab.
        /// </summary>
        private FTransFeaturesData GetCustomInventoryPostingsData(int menuItemId, FTransFeaturesData configData)
        {
            DataTable dtInventoryPosts = new UserTransHelper().GetInventoryPostingsData(menuItemId);

            if (dtInventoryPosts != null && dtInventoryPosts.Rows.Count > 0)
            {
                for (int i = 0; i < dtInventoryPosts.Rows.Count; i++)
                {
                    string postTab = dtInventoryPosts.Rows[i]["TabName"].ToString();

                    // A NULL TabName becomes an empty string through ToString, which starts with
                    // neither H nor B, so such rows fall through both branches and are skipped.
                    if (postTab.StartsWith("H"))
                    {
                        ScreenLevelFunctionalityData sLevelFun = new ScreenLevelFunctionalityData(0);
                        sLevelFun.address = postTab;

                        FTransStockLedgerData stockLedger = new FTransStockLedgerData(0);
                        stockLedger = new UserTransHelper().GetCustomInventoryGenerationData(dtInventoryPosts.Rows[i], stockLedger);
                        sLevelFun._screenLevelStockLedgerList.Add(stockLedger);
                        // Entries are appended without merging, so several rows for the same tab
                        // each add their own ScreenLevelFunctionalityData.
                        configData.screenFunctionalityList.Add(sLevelFun);
                    }
                    else if (postTab.StartsWith("B"))
                    {
                        BFD bfd = _fdh.GetBFD(postTab, configData);
                        ScreenLevelFunctionalityData sLevelFun = new ScreenLevelFunctionalityData(0);
                        sLevelFun.address = postTab;

                        FTransStockLedgerData stockLedger = new FTransStockLedgerData(0);
                        stockLedger = new UserTransHelper().GetCustomInventoryGenerationData(dtInventoryPosts.Rows[i], stockLedger);
                        sLevelFun._screenLevelStockLedgerList.Add(stockLedger);
                        configData.screenFunctionalityList.Add(sLevelFun);
                    }
                }
            }

            return configData;
        }

        /// <summary>
        /// Handles other-table posting rows. Each row gets an FOtherTablesPostingsData seeded with
        /// its TableName and completed by GetOtherTablesPostingsData from the same row. The result
        /// is wrapped in its own functionality entry for the row's tab.
        /// </summary>
        private FTransFeaturesData AssingTablePostingsData(int menuItemId, FTransFeaturesData configData)
        {
            DataTable dt = new UserTransHelper().GetAssingTablePostingsData(menuItemId);

            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string postTab = dt.Rows[i]["TabName"].ToString();

                    // Only tabs starting with H or B produce an entry; both branches build the
                    // same structure.
                    if (postTab.StartsWith("H"))
                    {
                        ScreenLevelFunctionalityData sLevelFun = new ScreenLevelFunctionalityData(0);
                        sLevelFun.address = postTab;

                        FOtherTablesPostingsData otherPostings = new FOtherTablesPostingsData();
                        // TableName is set before the helper call, so it is already on the object
                        // the helper receives.
                        otherPostings.TableName = dt.Rows[i]["TableName"].ToString();
                        otherPostings = new UserTransHelper().GetOtherTablesPostingsData(dt.Rows[i], otherPostings);
                        
                        sLevelFun._screenLevelOtherTablesPostingsList.Add(otherPostings);
                        configData.screenFunctionalityList.Add(sLevelFun);
                    }
                    else if (postTab.StartsWith("B"))
                    {
                        BFD bfd = _fdh.GetBFD(postTab, configData);
                        ScreenLevelFunctionalityData sLevelFun = new ScreenLevelFunctionalityData(0);
                        sLevelFun.address = postTab;

                        FOtherTablesPostingsData otherPostings = new FOtherTablesPostingsData();
                        otherPostings.TableName = dt.Rows[i]["TableName"].ToString();
                        otherPostings = new UserTransHelper().GetOtherTablesPostingsData(dt.Rows[i], otherPostings);
                        
                        sLevelFun._screenLevelOtherTablesPostingsList.Add(otherPostings);
                        
                        configData.screenFunctionalityList.Add(sLevelFun);
                    }
                }
            }

            return configData;
        }

        /// <summary>
        /// Financial ledger rows follow the same pattern, using FTransLedgerData built by
        /// GetCustomFiancialGenerationData. For example, rows with tabs "H1" and "B2" yield two
        /// entries addressed "H1" and "B2", each holding one ledger.
        /// </summary>
        private FTransFeaturesData GetCustomFinancialPostingsData(int menuItemId, FTransFeaturesData configData)
        {
            DataTable dtFinPosts = new UserTransHelper().GetFinancialPostingsData(menuItemId);

            if (dtFinPosts != null && dtFinPosts.Rows.Count > 0)
            {
                for (int i = 0; i < dtFinPosts.Rows.Count; i++)
                {
                    string postTab = dtFinPosts.Rows[i]["TabName"].ToString();

                    if (postTab.StartsWith("H"))
                    {
                        ScreenLevelFunctionalityData sLevelFun = new ScreenLevelFunctionalityData(0);
                        sLevelFun.address = postTab;

                        FTransLedgerData ledger = new FTransLedgerData(0);
                        ledger = new UserTransHelper().GetCustomFiancialGenerationData(dtFinPosts.Rows[i], ledger);
                        sLevelFun._screenLevelLedgerList.Add(ledger);
                        configData.screenFunctionalityList.Add(sLevelFun);
                    }
                    else if (postTab.StartsWith("B"))
                    {
                        BFD bfd = _fdh.GetBFD(postTab, configData);
                        ScreenLevelFunctionalityData sLevelFun = new ScreenLevelFunctionalityData(0);
                        sLevelFun.address = postTab;

                        FTransLedgerData ledger = new FTransLedgerData(0);
                        ledger = new UserTransHelper().GetCustomFiancialGenerationData(dtFinPosts.Rows[i], ledger);
                        sLevelFun._screenLevelLedgerList.Add(ledger);
                        configData.screenFunctionalityList.Add(sLevelFun);
                    }
                }
            }

            return configData;
        }

        /// <summary>
        /// Adds one header button per set-off row, passing position 0 so that AddBtnToList places
        /// each button at the highest existing position on its tab. A null array, returned when
        /// there are no rows, adds nothing.
        /// </summary>
        private FTransFeaturesData AddCustomPendingSetoffButtonsToHeader(int menuItemId, FTransFeaturesData configData)
        {
            LandevelCustomPendingsSetoffData[] pendingSetoffBtns = GetCustomPendingSetoffButtons(menuItemId, configData);

            if (pendingSetoffBtns != null)
            {
                for (int i = 0; i < pendingSetoffBtns.Count(); i++)
                {
                    // The set-off data object itself travels as the button column's Tag.
                    AddBtnToList(configData, pendingSetoffBtns[i].ButtonName, pendingSetoffBtns[i].TabName, 0, pendingSetoffBtns[i]);
                }
            }

            return configData;
        }

        /// <summary>
        /// Loads the set-off button definitions for the menu item. As a side effect, it may also
        /// append one set-off entry to configData.screenFunctionalityList. The left join keeps
        /// buttons that have no set-off posting. Returns null when the query finds no rows.
        /// </summary>
        private LandevelCustomPendingsSetoffData[] GetCustomPendingSetoffButtons(int menuItemId, FTransFeaturesData configData)
        {
            LandevelCustomPendingsSetoffData[] btnNames = null;

            string query = " select  ButtonName as ButtonName, TabName as TabName, PendingTypeId as PendingTypeId," +
                                      " GettingQueryId as GettingQueryId, FillingQueryId as FillingQueryId ,SetoffValue as SetoffValue, " +
                                      " SetoffValueTabName as SetoffValueTabName " +
                                      " From dbo." + FTables.LandevelPendingsSetoff.ToString() + " a " +
                                      " Left join dbo." + FTables.LandevelPendingSetoffPostings.ToString() + " b On a.SetoffPostingId = b.PendingSetoffId " +
                                      " where MenuItemId = " + menuItemId.ToString();

            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);

            if (dt != null && dt.Rows.Count > 0)
            {
                btnNames = new LandevelCustomPendingsSetoffData[dt.Rows.Count];

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    btnNames[i] = new LandevelCustomPendingsSetoffData();
                    btnNames[i].ButtonName = dt.Rows[i]["ButtonName"].ToString();
                    // Convert.ToInt32 throws if PendingTypeId is NULL for a row.
                    btnNames[i].PendingTypeId = Convert.ToInt32(dt.Rows[i]["PendingTypeId"]);
                    btnNames[i].TabName = dt.Rows[i]["TabName"].ToString();
                    btnNames[i].GettingQueryId = dt.Rows[i]["GettingQueryId"].ToString();
                    btnNames[i].FillingQueryId = dt.Rows[i]["FillingQueryId"].ToString();
                    btnNames[i].TabName = dt.Rows[i]["TabName"].ToString();
                    btnNames[i].SetoffValue = dt.Rows[i]["SetoffValue"].ToString();
                    btnNames[i].SetoffValueTabName = dt.Rows[i]["SetoffValueTabName"].ToString();
                }
            }

            // A second query runs only when buttons exist. Its inner join and top(1) check whether
            // at least one set-off posting is joined for this menu item.
            if (btnNames != null && btnNames.Count() > 0)
            {
                string query2 = " select distinct   top(1)  SetoffValue, SetoffValueTabName, PendingSetoffId " +
                                                " From dbo." + FTables.LandevelPendingsSetoff.ToString() + " a " +
                                                " join dbo." + FTables.LandevelPendingSetoffPostings.ToString() + " b on a.SetoffPostingId = b.PendingSetoffId " +
                                                " where MenuItemId IN( " + menuItemId.ToString() + " ) ";

                DataTable dt2 = new GetDataBaseResultHelper().GetDataTableByQuery(query2);

                // When such a posting exists, exactly one set-off entry is added. It is built from
                // btnNames[0], so with several buttons only the first row's SetoffValue and
                // SetoffValueTabName are used.
                if (dt2 != null && dt2.Rows.Count > 0)
                {
                    TransPendingsSettoffData pending = new TransPendingsSettoffData();
                    // Key and PendingSetoffValue both receive the same SetoffValue text, and
                    // PendingId is the fixed string "PendingId".
                    pending.Key = btnNames[0].SetoffValue;

                    pending.PendingSetoffValue = btnNames[0].SetoffValue;
                    pending.PendingId = "PendingId";

                    ScreenLevelFunctionalityData screenLevelFun = new ScreenLevelFunctionalityData(0);
                    screenLevelFun.address = btnNames[0].SetoffValueTabName;
                    screenLevelFun._screenLevelPendingsSetoffList.Add(pending);
                    configData.screenFunctionalityList.Add(screenLevelFun);
                }
            }

            return btnNames;
        }

        /// <summary>
        /// Adds one header button per custom filling action. Each button goes on the tab held in
        /// TabName, which is filled from the FillingTabName column, at its configured Position; a
        /// Position of 0 falls back to the tab's highest existing position.
        /// </summary>
        private FTransFeaturesData AddLandevelButtonActionButtonsToHeader(int menuItemId, FTransFeaturesData configData)
        {
            LandevelCustomFillingData[] filldata = GetLandevelCustomFillingData(menuItemId);

            if (filldata != null)
            {
                for (int i = 0; i < filldata.Count(); i++)
                {
                    AddBtnToList(configData, filldata[i].ButtonName, filldata[i].TabName, filldata[i].ButtonPosition, filldata[i]);
                }
            }

            return configData;
        }

        /// <summary>
        /// Adds one header button per popup action, on the tab taken from the action's properties
        /// row, placed at that tab's highest existing position.
        /// </summary>
        private FTransFeaturesData AddLandevelPopupButtonActionButtonsToHeader(int menuItemId, FTransFeaturesData configData)
        {
            LandevelPopButtonActionData[] popbuttonactionsdata = GetLandevelPopupButtonActionsData(menuItemId);

            if (popbuttonactionsdata != null)
            {
                for (int i = 0; i < popbuttonactionsdata.Count(); i++)
                {
                    AddBtnToList(configData, popbuttonactionsdata[i].ButtonName, popbuttonactionsdata[i].TabName, 0, popbuttonactionsdata[i]);
                }
            }

            return configData;
        }

        /// <summary>
        /// Returns the popup button actions assigned to the menu item, restricted by the
        /// tool-master join to entries whose TypeId is PopupButtonNames. Returns null when none
        /// exist. The button caption comes from the SQL function LandevelToolMstName.
        /// </summary>
        public LandevelPopButtonActionData[] GetLandevelPopupButtonActionsData(int menuItemId)
        {
            LandevelPopButtonActionData[] btnActionNames = null;

            string query = "  select dbo.LandevelToolMstName(a.ButtonActionId) as ButtonName," +
                                      "a.ButtonActionId as ButtonActionId, b.TabName as TabName " +
                                      "from dbo." + FTables.LandevelAssignButtonActionData.ToString() + " a " +
                                      "join dbo." + FTables.LandevelButtonActionProperties.ToString() + " b on a.ButtonActionId = b.ButtonActionId " +
                                      " join dbo." + FTables.LandevelToolMst.ToString() + " c on a.ButtonActionId  = c.Id " +
                                      "where c.TypeId = " + Convert.ToInt32(FToolMstTypes.PopupButtonNames).ToString() +
                                      " and a.MenuItemId = " + menuItemId.ToString();

            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);

            if (dt != null && dt.Rows.Count > 0)
            {
                btnActionNames = new LandevelPopButtonActionData[dt.Rows.Count];

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    btnActionNames[i] = new LandevelPopButtonActionData();
                    btnActionNames[i].ButtonName = dt.Rows[i]["ButtonName"].ToString();
                    btnActionNames[i].TabName = dt.Rows[i]["TabName"].ToString();
                    // Convert.ToInt32 throws if ButtonActionId is NULL.
                    btnActionNames[i].ButtonActionId = Convert.ToInt32(dt.Rows[i]["ButtonActionId"]);
                }
            }

            return btnActionNames;
        }

        /// <summary>
        /// Returns the custom filling button actions for the menu item, restricted to tool-master
        /// entries whose TypeId is ButtonActionNames, or null when none exist. DISTINCT removes
        /// repeated rows produced by the joins.
        /// </summary>
        public LandevelCustomFillingData[] GetLandevelCustomFillingData(int menuItemId)
        {
            LandevelCustomFillingData[] filldata = null;

            string query = " select distinct a.MenuItemId as MenuItemId, b.ButtonActionId as ButtonActionId " +
                                      ",dbo.LandevelToolMstName(b.ButtonActionId) as ButtonName, c.TabName as FillingTabName, a.Position as Position, a.TabName as TabName " +
                                      "from dbo." + FTables.LandevelAssignButtonActionData.ToString() + " a " +
                                      " join dbo." + FTables.LandevelButtonActionData.ToString() + " b on a.ButtonActionId = b.ButtonActionId " +
                                      " Join dbo." + FTables.LandevelButtonActionProperties.ToString() + " c on b.ButtonActionId = c.ButtonActionId " +
                                      " Join dbo." + FTables.LandevelToolMst.ToString() + " d on c.ButtonActionId = d.Id " +
                                      "Where a.MenuItemId =" + menuItemId.ToString() +
                                      " and d.TypeId = " + Convert.ToInt32(FToolMstTypes.ButtonActionNames).ToString();

            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);

            if (dt != null && dt.Rows.Count > 0)
            {
                filldata = new LandevelCustomFillingData[dt.Rows.Count];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    filldata[i] = new LandevelCustomFillingData();
                    filldata[i].ButtonName = dt.Rows[i]["ButtonName"].ToString();
                    // TabName receives the properties tab (c.TabName aliased as FillingTabName),
                    // which is where AddLandevelButtonActionButtonsToHeader places the button. The
                    // assignment row's own tab (a.TabName) goes to ButtonTabName.
                    filldata[i].TabName = dt.Rows[i]["FillingTabName"].ToString();
                    filldata[i].ButtonActionId = Convert.ToInt32(dt.Rows[i]["ButtonActionId"]);
                    // Convert.ToInt32 throws on a NULL Position; a 0 here means the button is
                    // placed at the tab's highest position.
                    filldata[i].ButtonPosition = Convert.ToInt32(dt.Rows[i]["Position"]);
                    filldata[i].ButtonTabName = dt.Rows[i]["TabName"].ToString();
                    if (dt.Columns.Contains("MenuItemId"))
                        filldata[i].MenuItemId = Convert.ToInt32(dt.Rows[i]["MenuItemId"]);
                }
            }

            return filldata;
        }

        /// <summary>
        /// Appends a button pseudo-column to HeaderColsList for the given tab. Nothing is added
        /// when _fdh returns no header column list for tabName, so a button aimed at an unknown tab
        /// is dropped without error. The tag argument carries the source data object (set-off,
        /// filling or popup data) onto the column's Tag.
        /// </summary>
        private void AddBtnToList(FTransFeaturesData configData, string buttonName, string tabName, int position, object tag)
        {
            TransColumnPropertiesData[] cols = _fdh.GetHeaderColsList(tabName, configData);

            if (cols != null)
            {
                // The column name is the caption with every whitespace character removed, so "Fill
                // Items" becomes "FillItems", while Caption keeps the original text.
                string name = string.Concat(buttonName.Where(x => !Char.IsWhiteSpace(x)));

                TransColumnPropertiesData btnAction = new TransColumnPropertiesData();
                btnAction.ColumnName = name;
                btnAction.DataType = FDataTypes.Button.ToString();
                btnAction.Caption = buttonName;
                btnAction.Address = tabName;
                btnAction.Tag = tag;

                // Position 0 means no configured position, and the button takes the largest
                // Position among the tab's existing columns. Columns at 1, 4 and 7 give 7, so the
                // button shares that slot with the last column. Max throws if cols is empty.
                if (position == 0)
                    btnAction.Position = cols.Max(x => x.Position);
                else
                    btnAction.Position = position;

                // Buttons get a fixed width of 230.
                btnAction.Width = 230;

                // The button is added to the shared header list and is told apart from other tabs'
                // columns only by its Address.
                configData.HeaderColsList.Add(btnAction);
            }
        }

        /// <summary>
        /// Merges user-defined columns into the configuration, grouped by distinct Address. Header
        /// columns go into the shared HeaderColsList in both branches; when the header tab has no
        /// columns yet, a new HFD with that address is also registered in HfdList. Body columns go
        /// into the matching BFD's bodyColsList, or into a new BFD appended to BfdList. Addresses
        /// starting with neither H nor B are ignored.
        /// </summary>
        public FTransFeaturesData GetUserDefinedColumns(int menuItemId, FTransFeaturesData configData)
        {
            TransColumnPropertiesData[] userDefinedCols = _tch.GetUserDefinedColumnsList(menuItemId);

            if (userDefinedCols != null && userDefinedCols.Count() > 0)
            {
                // For example, columns addressed H1, H1, B2 and B3 give headerAdd ["H1"] and
                // bodyAdd ["B2", "B3"].
                List<string> headerAdd = userDefinedCols.Where(x => x.Address.StartsWith("H"))
                                                                              .Select(x => x.Address).Distinct().ToList();

                if (headerAdd != null && headerAdd.Count() > 0)
                {
                    foreach (string address in headerAdd)
                    {
                        // The tab counts as existing only when _fdh returns a non-empty column
                        // list for the address.
                        TransColumnPropertiesData[] currAddressCols = _fdh.GetHeaderColsList(address, configData);

                        if (currAddressCols != null && currAddressCols.Count() > 0)
                        {
                            List<TransColumnPropertiesData> cols = userDefinedCols.Where(x => x.Address.Equals(address)).ToList();
                            if (cols.Count > 0) configData.HeaderColsList.AddRange(cols);
                        }
                        else
                        {
                            // A new header tab descriptor is created so that the added columns
                            // have a tab to belong to.
                            HFD hfd = new HFD(0);
                            hfd.address = address;

                            List<TransColumnPropertiesData> headCols = userDefinedCols.Where(x => x.Address.Equals(address)).ToList();
                            if (headCols.Count > 0) configData.HeaderColsList.AddRange(headCols);

                            configData.HfdList.Add(hfd);
                        }
                    }
                }

                List<string> bodyAdd = userDefinedCols.Where(x => x.Address.StartsWith("B"))
                                                                             .Select(x => x.Address).Distinct().ToList();

                if (bodyAdd != null && bodyAdd.Count() > 0)
                {
                    foreach (string address in bodyAdd)
                    {
                        // A BFD whose address is empty is treated as not found.
                        BFD fd = _fdh.GetBFD(address, configData);

                        if (!string.IsNullOrEmpty(fd.address))
                        {
                            // An existing body tab may carry a null column list, so one is created
                            // before columns are added.
                            if (fd.bodyColsList == null) fd.bodyColsList = new List<TransColumnPropertiesData>();

                            if (fd.bodyColsList != null)
                            {
                                List<TransColumnPropertiesData> filterCols = userDefinedCols.Where(x => x.Address.Equals(address)).ToList();
                                if (filterCols.Count > 0) fd.bodyColsList.AddRange(filterCols);
                            }
                        }
                        else
                        {
                            // For a new body tab, the columns are added only if BFD(0) initialises
                            // bodyColsList; the BFD is appended to BfdList in either case.
                            fd = new BFD(0);
                            fd.address = address;

                            if (fd.bodyColsList != null)
                            {
                                List<TransColumnPropertiesData> bodyCols = userDefinedCols.Where(x => x.Address.Equals(address)).ToList();
                                if (bodyCols.Count > 0) fd.bodyColsList.AddRange(bodyCols);
                            }

                            configData.BfdList.Add(fd);
                        }
                    }
                }
            }

            return configData;
        }

        /// <summary>
        /// Loads the configuration for this menu item and user role as JSON and applies it. The raw
        /// JSON is kept in configJSONFormat. Each array element's ConfigurationValues property
        /// holds a second JSON string, whose TransactionConfiguration, Header and Body sections are
        /// read. When several rows come back, flag values from later rows overwrite earlier ones.
        /// </summary>
        public FTransFeaturesData GetTransConfigurationValues(int menuitemId, Int64 userRoleId, FTransFeaturesData configData)
        {
            string query = " Select ConfigurationValues From dbo." + FTables.TransConfiguration.ToString() +
                                     " Where MenuItemId In (" + menuitemId.ToString() + ") " +
                                     " And UserRoleId In (" + userRoleId.ToString() + ")";

            // A null or empty result skips everything and leaves configData unchanged.
            string configJSON = new DBHelper().GetJSONResult(query);

            if (!string.IsNullOrEmpty(configJSON))
            {
                configData.configJSONFormat = configJSON;

                // The result is expected to be a JSON array of row objects; JArray.Parse throws if
                // the text is not a JSON array.
                JArray array = JArray.Parse(configJSON);

                foreach (JObject obj in array)
                {
                    foreach (JToken header in obj.Children())
                    {
                        // Children of a JObject are JProperty tokens, which makes this cast valid
                        // for each child.
                        JProperty jprop = (JProperty)header;

                        if (jprop.Name.Equals("ConfigurationValues"))
                        {
                            // The property value is itself JSON text, so it is parsed a second
                            // time into configObj.
                            JObject configObj = new JSONHelper().GetJObjectByString(jprop.Value.ToString());

                            JToken transTitle = configObj["TransactionConfiguration"];

                            // Flags are stored as integers: 0 gives false and any other value
                            // gives true, so "SendSMS": 1 sets SendSMS to true. A missing key
                            // leaves the existing value.
                            if (transTitle.Type == JTokenType.Object && transTitle["SendSMS"] != null)
                                configData.SendSMS = Convert.ToBoolean((int)transTitle["SendSMS"]);

                            if (transTitle.Type == JTokenType.Object && transTitle["SendEmail"] != null)
                                configData.SendEmail = Convert.ToBoolean((int)transTitle["SendEmail"]);

                            // Window sizes are read as int and widened to double, so 600 becomes
                            // 600.0.
                            if (transTitle.Type == JTokenType.Object && transTitle["WindowHeight"] != null)
                                configData.WindowHeight = Convert.ToDouble((int)transTitle["WindowHeight"]);

                            if (transTitle.Type == JTokenType.Object && transTitle["WindowWidth"] != null)
                                configData.WindowWidth = Convert.ToDouble((int)transTitle["WindowWidth"]);


                            JToken headerTitle = configObj["Header"];
                            if (headerTitle.Type == JTokenType.Object)
                            {
                                // Header settings under Header.HeaderData are passed to
                                // GetConfigColsList together with the full HeaderColsList.
                                JToken headData = configObj.SelectToken("Header.HeaderData");
                                if (headData != null)
                                {
                                    List<TransColumnPropertiesData> headerList = _tch.GetConfigColsList(headData, configData.HeaderColsList);
                                }
                            }

                            JToken bodyTitle = configObj["Body"];
                            if (bodyTitle.Type == JTokenType.Object)
                            {
                                JToken bodData = configObj.SelectToken("Body.BodyData");
                                if (bodData != null)
                                {
                                    // Body settings are applied against one flattened list holding
                                    // the columns of every body tab whose address starts with B.
                                    // For example, B1 with 3 columns and B2 with 2 columns give
                                    // one list of 5.
                                    List<TransColumnPropertiesData> bodyColsList = configData.BfdList.Where(y => y.address.StartsWith("B"))
                                                                                              .SelectMany(x => x.bodyColsList).ToList();

                                    List<TransColumnPropertiesData> bodyList = _tch.GetConfigColsList(bodData, bodyColsList);
                                }
                            }

                        }
                    }
                }
            }

            return configData;
        }


    }
}
