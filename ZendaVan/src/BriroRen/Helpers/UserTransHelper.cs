using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using TalleTor.Constants;
using TalleTor.DataModel;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.Masters;
using ZendaVan.RenreZaldefen.Tool;

namespace ZendaVan.BriroRen.Helpers
{
    /// <summary>
    /// Reads the transaction designer's tools for the tool screens and for the transactions that
    /// apply them: the tool names (dbo.LandevelToolMst: Id, Name, TypeId, where TypeId is an
    /// FToolMstTypes value), the functions, the menu, and the rows that assign inbound columns,
    /// pendings and postings to a menu item.
    /// </summary>
    public class UserTransHelper
    {
        DataTable Query(string query, string declarations, params SqlParameter[] values)
        {
            return new DBHelper().GetDataTable(query, declarations, values);
        }

        DataTable MenuItemRows(FTables table, int menuItemId)
        {
            return Query("select * from dbo." + table.ToString() + " where MenuItemId = @MenuItemId", "@MenuItemId int", new SqlParameter("@MenuItemId", menuItemId));
        }

        #region Menu
        public List<MstType> GetModulesList()
        {
            return new UserMstHelper().GetModulesList().ToList();
        }

        /// <summary>
        /// The modules under a menu type (the menu rows whose parent is that type).
        /// </summary>
        public List<MstType> GetModulesList(long menuTypeId)
        {
            DataTable dt = Query("select MenuItemId, MenuItemName from dbo.Menu where MenuItemParentId = @Id", "@Id bigint", new SqlParameter("@Id", menuTypeId));
            return dt.AsEnumerable().Select(r => new MstType() { Id = Convert.ToInt64(r["MenuItemId"]), Name = Convert.ToString(r["MenuItemName"]) }).ToList();
        }

        public List<MstType> GetSubModulesList(MstType module)
        {
            return new UserMstHelper().GetSubModulesList(module).ToList();
        }

        /// <summary>
        /// The transactions under a sub-module (its menu rows that are not sub-modules themselves).
        /// </summary>
        public List<LandevelMenuItemData> GetMenuItemNameList(long subModuleId)
        {
            DataTable dt = Query("select MenuItemId, MenuItemName, MenuItemParentId, MenuItemTypeId from dbo.Menu where MenuItemParentId = @Id and MenuItemTypeId <> 0", "@Id bigint", new SqlParameter("@Id", subModuleId));
            return dt.AsEnumerable().Select(r => new LandevelMenuItemData()
            {
                MenuItemId = Convert.ToInt32(r["MenuItemId"]),
                MenuItemName = Convert.ToString(r["MenuItemName"]),
                MenuItemParentId = Convert.ToInt32(r["MenuItemParentId"]),
                MenuItemTypeId = Convert.ToInt32(r["MenuItemTypeId"])
            }).ToList();
        }

        public List<string> GetTabNamesList()
        {
            return GetHeaderTabNamesList().Concat(GetBodyTabNamesList()).ToList();
        }

        public List<string> GetHeaderTabNamesList()
        {
            return Enum.GetNames(typeof(FTabs)).Where(x => x.Length == 2 && x[0] == 'H' && char.IsDigit(x[1])).ToList();
        }

        public List<string> GetBodyTabNamesList()
        {
            return Enum.GetNames(typeof(FTabs)).Where(x => x.Length == 2 && x[0] == 'B' && char.IsDigit(x[1])).ToList();
        }
        #endregion Menu

        #region Tool masters
        DataTable ToolMstRows(int typeId)
        {
            return Query("select Id, Name from dbo." + FTables.LandevelToolMst.ToString() + " where TypeId = @TypeId order by Name", "@TypeId int", new SqlParameter("@TypeId", typeId));
        }

        public List<FToolMstData> GetFToolMstList(int typeId)
        {
            return ToolMstRows(typeId).AsEnumerable().Select(r => new FToolMstData(Convert.ToInt32(r["Id"]), Convert.ToString(r["Name"]))).ToList();
        }

        public List<MstType> GetFToolMstListbyMstType(int typeId)
        {
            return ToolMstRows(typeId).AsEnumerable().Select(r => new MstType() { Id = Convert.ToInt64(r["Id"]), Name = Convert.ToString(r["Name"]) }).ToList();
        }

        /// <summary>
        /// The program's own pending types, listed after the ones the user defined.
        /// </summary>
        public List<FToolMstData> GetPendingTypesList()
        {
            return Enum.GetValues(typeof(TalleTor.LandevelEnums.PendingType)).Cast<TalleTor.LandevelEnums.PendingType>().Select(x => new FToolMstData((int)x, x.ToString())).ToList();
        }

