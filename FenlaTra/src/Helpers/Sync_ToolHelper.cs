/*
 * Copies selected tool tables from the sync source into the client database, and can then create
 * or extend dynamic tables on the client. SyncProcessForTools picks a master or transaction
 * property table and builds a FOR XML query over the given ids. GetSyncToolsList turns the XML
 * result into DynamicSyncData entries. For each entry, SyncForSelectedProcess reads every row from
 * the source and runs one delete-and-insert script on the client. For screen type 1, it then reads
 * column metadata from the client and issues CREATE TABLE or ALTER TABLE ADD statements for tables
 * and columns that sys.tables and sys.all_columns do not list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using BrivaVio;
using FenlaTra.DataModel;
using System.Data;
using System.Globalization;

namespace FenlaTra.Helpers
{
    /// <summary>
    /// Holds no fields, and each database call uses a new GetDataBaseResult instance, so calls
    /// share no state through this class.
    /// </summary>
    public class Sync_ToolHelper
    {
       /// <summary>
       /// The isScreenType value 1 reads dbo.FusilToolMstProperties and 2 reads
       /// dbo.FusilTransToolProperties. Any other value leaves inputQuery empty but still passes it
       /// to SyncForSelectedProcess. The table creation steps run only for 1, and only after the
       /// data sync has finished.
       /// </summary>
       public void SyncProcessForTools(String idStr, int isScreenType)
        {            
            string inputQuery = String.Empty;
            if (isScreenType == 1)
            {
                inputQuery = GetMstTablesListQuery(idStr);
            }
            else if (isScreenType == 2)
            {
                inputQuery = GetTransTablesListQuery(idStr);
            }
            
            SyncForSelectedProcess(inputQuery);

            if (isScreenType == 1)
            {
                CreateOrAlterFusilDynamicTables();
               CreateFusilUserDynamicTables();
            }
        }

       /// <summary>
       /// The result is XML with root FusilTool and one FusilToolData element per row, carrying Id,
       /// RNo, TableName and NoOfRows attributes as GetSyncToolsList expects.
       /// </summary>
       private string GetMstTablesListQuery(String input)
       {
            string query = " Select Id,RNo,TableName,NoOfRows from dbo.FusilToolMstProperties" + Environment.NewLine +
                           " Where Id in (" + GetSafeIdList(input) + ")" + Environment.NewLine +
                           " For XML RAW('FusilToolData'),ROOT('FusilTool')";
            return query;
       }

       /// <summary>
       /// Produces the same columns and XML shape as the master query, so GetSyncToolsList parses
       /// both the same way.
       /// </summary>
       private string GetTransTablesListQuery(String input)
       {
           string query = " Select Id,RNo,TableName,NoOfRows from dbo.FusilTransToolProperties" + Environment.NewLine +
                         " Where Id in (" + GetSafeIdList(input) + ")" + Environment.NewLine +
                         " For XML RAW('FusilToolData'),ROOT('FusilTool')";
           return query;
       }

       /// <summary>
       /// Splits on commas, trims each part and keeps only parts that parse as a long, rewriting
       /// them in their parsed form. For example, "12, abc,007 " gives "12, 7". A null or empty
       /// input, or one with no numeric parts, gives an empty string.
       /// </summary>
       private string GetSafeIdList(String input)
       {
           if (String.IsNullOrEmpty(input))
               return String.Empty;

           List<string> ids = new List<string>();
           foreach (string part in input.Split(','))
           {
               long id;
               if (long.TryParse(part.Trim(), out id))
                   ids.Add(id.ToString());
           }
           return String.Join(", ", ids);
       }



      /// <summary>
      /// Replaces every listed client table with the full sync copy. Each table is deleted and then
      /// refilled in one transaction. An empty sync table is skipped, so its client rows are kept.
      /// </summary>
      private void SyncForSelectedProcess(string inputQuery)
      {
          List<DynamicSyncData> list = GetSyncToolsList(inputQuery);
          if (list != null && list.Count > 0)
          {
              foreach (DynamicSyncData data in list)
              {
                  string queryForGetting = PrepareGettingQuery(data);
                  // The INSERT built below has no column list, so the column order of this SELECT
                  // * result must match the client table's column order.
                  DataTable resultTable = new GetDataBaseResult().GetDataTableByQueryForSync(queryForGetting);
                  if (resultTable != null && resultTable.Rows.Count > 0)
                  {
                      string deleteQuery = String.Empty;
                      // With xact_abort on, a runtime error in any statement rolls back the whole
                      // transaction, so the delete is never kept without its inserts.
                      deleteQuery = "set xact_abort on" + Environment.NewLine + "begin tran" + Environment.NewLine;
                      deleteQuery += "delete from dbo." + data.TableName + Environment.NewLine;
                      deleteQuery += "insert into dbo." + data.TableName + " Values" + Environment.NewLine;
                      // Only the first column is checked. Tables from CreateTableQuery start with
                      // an IDENTITY EntityId, and an INSERT without a column list takes no value
                      // for an identity column, so that column is removed from the rows being
                      // sent.
                      if (resultTable.Columns[0].ToString().Equals("EntityId"))
                          resultTable.Columns.RemoveAt(0);

                      for (int i = 0; i < resultTable.Rows.Count; i++)
                      {
                          deleteQuery += "(";
                          for (int j = 0; j < resultTable.Columns.Count; j++)
                          {
                              // Every value is sent as a quoted string, so SQL Server converts it
                              // to the column type. A DBNull is sent as NULL.
                              object cellValue = resultTable.Rows[i][j];
                              // DateTime values use the ISO 8601 form with a T separator, which
                              // SQL Server reads the same under any language or date format
                              // setting. Other values use the invariant culture, so 1.5 is sent as
                              // '1.5'. A quote is doubled, so O'Brien becomes 'O''Brien'.
                              deleteQuery += cellValue == DBNull.Value ? "NULL" : this.GetStringValueForPostingNew(cellValue is DateTime ? ((DateTime)cellValue).ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture) : Convert.ToString(cellValue, CultureInfo.InvariantCulture));
                              if (j != (resultTable.Columns.Count - 1))
                                  deleteQuery += ", ";
                          }
                          // One VALUES list holds at most 1000 rows, so each 1000th row closes the
                          // statement and starts a new INSERT. With 2500 rows, the statements
                          // cover rows 1–1000, 1001–2000 and 2001–2500. With exactly 1000 rows,
                          // the last-row check comes first, so no empty INSERT is appended.
                          if (i == (resultTable.Rows.Count - 1))
                              deleteQuery += ")";
                          else if ((i + 1) % 1000 == 0)
                              deleteQuery += ")" + Environment.NewLine + "insert into dbo." + data.TableName + " Values" + Environment.NewLine;
                          else
                              deleteQuery += ")," + Environment.NewLine;
                      }
                      deleteQuery += Environment.NewLine + "commit tran";
                      // The whole script, including every INSERT for this table, is sent as one
                      // batch.
                      new GetDataBaseResult().ExecuteQueryFromDBForClient(deleteQuery);
                  }
              }
          }
      } 


       /// <summary>
       /// A TableId of 0 means the query found no table of that name in sys.tables, so the table is
       /// created. A positive TableId with a ColumnId of 0 means the table exists but lacks that
       /// column, so the column is added.
       /// </summary>
       private void CreateOrAlterFusilDynamicTables()
       {
           List<TableData> fusilTablesList = GetFusilCreatedDynamicTablesList();
           if (fusilTablesList != null && fusilTablesList.Count > 0)
           {
               List<TableData> filterCreateList = fusilTablesList.Where(x => x.TableId.Equals(0L)).ToList();

               if (filterCreateList != null && filterCreateList.Count > 0)
               {
                   // Rows are per column, so they are grouped by table name, and each group
                   // produces a single CREATE TABLE.
                   List<string> distinctTablesList = filterCreateList.Select(x => x.TableName).Distinct().ToList();
                   if (distinctTablesList != null && distinctTablesList.Count > 0)
                   {
                       foreach (string tableName in distinctTablesList)
                       {
                           List<TableData> createColumns = filterCreateList.Where(x => x.TableName.Equals(tableName)).ToList();
                           if (createColumns != null && createColumns.Count > 0)
                           {
                               string query = CreateTableQuery(createColumns);
                               new GetDataBaseResult().ExecuteQueryFromDBForClient(query);
                           }
                       }
                   }
               }

               List<TableData> filterAlterList = fusilTablesList.Where(x => x.TableId > 0 && x.ColumnId.Equals(0)).ToList();
               if (filterAlterList != null && filterAlterList.Count > 0)
               {
                   // All missing columns, even across several tables, go into one script of ALTER
                   // statements.
                   string query = AlterTableQuery(filterAlterList);
                   new GetDataBaseResult().ExecuteQueryFromDBForClient(query);
               }
           }
       }

       /// <summary>
       /// Only creates missing user tables. Existing user tables never get new columns here,
       /// because the user column query returns no ColumnId.
       /// </summary>
       private void CreateFusilUserDynamicTables()
       {
           List<TableData> fusilTablesList = GetFusilCreatedDynamicUserTablesList();
           if (fusilTablesList != null && fusilTablesList.Count > 0)
           {
               List<TableData> filterCreateList = fusilTablesList.Where(x => x.TableId.Equals(0L)).ToList();

               if (filterCreateList != null && filterCreateList.Count > 0)
               {
                   List<string> distinctTablesList = filterCreateList.Select(x => x.TableName).Distinct().ToList();
                   if (distinctTablesList != null && distinctTablesList.Count > 0)
                   {
                       foreach (string tableName in distinctTablesList)
                       {
                           List<TableData> createColumns = filterCreateList.Where(x => x.TableName.Equals(tableName)).ToList();
                           if (createColumns != null && createColumns.Count > 0)
                           {
                               string query = CreateUserTableQuery(createColumns);
                               new GetDataBaseResult().ExecuteQueryFromDBForClient(query);
                           }
                       }
                   }
               }

              
           }
       }
       private string PrepareGettingQuery(DynamicSyncData data)
       {
           return "Select * from dbo." + data.TableName;
       }

       /// <summary>
       /// Returns an empty list, not null, when the result is null or empty. A missing attribute or
       /// a non-numeric Id, RNo or NoOfRows throws while parsing.
       /// </summary>
       private List<DynamicSyncData> GetSyncToolsList(String inputQuery)
       {
           List<DynamicSyncData> list = new List<DynamicSyncData>();
           string result = new GetDataBaseResult().GetResultFromDBForSync(inputQuery);
           if (!String.IsNullOrEmpty(result))
            {
                XElement xele = XElement.Parse(result);
                foreach (XElement element in xele.Elements())
                {
                    DynamicSyncData syncData = new DynamicSyncData();
                    syncData.TaskId = Convert.ToInt32(element.Attribute("Id").Value);
                    syncData.RNo = Convert.ToInt32(element.Attribute("RNo").Value);
                    syncData.TableName = element.Attribute("TableName").Value;
                    syncData.NoOfRows = Convert.ToInt32(element.Attribute("NoOfRows").Value);

                    list.Add(syncData);
                }
            }
            return list;
       }

       /// <summary>
       /// Wraps the value in single quotes without changing its content.
       /// </summary>
       private string GetStringValueForPosting(String value)
       {
           return "'" + value + "'";
       }

       /// <summary>
       /// Doubles each single quote before wrapping, so the value stays one SQL string literal:
       /// it's becomes 'it''s'.
       /// </summary>
       private string GetStringValueForPostingNew(String value)
       {
           if (value.Contains("'"))
           {
               value = value.Replace("'", "''");
           }

           return this.GetStringValueForPosting(value);
       }

       private List<TableData> GetFusilCreatedDynamicTablesList()
       {
           List<TableData> list = new List<TableData>();
           // Column metadata is read from the client database, where the tables are to be created
           // or altered.
           string result = new GetDataBaseResult().GetResultFromDBForClient(this.PrepareQueryForTableCOlumnsList());
           if (!String.IsNullOrEmpty(result))
           {
               XElement xele = XElement.Parse(result);
               foreach (XElement element in xele.Elements())
               {
                   TableData syncData = new TableData();
                   syncData.TableId = Convert.ToInt64(element.Attribute("TableId").Value);
                   syncData.TableName = element.Attribute("TableName").Value;
                   syncData.ColumnId = Convert.ToInt32(element.Attribute("ColumnId").Value);
                   syncData.ColumnName = element.Attribute("TableColumnName").Value;
                   syncData.DataType = element.Attribute("DataType").Value;
                  
                   list.Add(syncData);
               }
           }
           return list;
       }

       private List<TableData> GetFusilCreatedDynamicUserTablesList()
       {
           List<TableData> list = new List<TableData>();
           // Unlike the non-user list, ColumnId is not read here and keeps its default.
           string result = new GetDataBaseResult().GetResultFromDBForClient(this.PrepareQueryForUserTableColumnsList());
           if (!String.IsNullOrEmpty(result))
           {
               XElement xele = XElement.Parse(result);
               foreach (XElement element in xele.Elements())
               {
                   TableData syncData = new TableData();
                   syncData.TableId = Convert.ToInt64(element.Attribute("TableId").Value);
                   syncData.TableName = element.Attribute("TableName").Value;
                   syncData.ColumnName = element.Attribute("TableColumnName").Value;
                   syncData.DataType = element.Attribute("DataType").Value;

                   list.Add(syncData);
               }
           }
           return list;
       }



       /// <summary>
       /// Limited to transaction tables with TypeId 1. TableId is 0 when no table of that name
       /// exists yet.
       /// </summary>
       private string PrepareQueryForUserTableColumnsList()
       {
           string query = " Select cp.TableName,cp.TableColumnName,DataType,ISNULL(t.object_id,0) as TableId " + Environment.NewLine +
                          " from dbo.FusilTransTables tt  " + Environment.NewLine +
                          " JOIN dbo.FusilUserColumnProperties cp On tt.TableName = cp.TableName " + Environment.NewLine +
                          " LEFT JOIN sys.tables t On t.name = tt.TableName " + Environment.NewLine +
                          " Where tt.TypeId=1" + Environment.NewLine +
                          " For XML RAW('TableColumnData'), ROOT('TableColumn')";

           return query;
       }

       /// <summary>
       /// ColumnId is 0 both when the table is missing and when the table exists without the
       /// column. Callers separate these cases by TableId. There is no TypeId filter here.
       /// </summary>
       private string PrepareQueryForTableCOlumnsList()
       {
           string query = " Select cp.TableName,cp.TableColumnName,DataType,ISNULL(t.object_id,0) as TableId,ISNULL(c.column_id,0) as ColumnId " + Environment.NewLine +
                         " from dbo.FusilTransTables tt  " + Environment.NewLine +
                          " JOIN dbo.FusilColumnProperties cp On tt.TableName = cp.TableName " + Environment.NewLine +
                          " LEFT JOIN sys.tables t On t.name = tt.TableName " + Environment.NewLine +
                          " LEFT JOIN sys.all_columns c on c.object_id = t.object_id and c.name = cp.TableColumnName" + Environment.NewLine +
                          " For XML RAW('TableColumnData'), ROOT('TableColumn')";

           return query;
       }

       /// <summary>
       /// Takes the table name from the first entry, so the caller must pass columns of a single
       /// table. Every table starts with EntityId, TransId and RNo. For columns Name (String) and
       /// Qty (Int), the list ends "RNo int default(0) not null, Name nvarchar(250) Default ('')
       /// NOT NULL, Qty int Default(0) NOT NULL)".
       /// </summary>
       private string CreateTableQuery(List<TableData> tableColumnsList)
       {
           string query = string.Empty;

           query = query + "Create table dbo." + tableColumnsList[0].TableName + " (EntityId int IDENTITY(1,1) NOT NULL,"+
               "TransId bigint default(0) not null "+
               ", RNo int default(0) not null, ";
           int i = 0;
           foreach (TableData data in tableColumnsList)
           {
               // The counter puts a comma after each column except the last.
               i++;
               query = query + data.ColumnName + " " + ReturnDefaultVar(data.DataType);
               if (tableColumnsList.Count != i)
               {
                   query += ", ";
               }
           }
           query += ")";
           return query;
       }

       /// <summary>
       /// Adds no fixed leading columns. A column whose data type is "Identity" becomes the
       /// identity column.
       /// </summary>
       private string CreateUserTableQuery(List<TableData> tableColumnsList)
       {
           string query = string.Empty;

           query = query + "Create table dbo." + tableColumnsList[0].TableName + " ( ";
           int i = 0;
           foreach (TableData data in tableColumnsList)
           {
               i++;
               query = query + data.ColumnName + " " + ReturnUserTableDefaultVar(data.DataType);
               if (tableColumnsList.Count != i)
               {
                   query += ", ";
               }
           }
           query += ")";
           return query;
       }

       /// <summary>
       /// Writes one ALTER TABLE ADD per entry, each on its own line, using the same type mapping
       /// as CreateTableQuery.
       /// </summary>
       private string AlterTableQuery(List<TableData> tableColumnsList)
       {
           string query = string.Empty;
           foreach (TableData data in tableColumnsList)
           {
               query = query + "Alter table dbo." + data.TableName + " Add " + data.ColumnName + " " + ReturnDefaultVar(data.DataType) + Environment.NewLine;
           }

           return query;
       }

       /// <summary>
       /// Compares type names exactly and with case. Any other name, including null, yields an
       /// empty string, which leaves only the column name in the definition. Every mapped type is
       /// NOT NULL with a default, so rows already in the table receive that default when a column
       /// is added.
       /// </summary>
       private string ReturnDefaultVar(String dataType)
       {
           String result = string.Empty;
           if (dataType == "String") { result = "nvarchar(250) Default ('') NOT NULL"; }
           else if (dataType == "Int" || dataType == "CheckBox") { result = "int Default(0) NOT NULL"; }
           else if (dataType == "Decimal") { result = "Decimal(12,6) Default(0) NOT NULL"; }
           else if (dataType == "Date") { result = "DateTime default(getdate()) NOT NULL"; }
           else if (dataType == "Combo") { result = "bigInt default(0) NOT NULL"; }
           else if (dataType == "CustomCombo") { result = "bigInt default(0) NOT NULL"; }
           return result;
       }

       /// <summary>
       /// Accepts sized string and decimal names, as well as both "Int" and "int". Matching is
       /// exact, so any other spelling yields an empty string.
       /// </summary>
       private string ReturnUserTableDefaultVar(String dataType)
       {
           String result = string.Empty;
           if (dataType == "Identity") { result = "int IDENTITY(1,1) NOT NULL"; }
           else if (dataType == "String(150)") { result = "nvarchar(150) Default ('') NOT NULL"; }
           else if (dataType == "String(250)") { result = "nvarchar(250) Default ('') NOT NULL"; }
           else if (dataType == "String(Max)") { result = "nvarchar(Max) Default ('') NOT NULL"; }
           else if (dataType == "Int" || dataType == "CheckBox") { result = "int Default(0) NOT NULL"; }
           else if (dataType == "int") { result = "int Default(0) NOT NULL"; }
           else if (dataType == "Decimal") { result = "Decimal(12,6) Default(0) NOT NULL"; }
           else if (dataType == "Decimal(18,6)") { result = "Decimal(18,6) Default(0) NOT NULL"; }
           else if (dataType == "Date") { result = "DateTime default(getdate()) NOT NULL"; }
           else if (dataType == "bigInt") { result = "bigInt default(0) NOT NULL"; }
           else if (dataType == "Combo") { result = "bigInt default(0) NOT NULL"; }
           else if (dataType == "CustomCombo") { result = "bigInt default(0) NOT NULL"; }

           return result;
       }
    }
}
