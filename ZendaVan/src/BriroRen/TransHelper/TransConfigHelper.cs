/*
 * Builds the column layout for a transaction screen from XML stored in the database, then lays a
 * per-role configuration over it. ApplyConfiguration first fills a TransFeaturesData through
 * GetColumnsList. That runs GetTransColumnsList, which parses header and body blocks from a table
 * named by the menu id, and then GetUserDefinedColumns, which adds rows from UserDataStructure to
 * those blocks by address prefix. It then reads ConfigurationValues for the menu and the session's
 * role. For each Header or Body element it builds an ordered list: configured columns first,
 * updated from the configuration, then built columns the configuration does not name. Every query
 * uses BaseMenuItemId when it is positive, otherwise MenuItemId.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ZendaVan.BriroRen.TransHelper
{
    /// <summary>
    /// Stateless apart from the object given to the constructor, so one instance can serve repeated
    /// ApplyConfiguration calls for different menus.
    /// </summary>
    public class TransConfigHelper
    {
        #region BasicLevelMethods

        /// <summary>
        /// Passed as the owner of every TransFeaturesData built here, and cast with "as" to
        /// IMenuItem for body menu items, so an object that is not an IMenuItem reaches
        /// CustomMenuItem as null.
        /// </summary>
        private Object _obj;

        public TransConfigHelper(object obj)
        {
            _obj = obj;
        }

        /// <summary>
        /// Returns the built columns together with the configured lists. When the configuration
        /// query returns an empty string, or its root has no Header child, headerConfigList and
        /// bodyConfigList are not assigned here. In that case the caller gets only the raw header,
        /// body and user-defined columns.
        /// </summary>
        public TransFeaturesData ApplyConfiguration(FusilMenuItemData FMData)
        {
            TransFeaturesData confData = new TransFeaturesData(_obj);
            confData = GetColumnsList(confData, FMData);

            int MenuId = FMData.MenuItemId;

            // Example: MenuItemId 12 with BaseMenuItemId 5 queries menu 5; a BaseMenuItemId of 0
            // or less keeps 12. The same rule is repeated in GetTransColumnsList and
            // GetUserDefinedColumns, so the three queries agree on the menu.
            if (FMData.BaseMenuItemId > 0) MenuId = FMData.BaseMenuItemId;

            // The role comes from the static LoginUserSession, so a user must be logged in before
            // this runs, and the result depends on that session's role rather than on any
            // parameter.
            string query = " Select ConfigurationValues From dbo.TransactionConfiguration " +
                          " Where MenuItemId In (" + MenuId + ") " +
                          " And UserRoleId In (" + LoginUserSession._userRoleId + ") ";

            string result = new GetDataBaseResultHelper().GetResultFromDB(query);

            if (!string.IsNullOrEmpty(result))
            {
                // The returned string is parsed as a single XML element, so non-XML text makes
                // XElement.Parse throw an XmlException.
                XElement TransBlocksXEle = XElement.Parse(result);

                // A Body element is processed only when a Header element also exists under the
                // same root; a configuration holding only Body leaves both configured lists
                // unassigned.
                if (TransBlocksXEle.Element("Header") != null)
                {
                    foreach (XElement eachXEle in TransBlocksXEle.Elements())
                    {
                        if (eachXEle.Name.ToString().Equals("Header"))
                        {
                            // All header blocks are flattened into one list. A configured
                            // ColumnName is matched against the first column with that name in any
                            // header block, whatever block it sits in.
                            List<TransColumnPropertiesData> headerConfigColumsList = confData.TransHeaderColsList.SelectMany(x => x.headerColsList).ToList();
                            List<TransColumnPropertiesData> configColumsList = GetConfigColsList(eachXEle, headerConfigColumsList);
                            // Columns in the built list that no configuration child names. They
                            // are appended after the configured ones, so columns added to the
                            // layout after the configuration was saved appear at the end.
                            List<TransColumnPropertiesData> addToConfigColumsList = AddNewlyAddedColumnsToList(eachXEle, headerConfigColumsList);

                            // Replaced on every Header element, so if the root held two Header
                            // elements only the last one would survive.
                            confData.headerConfigList = new List<TransColumnPropertiesData>();
                            confData.headerConfigList.AddRange(configColumsList);
                            confData.headerConfigList.AddRange(addToConfigColumsList);
                        }
                        else if (eachXEle.Name.ToString().Equals("Body"))
                        {
                            // Only body blocks whose address starts with "B" take part. Blocks
                            // from the table with another address contribute nothing to
                            // bodyConfigList.
                            List<TransColumnPropertiesData> bodyConfigColumsList = confData.TransBodyColsList.Where(y => y.address.StartsWith("B")).SelectMany(x => x.bodyColsList).ToList();
                            List<TransColumnPropertiesData> configColumsList = GetConfigColsList(eachXEle, bodyConfigColumsList);
                            List<TransColumnPropertiesData> addToConfigColumsList = AddNewlyAddedColumnsToList(eachXEle, bodyConfigColumsList);

                            confData.bodyConfigList = new List<TransColumnPropertiesData>();
                            confData.bodyConfigList.AddRange(configColumsList);
                            confData.bodyConfigList.AddRange(addToConfigColumsList);
                        }
                    }
                }
            }

            return confData;
        }

        /// <summary>
        /// The order matters. GetTransColumnsList creates TransHeaderColsList and
        /// TransBodyColsList, and GetUserDefinedColumns then appends to those blocks by address.
        /// Run the other way round, the lists would be replaced and the user-defined placements
        /// lost.
        /// </summary>
        private TransFeaturesData GetColumnsList(TransFeaturesData configData, FusilMenuItemData FMData)
        {
            List<TransColumnPropertiesData> colsList = new List<TransColumnPropertiesData>();

            configData = GetTransColumnsList(FMData, configData);

            configData = GetUserDefinedColumns(FMData, configData);

            if (configData.TransUserDefinedColumnsList != null && configData.TransUserDefinedColumnsList.Count() > 0)
                colsList.AddRange(configData.TransUserDefinedColumnsList);

            return configData;
        }

        #endregion

        #region GettingAllTransactionsColumnsMethods

        /// <summary>
        /// Public entry that resolves the menu id and hands the query result to
        /// GetTransFeaturesData, which fills configData in place and returns it.
        /// </summary>
        public TransFeaturesData GetTransColumnsList(FusilMenuItemData fmData, TransFeaturesData configData)
        {
            List<TransColumnPropertiesData> colsList = new List<TransColumnPropertiesData>();

            int menuid = fmData.MenuItemId;

            if (fmData.BaseMenuItemId > 0)
            {
                menuid = fmData.BaseMenuItemId;
            }

            // The menu id is used as a table name inside brackets. FOR XML RAW('Data'),
            // ROOT('TransData') returns each row as a Data element under a TransData root, which
            // is the shape GetTransFeaturesData walks.
            string query = "Select * From dbo.[" + menuid + "] for xml raw('Data'), root('TransData')";
            string result = new GetDataBaseResultHelper().GetResultFromDB(query);

            configData = GetTransFeaturesData(result, configData);
            return configData;
        }
        /// <summary>
        /// Walks a fixed depth. Header, Body, TransPendings and TransLedger are only recognised as
        /// elements four levels below each row element; same-named elements at any other depth are
        /// ignored. An empty or null result returns configData untouched.
        /// </summary>
        public TransFeaturesData GetTransFeaturesData(string result, TransFeaturesData configData)
        {
            if (!string.IsNullOrEmpty(result))
            {
                XElement properties = XElement.Parse(result);

                foreach (XElement transXEle in properties.Elements())
                {
                    // DefaultVS is taken from the row element itself. Rows without the attribute
                    // keep whatever value was set before.
                    if (transXEle.Attribute("DefaultVS") != null)
                        configData.DefaultVS = transXEle.Attribute("DefaultVS").Value;

                    // Both lists are recreated for every row element, so with several rows only
                    // the blocks of the last row remain.
                    configData.TransHeaderColsList = new List<TransHeaderFeaturesData>();
                    configData.TransBodyColsList = new List<TransBodyFeaturesData>();

                    foreach (XElement dataXEle in transXEle.Elements())
                    {
                        foreach (XElement blocksXEle in dataXEle.Elements())
                        {
                            foreach (XElement dataBlocksXEle in blocksXEle.Elements())
                            {
                                foreach (XElement hXEle in dataBlocksXEle.Elements())
                                {
                                    if (hXEle.Name.ToString().Equals("Header"))
                                    {
                                        foreach (XElement HTabXEle in hXEle.Elements())
                                        {
                                            TransHeaderFeaturesData headerData = new TransHeaderFeaturesData(0);

                                            if (HTabXEle.Attribute("MaxHeaderHeight") != null)
                                                headerData.MaxHeaderHeight = Convert.ToDouble(HTabXEle.Attribute("MaxHeaderHeight").Value);

                                            if (HTabXEle.Attribute("GridLength") != null)
                                                headerData.GridLength = Convert.ToDouble(HTabXEle.Attribute("GridLength").Value);

                                            if (HTabXEle.Attribute("GBName") != null)
                                                headerData.GBName = HTabXEle.Attribute("GBName").Value;

                                            if (HTabXEle.Attribute("Address") != null)
                                                headerData.address = HTabXEle.Attribute("Address").Value;

                                            // The block's address is passed as the fallback for
                                            // columns that carry no Address of their own; see
                                            // GetTransColData.
                                            List<TransColumnPropertiesData> headerCols = GetHeaderColsList(HTabXEle, headerData.address);

                                            headerData.headerColsList.AddRange(headerCols);

                                            configData.TransHeaderColsList.Add(headerData);
                                        }
                                    }
                                    else if (hXEle.Name.ToString().Equals("Body"))
                                    {
                                        foreach (XElement BTabXEle in hXEle.Elements())
                                        {
                                            // One body block per child of Body. Its columns and
                                            // context-menu entries are added by GetBodyColsList,
                                            // which fills this same object and returns it.
                                            TransBodyFeaturesData bodyData = new TransBodyFeaturesData(0); ;

                                            if (BTabXEle.Attribute("TabName") != null)
                                                bodyData.TabName = BTabXEle.Attribute("TabName").Value;

                                            if (BTabXEle.Attribute("RequiredFooter") != null)
                                                bodyData.RequiredFooter = Convert.ToInt32(BTabXEle.Attribute("RequiredFooter").Value);

                                            if (BTabXEle.Attribute("Address") != null)
                                                bodyData.address = BTabXEle.Attribute("Address").Value;

                                            bodyData = GetBodyColsList(BTabXEle, bodyData);

                                            configData.TransBodyColsList.Add(bodyData);
                                        }
                                    }
                                    else if (hXEle.Name.ToString().Equals("TransPendings"))
                                    {
                                        configData = TransPendingsFillingProcess(hXEle, configData);
                                    }
                                    else if (hXEle.Name.ToString().Equals("TransLedger"))
                                    {
                                        configData = TransLedgerFillingProcess(hXEle, configData);
                                    }

                                }
                            }
                        }
                    }
                }
            }
            return configData;
        }

        private TransFeaturesData TransPendingsFillingProcess(XElement headerColsXEle, TransFeaturesData configData)
        {
            foreach (XElement hDataXEle in headerColsXEle.Elements())
            {

            }
            return configData;
        }

        private TransFeaturesData TransLedgerFillingProcess(XElement headerColsXEle, TransFeaturesData configData)
        {
            foreach (XElement hDataXEle in headerColsXEle.Elements())
            {

            }
            return configData;
        }

        /// <summary>
        /// Unlike GetBodyColsList, this does not filter by element name: every child of a header
        /// block becomes a column, in document order.
        /// </summary>
        private List<TransColumnPropertiesData> GetHeaderColsList(XElement colsXEle, string address)
        {
            List<TransColumnPropertiesData> mainColsList = new List<TransColumnPropertiesData>();
            foreach (XElement hColsDataXEle in colsXEle.Elements())
            {
                TransColumnPropertiesData colsData = GetTransColData(hColsDataXEle, address);

                mainColsList.Add(colsData);
            }
            return mainColsList;
        }


        /// <summary>
        /// Only BodyColumnsData children become columns and only MenuItem children produce menu
        /// entries; any other child is ignored. Menu entries without a MenuItemName attribute are
        /// skipped, and each created entry is tagged with the block's address.
        /// </summary>
        private TransBodyFeaturesData GetBodyColsList(XElement colsXEle, TransBodyFeaturesData bfd)
        {
            foreach (XElement hColsDataXEle in colsXEle.Elements())
            {
                if (hColsDataXEle.Name.ToString().Equals("BodyColumnsData"))
                {
                    TransColumnPropertiesData colsData = GetTransColData(hColsDataXEle, bfd.address);

                    bfd.bodyColsList.Add(colsData);
                }
                else if (hColsDataXEle.Name.ToString().Equals("MenuItem"))
                {
                    foreach (XElement menuXEle in hColsDataXEle.Elements())
                    {
                        if (menuXEle.Attribute("MenuItemName") != null)
                        {
                            CustomMenuItem menuItem = new CustomMenuItem(_obj as IMenuItem, menuXEle.Attribute("MenuItemName").Value);
                            menuItem.address = bfd.address;
                            bfd._menuItemsList.Add(menuItem);
                        }
                    }
                }

            }
            return bfd;
        }

        /// <summary>
        /// Every attribute is optional; a missing one leaves the default set by
        /// TransColumnPropertiesData. Address falls back to the block address. Example: a column
        /// with no Address inside block "B1" gets "B1".
        /// </summary>
        private TransColumnPropertiesData GetTransColData(XElement colsDataXEle, string address)
        {
            TransColumnPropertiesData coldata = new TransColumnPropertiesData();

            if (colsDataXEle.Attribute("ColumnName") != null)
                coldata.ColumnName = colsDataXEle.Attribute("ColumnName").Value;
            if (colsDataXEle.Attribute("Caption") != null)
                coldata.Caption = colsDataXEle.Attribute("Caption").Value;
            if (colsDataXEle.Attribute("Position") != null)
                coldata.Position = Convert.ToInt32(colsDataXEle.Attribute("Position").Value);
            if (colsDataXEle.Attribute("DataType") != null)
                coldata.DataType = colsDataXEle.Attribute("DataType").Value;
            if (colsDataXEle.Attribute("Address") != null)
                coldata.Address = colsDataXEle.Attribute("Address").Value;
            else
                coldata.Address = address;

            if (colsDataXEle.Attribute("TableName") != null)
                coldata.TableName = colsDataXEle.Attribute("TableName").Value;
            if (colsDataXEle.Attribute("TableColumnName") != null)
                coldata.TableColumnName = colsDataXEle.Attribute("TableColumnName").Value;

            if (colsDataXEle.Attribute("Width") != null)
                coldata.Width = Convert.ToDouble(colsDataXEle.Attribute("Width").Value);

            // TypeId lands in MstTypeGroup.Id. GetConfigColsList later uses a positive Id to
            // decide that a DefaultValue is a master record id rather than plain text.
            if (colsDataXEle.Attribute("TypeId") != null)
                coldata.MstTypeGroup.Id = Convert.ToInt32(colsDataXEle.Attribute("TypeId").Value);

            if (colsDataXEle.Attribute("ConfigTypeId") != null)
                coldata.ConfigTypeId = Convert.ToInt32(colsDataXEle.Attribute("ConfigTypeId").Value);
            // Flags are stored as integers and read through Convert.ToInt32. "0" gives false and
            // any other number gives true, so "2" is true. Text such as "true" throws
            // FormatException.
            if (colsDataXEle.Attribute("IsHidden") != null)
                coldata.IsHidden = Convert.ToBoolean(Convert.ToInt32(colsDataXEle.Attribute("IsHidden").Value));
            if (colsDataXEle.Attribute("IsRequired") != null)
                coldata.IsRequired = Convert.ToBoolean(Convert.ToInt32(colsDataXEle.Attribute("IsRequired").Value));
            if (colsDataXEle.Attribute("IsReadOnly") != null)
                coldata.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(colsDataXEle.Attribute("IsReadOnly").Value));
            return coldata;
        }

        #endregion

        #region GettingAllUserDefinedColumnsMethods

        /// <summary>
        /// Reads user-defined columns for the menu and does two things with each one. It adds the
        /// column to the matching header or body block in configData, and it also collects all of
        /// them into TransUserDefinedColumnsList. When the query returns an empty string, that list
        /// ends up empty.
        /// </summary>
        public TransFeaturesData GetUserDefinedColumns(FusilMenuItemData fmData, TransFeaturesData configData)
        {
            List<TransColumnPropertiesData> masterColsList = new List<TransColumnPropertiesData>();

            int menuid = fmData.MenuItemId;
            if (fmData.BaseMenuItemId > 0)
            {
                menuid = fmData.BaseMenuItemId;
            }

            // Rows come back in EntityId order. FOR XML RAW leaves out attributes for NULL
            // columns, so a row with no matching function or properties record has no
            // FunctionName, FunctionParameter, Property or ParentColumnName attribute. TypeId is
            // read back under the alias MstType.
            string query = "Select MenuItemId as MenuItemId, ColumnName as ColumnName, Caption as Caption, Address as Address, DataType as DataType, ColumnType as ColumnType, Position as Position, dbo.MstTypeName(TypeId) As TypeName, TypeId as MstType, ColumnCategory as ColumnCategory, TableColumnName as TableColumnName, TableName as TableName, a.FunctionId as FunctionId, b.FunctionName as FunctionName, b.FunctionParameter as FunctionParameter, b.FunctionCode as FunctionCode, c.Property as Property,  c.ParentColumnName as  ParentColumnName,  a.Width as Width " +
                                " from dbo.UserDataStructure a " +
                                " Left Join  dbo.FusilFunctions b on a.FunctionId = b.FunctionId " +
                                " Left Join dbo.FusilPropertiesColumns c On a.ColumnId = c.ColumnId " +
                                " where MenuItemId=" + menuid + " Order by a.EntityId " +
                                " For xml raw('Data'), root('Root')";

            string result = new GetDataBaseResultHelper().GetResultFromDB(query);


            if (!string.IsNullOrEmpty(result))
            {
                XElement userDefinedCols = XElement.Parse(result);
                foreach (XElement eachColXEle in userDefinedCols.Elements())
                {
                    TransColumnPropertiesData coldata = new TransColumnPropertiesData();
                    // ColumnName, Caption, DataType, ColumnType, Address, Position, TableName and
                    // TableColumnName must be present on every row. Any missing one throws
                    // NullReferenceException.
                    coldata.ColumnName = eachColXEle.Attribute("ColumnName").Value;
                    coldata.Caption = eachColXEle.Attribute("Caption").Value;
                    coldata.DataType = eachColXEle.Attribute("DataType").Value;
                    coldata.ColumnType = eachColXEle.Attribute("ColumnType").Value;

                    // MstType is read with Convert.ToInt64 here, while GetTransColData reads
                    // TypeId with Convert.ToInt32. An id above the Int32 range is accepted only on
                    // this path.
                    if (eachColXEle.Attribute("MstType") != null)
                        coldata.MstTypeGroup.Id = Convert.ToInt64(eachColXEle.Attribute("MstType").Value);

                    if (eachColXEle.Attribute("ConfigTypeId") != null)
                        coldata.ConfigTypeId = Convert.ToInt32(eachColXEle.Attribute("ConfigTypeId").Value);
                    if (eachColXEle.Attribute("IsHidden") != null)
                        coldata.IsHidden = Convert.ToBoolean(Convert.ToInt32(eachColXEle.Attribute("IsHidden").Value));
                    if (eachColXEle.Attribute("IsRequired") != null)
                        coldata.IsRequired = Convert.ToBoolean(Convert.ToInt32(eachColXEle.Attribute("IsRequired").Value));
                    if (eachColXEle.Attribute("IsReadOnly") != null)
                        coldata.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(eachColXEle.Attribute("IsReadOnly").Value));
                    if (eachColXEle.Attribute("ParentColumnName") != null)
                        coldata.ParentColumnName = eachColXEle.Attribute("ParentColumnName").Value;
                    if (eachColXEle.Attribute("Property") != null)
                        coldata.Property = eachColXEle.Attribute("Property").Value;

                    // Only rows whose ColumnType is exactly "Function" (case-sensitive) read
                    // function data. FunctionId must then be present, or Attribute returns null
                    // and reading Value throws.
                    if (coldata.ColumnType.Equals("Function"))
                    {
                        coldata.Function.FunctionId = Convert.ToInt32(eachColXEle.Attribute("FunctionId").Value);
                        if (eachColXEle.Attribute("FunctionName") != null)
                        {
                            coldata.Function.FunctionName = eachColXEle.Attribute("FunctionName").Value;
                        }
                        if (eachColXEle.Attribute("FunctionParameter") != null)
                        {
                            coldata.Function.FunctionParameter = eachColXEle.Attribute("FunctionParameter").Value;
                        }

                        // Each comma-separated piece loses its first three characters, and empty
                        // pieces leave a null slot so positions line up with the original list.
                        // Example: "ab:one,,cd:two" gives ["one", null, "two"]. A non-empty piece
                        // shorter than three characters makes Remove throw
                        // ArgumentOutOfRangeException.
                        string[] funParamsArray = coldata.Function.FunctionParameter.Split(',');
                        if (funParamsArray != null && funParamsArray.Count() > 0)
                        {
                            coldata.funParametersArray = new string[funParamsArray.Count()];
                            int count = 0;
                            foreach (string eachFunParam in funParamsArray)
                            {
                                if (!string.IsNullOrEmpty(eachFunParam))
                                {
                                    string param = eachFunParam.Remove(0, 3);
                                    coldata.funParametersArray[count] = param;
                                }
                                count += 1;
                            }
                        }

                        // FunctionCode children are walked in order and each overwrites the code.
                        // The last child's Code attribute wins, and a child without Code throws.
                        foreach (XElement funCodeXEle in eachColXEle.Elements())
                        {
                            if (funCodeXEle.Name.ToString().Equals("FunctionCode"))
                            {
                                foreach (XElement funCodelXEle in funCodeXEle.Elements())
                                {
                                    coldata.Function.FunctionCode = funCodelXEle.Attribute("Code").Value;
                                }
                            }
                        }
                    }

                    coldata.Address = eachColXEle.Attribute("Address").Value;
                    coldata.Position = Convert.ToInt32(eachColXEle.Attribute("Position").Value);
                    coldata.TableName = eachColXEle.Attribute("TableName").Value;
                    coldata.TableColumnName = eachColXEle.Attribute("TableColumnName").Value;
                    if (eachColXEle.Attribute("NonPostingColumn") != null)
                        coldata.NonPostingColumn = Convert.ToInt32(eachColXEle.Attribute("NonPostingColumn").Value);

                    if (eachColXEle.Attribute("Width") != null)
                        coldata.Width = Convert.ToDouble(eachColXEle.Attribute("Width").Value);

                    // Placement depends on the address prefix, which is case-sensitive. "H" goes
                    // to the first header block with the same address, "B" to the first body block
                    // with the same address, and a new block is created at the end of the list
                    // when none matches. Any other prefix only reaches
                    // TransUserDefinedColumnsList. Example: address "H2" with no "H2" block adds a
                    // new block holding just this column.
                    if (coldata.Address.StartsWith("H"))
                    {
                        // Placement needs the block lists that GetTransColumnsList creates. If
                        // they are null the column is only kept in the master list.
                        if (configData.TransHeaderColsList != null)
                        {
                            List<TransHeaderFeaturesData> headerData = configData.TransHeaderColsList.Where(x => x.address.Equals(coldata.Address)).ToList();
                            if (headerData != null && headerData.Count > 0)
                            {
                                TransHeaderFeaturesData headerFeaturesData = new TransHeaderFeaturesData(0);
                                headerFeaturesData.address = coldata.Address;

                                if (headerData[0].headerColsList != null)
                                    headerData[0].headerColsList.Add(coldata);

                            }
                            else
                            {
                                TransHeaderFeaturesData headerFeaturesData = new TransHeaderFeaturesData(0);
                                headerFeaturesData.address = coldata.Address;

                                if (headerFeaturesData.headerColsList != null)
                                    headerFeaturesData.headerColsList.Add(coldata);

                                configData.TransHeaderColsList.Add(headerFeaturesData);
                            }
                        }
                    }
                    else if (coldata.Address.StartsWith("B"))
                    {
                        // Same matching as the header branch. Only the first block with an equal
                        // address receives the column, even if the table produced two blocks with
                        // that address.
                        if (configData.TransBodyColsList != null)
                        {
                            List<TransBodyFeaturesData> bodyData = configData.TransBodyColsList.Where(x => x.address.Equals(coldata.Address)).ToList();
                            if (bodyData != null && bodyData.Count > 0)
                            {
                                TransBodyFeaturesData bodyFeaturesData = new TransBodyFeaturesData(0);
                                bodyFeaturesData.address = coldata.Address;

                                if (bodyData[0].bodyColsList != null)
                                    bodyData[0].bodyColsList.Add(coldata);

                            }
                            else
                            {
                                TransBodyFeaturesData bodyFeaturesData = new TransBodyFeaturesData(0);
                                bodyFeaturesData.address = coldata.Address;

                                if (bodyFeaturesData.bodyColsList != null)
                                    bodyFeaturesData.bodyColsList.Add(coldata);

                                configData.TransBodyColsList.Add(bodyFeaturesData);
                            }
                        }
                    }

                    masterColsList = masterColsList.OrderBy(x => x.Position).ToList();
                    masterColsList.Add(coldata);
                }
            }

            // The list is replaced, not merged, so calling this twice on the same configData does
            // not double the master list. Block placement, however, runs again and appends the
            // columns a second time.
            configData.TransUserDefinedColumnsList = new List<TransColumnPropertiesData>();
            configData.TransUserDefinedColumnsList.AddRange(masterColsList);
            return configData;
        }

        #endregion

        #region Forupdateprocess
        /// <summary>
        /// Keeps the order of columnsList and returns an empty list rather than null when nothing
        /// is new. Every child of the configuration element must carry ColumnName, or reading Value
        /// throws. Example: built columns A, B, C and configuration entries A, C give [B].
        /// </summary>
        private List<TransColumnPropertiesData> AddNewlyAddedColumnsToList(XElement hXEle, List<TransColumnPropertiesData> columnsList)
        {
            List<TransColumnPropertiesData> addConfigColumsList = columnsList.Where(x => !hXEle.Elements().Select(y => y.Attribute("ColumnName").Value).Contains(x.ColumnName)).ToList();
            if (addConfigColumsList != null && addConfigColumsList.Count() > 0)
            {
                return addConfigColumsList;
            }
            else
                return new List<TransColumnPropertiesData>();
        }

        /// <summary>
        /// Output follows the configuration's document order, not Position. Configuration entries
        /// whose ColumnName matches no built column are dropped. Each matched entry must carry
        /// ColumnName, Position, Caption, IsReadOnly, IsRequired and IsHidden, or reading Value
        /// throws. Height, Width, GroupValue and DefaultValue are optional.
        /// </summary>
        private List<TransColumnPropertiesData> GetConfigColsList(XElement hXEle, List<TransColumnPropertiesData> columnsList)
        {
            List<TransColumnPropertiesData> masterColsList = new List<TransColumnPropertiesData>();

            foreach (XElement hDataXEle in hXEle.Elements())
            {
                List<TransColumnPropertiesData> joinedData = columnsList.Where(x => x.ColumnName.Equals(hDataXEle.Attribute("ColumnName").Value)).ToList();

                if (joinedData != null && joinedData.Count() > 0)
                {
                    TransColumnPropertiesData coldata = joinedData[0];

                    // Position is overwritten from the configuration, so a consumer that sorts by
                    // Position sees the configured order rather than the table's.
                    coldata.Position = Convert.ToInt32(hDataXEle.Attribute("Position").Value);

                    // An empty configured Caption keeps the caption already on the built column
                    // instead of blanking it.
                    if (!string.IsNullOrEmpty(hDataXEle.Attribute("Caption").Value))
                        coldata.Caption = hDataXEle.Attribute("Caption").Value;
                    else
                        coldata.Caption = joinedData[0].Caption;

                    // The same integer-to-boolean rule applies as in GetTransColData: "0" gives
                    // false, any other integer gives true, and non-numeric text throws.
                    coldata.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(hDataXEle.Attribute("IsReadOnly").Value));

                    coldata.IsRequired = Convert.ToBoolean(Convert.ToInt32(hDataXEle.Attribute("IsRequired").Value));

                    coldata.IsHidden = Convert.ToBoolean(Convert.ToInt32(hDataXEle.Attribute("IsHidden").Value));

                    if (hDataXEle.Attribute("Height") != null)
                        coldata.Height = Convert.ToDouble(hDataXEle.Attribute("Height").Value);

                    if (hDataXEle.Attribute("Width") != null)
                        coldata.Width = Convert.ToDouble(hDataXEle.Attribute("Width").Value);

                    // GroupValue is a comma-separated list of master ids, each looked up by name
                    // and marked selected. Example: "3,7" adds two entries with Id 3 and Id 7. An
                    // empty or non-numeric piece, as in "3,,7", makes Convert.ToInt64 throw
                    // FormatException.
                    if (hDataXEle.Attribute("GroupValue") != null)
                    {
                        coldata.GroupValue = hDataXEle.Attribute("GroupValue").Value;
                        string Group = hDataXEle.Attribute("GroupValue").Value;
                        if (!string.IsNullOrEmpty(Group))
                        {
                            string[] groupSplit = Group.Split(',');
                            if (groupSplit != null && groupSplit.Count() > 0)
                            {
                                foreach (string eachOne in groupSplit)
                                {
                                    ReportSelectionCommonMstData rep = new ReportSelectionCommonMstData() { Id = Convert.ToInt64(eachOne), Name = new GetMstListHelper().GetMstNameById(eachOne), Selected = true };
                                    coldata.DefaultGroupValuesList.Add(rep);
                                }
                            }
                        }
                    }

                    // A column with a positive master type and a non-empty DefaultValue treats the
                    // value as a master id and looks up its name; otherwise the raw text goes to
                    // Name. Example: TypeId 4 with "15" sets Id 15 and the looked-up name, while
                    // TypeId 0 with "Cash" sets Name to "Cash".
                    if (hDataXEle.Attribute("DefaultValue") != null)
                    {
                        if (coldata.MstTypeGroup.Id > 0 && !string.IsNullOrEmpty(hDataXEle.Attribute("DefaultValue").Value))
                        {
                            coldata.CommonMst.Id = Convert.ToInt64(hDataXEle.Attribute("DefaultValue").Value);
                            coldata.CommonMst.Name = new GetMstListHelper().GetMstNameById(coldata.CommonMst.Id.ToString());
                        }
                        else
                            coldata.CommonMst.Name = hDataXEle.Attribute("DefaultValue").Value;
                    }

                    masterColsList.Add(coldata);
                }
            }
            return masterColsList;
        }

        #endregion
    }
}