        /// <summary>
        /// True when no tool of the type has the name yet.
        /// </summary>
        public bool ToolMstNameValidation(int typeId, string name)
        {
            DataTable dt = Query("select count(*) from dbo." + FTables.LandevelToolMst.ToString() + " where TypeId = @TypeId and Name = @Name", "@TypeId int, @Name nvarchar(max)",
                new SqlParameter("@TypeId", typeId), new SqlParameter("@Name", name ?? string.Empty));
            return dt.Rows.Count == 0 || Convert.ToInt32(dt.Rows[0][0]) == 0;
        }

        /// <summary>
        /// True when no other tool of the type has the name.
        /// </summary>
        public bool ToolMstNameCheckInUpdate(int typeId, string name, int id)
        {
            DataTable dt = Query("select count(*) from dbo." + FTables.LandevelToolMst.ToString() + " where TypeId = @TypeId and Name = @Name and Id <> @Id", "@TypeId int, @Name nvarchar(max), @Id int",
                new SqlParameter("@TypeId", typeId), new SqlParameter("@Name", name ?? string.Empty), new SqlParameter("@Id", id));
            return dt.Rows.Count == 0 || Convert.ToInt32(dt.Rows[0][0]) == 0;
        }

        /// <summary>
        /// The id the next tool takes: the highest one plus one.
        /// </summary>
        public int GetMaxToolMstId()
        {
            DataTable dt = Query("select isnull(max(Id), 0) + 1 from dbo." + FTables.LandevelToolMst.ToString(), string.Empty);
            return dt.Rows.Count > 0 ? Convert.ToInt32(dt.Rows[0][0]) : 1;
        }

        /// <summary>
        /// The insert of a new tool, for the caller's batch.
        /// </summary>
        public string PrepareLandevelToolMstQuery(int id, string name, int typeId)
        {
            PrepareQueryHelper qh = new PrepareQueryHelper();
            Dictionary<string, object> dict = new Dictionary<string, object>() { { "Id", id }, { "Name", qh.GetStringValueForPosting(name) }, { "TypeId", typeId } };
            return qh.PrepareInsertQuery(FTables.LandevelToolMst.ToString(), dict) + Environment.NewLine;
        }

        /// <summary>
        /// FusilToolMst is the old name of the same tool table: the insert goes where the tool
        /// lists above read.
        /// </summary>
        public string PrepareFusilToolMstQuery(int id, string name, int typeId)
        {
            return PrepareLandevelToolMstQuery(id, name, typeId);
        }

        public List<FunctionData> GetFunctionsList()
        {
            return FunctionRows(null);
        }

        public FunctionData GetFunctionDataById(long functionId)
        {
            return FunctionRows(functionId).FirstOrDefault() ?? new FunctionData();
        }

        public FunctionData GetFunctionData(long functionId)
        {
            return GetFunctionDataById(functionId);
        }

        List<FunctionData> FunctionRows(long? functionId)
        {
            string query = "select a.FunctionId, b.Name as FunctionName, a.FunctionCode, a.FunctionParameter from dbo." + FTables.LandevelFunctions.ToString() + " a join dbo."
                + FTables.LandevelToolMst.ToString() + " b on a.FunctionId = b.Id";
            DataTable dt = functionId.HasValue ? Query(query + " where a.FunctionId = @Id", "@Id bigint", new SqlParameter("@Id", functionId.Value)) : Query(query + " order by b.Name", string.Empty);
            return dt.AsEnumerable().Select(r => new FunctionData()
            {
                FunctionId = Convert.ToInt64(r["FunctionId"]),
                FunctionName = Convert.ToString(r["FunctionName"]),
                FunctionCode = Convert.ToString(r["FunctionCode"]),
                FunctionParameter = Convert.ToString(r["FunctionParameter"])
            }).ToList();
        }

        public string GetMstTypeNameById(long id)
        {
            DataTable dt = Query("select dbo.MstTypeGroupName(@Id)", "@Id bigint", new SqlParameter("@Id", id));
            return dt.Rows.Count > 0 ? Convert.ToString(dt.Rows[0][0]) : string.Empty;
        }

        public string GetRoundoffTypeNameById(long id)
        {
            DataTable dt = Query("select Name from dbo.Mst where MstId = @Id", "@Id bigint", new SqlParameter("@Id", id));
            return dt.Rows.Count > 0 ? Convert.ToString(dt.Rows[0][0]) : string.Empty;
        }
        #endregion Tool masters

        #region Tables
        /// <summary>
        /// The names of the tables the user's columns may go to.
        /// </summary>
        public string[] GetExistingTablesList()
        {
            return Query("select TableName from dbo." + FTables.FusilTransTables.ToString(), string.Empty).AsEnumerable().Select(r => Convert.ToString(r["TableName"])).ToArray();
        }

        /// <summary>
        /// True when the table has no column of that name yet.
        /// </summary>
        public bool TableColumnNameValidation(string tableName, string columnName)
        {
            DataTable dt = Query("select count(*) from INFORMATION_SCHEMA.COLUMNS where TABLE_NAME = @Table and COLUMN_NAME = @Column", "@Table nvarchar(128), @Column nvarchar(128)",
                new SqlParameter("@Table", tableName ?? string.Empty), new SqlParameter("@Column", columnName ?? string.Empty));
            return dt.Rows.Count == 0 || Convert.ToInt32(dt.Rows[0][0]) == 0;
        }
        #endregion Tables

        #region Menu item settings
        public DataTable GetInboundColumnPropertiesData(int menuItemId)
        {
            return Query("select a.*, dbo.LandevelToolMstName(a.ColumnId) as ColumnName from dbo." + FTables.LandevelAssignInboundColumns.ToString() + " a where a.MenuItemId = @MenuItemId",
                "@MenuItemId int", new SqlParameter("@MenuItemId", menuItemId));
        }

        public DataTable GetCustomPendingsData(int menuItemId)
        {
            return MenuItemRows(FTables.FusilCustomPendingGeneration, menuItemId);
        }

        public DataTable GetInventoryPostingsData(int menuItemId)
        {
            return MenuItemRows(FTables.FusilCustomInventoryPostings, menuItemId);
        }

        public DataTable GetFinancialPostingsData(int menuItemId)
        {
            return MenuItemRows(FTables.LandevelCustomFinancialPostings, menuItemId);
        }

        public DataTable GetAssingTablePostingsData(int menuItemId)
        {
            return MenuItemRows(FTables.LandevelAssignTablePostings, menuItemId);
        }

        public DataTable GetLandevelTablePostingsData(int menuItemId)
        {
            return GetAssingTablePostingsData(menuItemId);
        }

        public DataTable GetLandevelExtViewData(int menuItemId)
        {
            return MenuItemRows(FTables.LandevelTransExtViewData, menuItemId);
        }

        /// <summary>
        /// The user columns assigned to the menu item, from the rows of dbo.LandevelUserDataStructure
        /// (JSON text as DBHelper gives it).
        /// </summary>
        public List<UserAssigningColumnsData> GetLandevelUserDataStructureList(string result, int menuItemId)
        {
            List<UserAssigningColumnsData> list = new List<UserAssigningColumnsData>();
            foreach (JToken row in JArray.Parse(result))
            {
                UserAssigningColumnsData data = new UserAssigningColumnsData();
                data.EntityId = (int?)row["EntityId"] ?? 0;
                data.Transaction = new LandevelMenuItemData() { MenuItemId = (int?)row["MenuItemId"] ?? menuItemId, MenuItemName = (string)row["MenuItemName"] };
                data.Column = new FToolMstData((int?)row["ColumnId"] ?? 0, (string)row["ColumnName"]);
                data.TabName = (string)row["TabName"];
                data.UserColumnId = (int?)row["UserColumnId"] ?? 0;
                list.Add(data);
            }
            return list;
        }

        /// <summary>
        /// The generation settings of one pending, ledger, stock ledger or other table posting:
        /// each column of the designer's row sets the member of the same name.
        /// </summary>
        public GarlaRex.Helpers.TransPendingsData GetCustomPendingGenerationData(DataRow row, GarlaRex.Helpers.TransPendingsData data)
        {
            return (GarlaRex.Helpers.TransPendingsData)FillFromRow(row, data);
        }

        public GarlaRex.Helpers.FTransLedgerData GetCustomFiancialGenerationData(DataRow row, GarlaRex.Helpers.FTransLedgerData data)
        {
            return (GarlaRex.Helpers.FTransLedgerData)FillFromRow(row, data);
        }

        public GarlaRex.Helpers.FTransStockLedgerData GetCustomInventoryGenerationData(DataRow row, GarlaRex.Helpers.FTransStockLedgerData data)
        {
            return (GarlaRex.Helpers.FTransStockLedgerData)FillFromRow(row, data);
        }

        public GarlaRex.Helpers.FOtherTablesPostingsData GetOtherTablesPostingsData(DataRow row, GarlaRex.Helpers.FOtherTablesPostingsData data)
        {
            return (GarlaRex.Helpers.FOtherTablesPostingsData)FillFromRow(row, data);
        }

        static object FillFromRow(DataRow row, object data)
        {
            Type type = data.GetType();
            foreach (DataColumn col in row.Table.Columns)
            {
                object value = row[col];
                if (value == DBNull.Value)
                    continue;
                FieldInfo field = type.GetField(col.ColumnName);
                PropertyInfo property = field == null ? type.GetProperty(col.ColumnName) : null;
                Type target = field != null ? field.FieldType : (property != null && property.CanWrite ? property.PropertyType : null);
                if (target == null || !(target == typeof(string) || target.IsPrimitive || target == typeof(decimal)))
                    continue;
                object converted = Convert.ChangeType(value, target);
                if (field != null) field.SetValue(data, converted);
                else property.SetValue(data, converted, null);
            }
            return data;
        }
        #endregion Menu item settings
    }
}
