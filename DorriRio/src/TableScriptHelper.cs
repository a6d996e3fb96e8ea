/*
 * Builds T-SQL upgrade scripts for SQL Server as plain strings and returns them without running
 * them. The guard methods wrap a DDL statement in IF EXISTS or IF NOT EXISTS checks against
 * sys.objects, sys.all_columns or sys.default_constraints, so a database that already has a change
 * skips it and the script can be run again. Each GetNNNVersionSubTablesScript method passes CREATE
 * TABLE or ALTER TABLE text through these guards and joins the results, each followed by a
 * newline. The matching GetNNNVersionTableScript method appends that fragment to the script it
 * receives and returns the result, so a caller can thread one string through several of them. The
 * class keeps no state between calls. Inside a fragment, order matters where one statement depends
 * on another, as in Get456VersionSubTablesScript, where a drop comes before a re-create.
 */
using System;
using System.Linq;

namespace DorriRio
{
    public partial class TableScriptHelper
    {
        /// <summary>
        /// The constructor has nothing to set up because every method works only from its arguments
        /// and string literals, so one instance can serve any number of calls.
        /// </summary>
        public TableScriptHelper()
        {
        }

        /// <summary>
        /// Wraps tableScript so it runs only when no user table (type 'U' in sys.objects) exists
        /// under tableName. For example, ("[dbo].[T]", "CREATE TABLE ...") gives the IF NOT EXISTS
        /// line, then Begin, the CREATE statement and End, each on its own line. On a second run
        /// the table exists and the block is skipped, which is what lets the upgrade script be
        /// re-run. tableName goes inside N'...' for OBJECT_ID, so callers pass the bracketed,
        /// schema-qualified name.
        /// </summary>
        public String TableConstraintValidation(string tableName, string tableScript)
        {
            // The Begin/End pair makes every statement in tableScript part of the IF; without it,
            // only the first statement would be conditional.
            string script = "IF  not EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'" + tableName + "') AND type in (N'U'))" + Environment.NewLine +
                            "Begin" + Environment.NewLine +
                                tableScript + Environment.NewLine +
                            "End";
            return script;
        }

        /// <summary>
        /// Inverse of TableConstraintValidation: the body runs only when the user table already
        /// exists. This is the guard a DROP TABLE needs so that it does not fail on a database
        /// where the table was never created.
        /// </summary>
        public String TableDropValidation(string tableName, string tableScript)
        {
            string script = "IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'" + tableName + "') AND type in (N'U'))" + Environment.NewLine +
                            "Begin" + Environment.NewLine +
                                tableScript + Environment.NewLine +
                            "End";
            return script;
        }

        /// <summary>
        /// The body runs only when the table has no column named columnName. The inner SELECT
        /// returns the table's object_id, or NULL when the table is missing; object_id = NULL then
        /// matches nothing, NOT EXISTS is true and the body still runs. A body that touches the
        /// table therefore needs an outer table-existence guard. columnName is compared unbracketed
        /// with sys.all_columns.name, for example "ColDef".
        /// </summary>
        public string ColumnConstraintValidation(string tableName, string columnName, string tableScript)
        {
            string script = "if not exists (select *from sys.all_columns where object_id=(SELECT object_id FROM sys.objects WHERE object_id = OBJECT_ID(N'" + tableName + "') AND type in (N'U')) and  name ='" + columnName + "') " + Environment.NewLine +
                            "Begin" + Environment.NewLine +
                                tableScript + Environment.NewLine +
                            "End";
            return script;
        }

        /// <summary>
        /// Opposite test: the body runs only when the table exists and has a column named
        /// columnName, for example to guard a DROP COLUMN so that it is skipped once the column is
        /// gone.
        /// </summary>
        public string ColumnDropValidation(string tableName, string columnName, string tableScript)
        {
            string script = "if exists (select *from sys.all_columns where object_id=(SELECT object_id FROM sys.objects WHERE object_id = OBJECT_ID(N'" + tableName + "') AND type in (N'U')) and  name ='" + columnName + "') " + Environment.NewLine +
                            "Begin" + Environment.NewLine +
                                tableScript + Environment.NewLine +
                            "End";
            return script;
        }

        public string ColumnDropWithConstraintValidation(string tableName, string columnName, string tableScript,int count)
        {
            // When the table or column is missing, the sys.columns subquery yields NULL and no
            // default row matches. @ConstraintName then stays NULL and the IF skips the EXEC. The
            // table name is spliced into the dynamic ALTER TABLE exactly as given, so a bracketed
            // name like [dbo].[T] works both there and in OBJECT_ID.
            string script = " DECLARE @tableName" + count.ToString() + " VARCHAR(MAX) = '" + tableName + "' " + Environment.NewLine +
                            " DECLARE @columnName" + count.ToString() + " VARCHAR(MAX) = '" + columnName + "' " + Environment.NewLine +
                            " DECLARE @ConstraintName" + count.ToString() + " nvarchar(200) " + Environment.NewLine +
                            " SELECT @ConstraintName" + count.ToString() + " = Name  " + Environment.NewLine +
                            " FROM SYS.DEFAULT_CONSTRAINTS " + Environment.NewLine +
                            " WHERE PARENT_OBJECT_ID = OBJECT_ID(@tableName" + count.ToString() + ")  " + Environment.NewLine +
                            " AND PARENT_COLUMN_ID = ( " + Environment.NewLine +
                            " SELECT column_id FROM sys.columns " + Environment.NewLine +
                            " WHERE NAME = @columnName" + count.ToString() + " AND object_id = OBJECT_ID(@tableName" + count.ToString() + ")) " + Environment.NewLine +
                            " IF @ConstraintName" + count.ToString() + " IS NOT NULL " + Environment.NewLine +
                            "     EXEC('ALTER TABLE ' + @tableName" + count.ToString() + " + ' DROP CONSTRAINT ' + @ConstraintName" + count.ToString() + ")";

            // The lookup-and-drop block comes first so the constraint is gone before tableScript's
            // own statement executes. The result has no Begin/End or existence guard, so a caller
            // that needs one wraps it around the returned text.
            tableScript = script + Environment.NewLine + tableScript;

            return tableScript;
        }

        /// <summary>
        /// The body is skipped only when the table has a column named columnName with a default
        /// bound to it (default_object_id non-zero); in every other case it runs, including a
        /// missing table or column. Every caller here adds a column declared with default(...).
        /// After the first run the column exists with a default, so later runs skip the ALTER;
        /// PRNFile on BarcodeConfiguration, for instance, is added once and then left alone.
        /// </summary>
        public string ColumnDefaultConstraintValidation(string tableName, string columnName, string tableScript)
        {
            string script = "if not exists (select default_object_id from sys.all_columns where object_id=(SELECT object_id FROM sys.objects WHERE object_id = OBJECT_ID(N'" + tableName + "') AND type in (N'U')) and  name ='" + columnName + "' and default_object_id != 0) " + Environment.NewLine +
                            "Begin" + Environment.NewLine +
                                tableScript + Environment.NewLine +
                            "End";
            return script;
        }

        /// <summary>
        /// Appends the fragment from Get465VersionSubTablesScript to script after a newline and
        /// returns the joined text. Callers must use the return value because the string they pass
        /// is not changed. An empty script gives a result that starts with a newline.
        /// </summary>
        public string Get465VersionTableScript(string script)
        {
            string upgradeScript = string.Empty;

            // The empty starting value is replaced at once, so this call alone supplies the
            // fragment.
            upgradeScript = Get465VersionSubTablesScript();

            script = script + Environment.NewLine + upgradeScript;

            return script;
        }

        /// <summary>
        /// Builds guarded CREATE TABLE statements for ZalmeVik and ZalmeVikStatus, each followed by
        /// a newline. Each table has its own guard, so a database that already holds one of them
        /// still gets the other.
        /// </summary>
        public string Get465VersionSubTablesScript()
        {
            string upgradeScript = string.Empty;
            string script = string.Empty;
            // Line breaks inside this statement are hard-coded as "\r\n", while the guards use
            // Environment.NewLine. SQL Server treats both as whitespace, so the mix does not
            // change the statement.
            script = "CREATE TABLE [dbo].[ZalmeVik](\r\n" + 
                            "\t[EntityId] [int] IDENTITY(1,1) NOT NULL,\r\n" + 
                            "\t[TaskName] [nvarchar](250) DEFAULT ('') NOT NULL,\r\n" + 
                            "\t[ScheduleTime] [nvarchar](250) DEFAULT ('') NOT NULL,\r\n" + 
                            "\t[FolderPath] [nvarchar](250) DEFAULT ('') NOT NULL) ";
            // The guard receives the same name the CREATE text uses, so the IF checks exactly the
            // table the body would create.
            upgradeScript = upgradeScript + TableConstraintValidation("[dbo].[ZalmeVik]", script) + Environment.NewLine;

            // BackupDate defaults to getdate(), so a row inserted without it records the server's
            // current date and time.
            string script1 = "CREATE TABLE [dbo].[ZalmeVikStatus](\r\n" +
                             "\t[EntityId] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                             "\t[TaskName] [nvarchar](250) DEFAULT ('') NOT NULL,\r\n" +
                             "\t[ScheduleTime] [nvarchar](250) DEFAULT ('') NOT NULL,\r\n" +
                             "\t[BackupDate] [datetime] DEFAULT (getdate()) NOT NULL,\r\n" +
                             "\t[BackupStatus] [nvarchar](250) DEFAULT ('') NOT NULL)";
            upgradeScript = upgradeScript + TableConstraintValidation("[dbo].[ZalmeVikStatus]", script1) + Environment.NewLine;

            // Each guarded block ends with a newline, so when fragments from several methods are
            // joined, each End stays on its own line.
            return upgradeScript;
        }
        /// <summary>
        /// Same append pattern as Get465VersionTableScript, using the fragment from
        /// Get463VersionSubTablesScript.
        /// </summary>
        public string Get463VersionTableScript(string script)
        {
            string upgradeScript = string.Empty;

            upgradeScript = Get463VersionSubTablesScript();

            script = script + Environment.NewLine + upgradeScript;

            return script;
        }

        /// <summary>
        /// Builds one guarded ALTER that adds PRNFile to BarcodeConfiguration; the result is that
        /// guard text plus a newline.
        /// </summary>
        public string Get463VersionSubTablesScript()
        {
            string upgradeScript = string.Empty;

            #region BarcodeConfiguration

            // The new column is NOT NULL, so default('') is what lets SQL Server add it to a table
            // that already has rows: existing rows receive the empty string.
            string script = " alter table dbo.BarcodeConfiguration add PRNFile nvarchar(max) default('') not null ";
            upgradeScript = upgradeScript + ColumnDefaultConstraintValidation("[dbo].[BarcodeConfiguration]", "PRNFile", script) + Environment.NewLine;

            #endregion

            return upgradeScript;
        }
        /// <summary>
        /// Same append pattern, using the fragment from Get462VersionSubTablesScript.
        /// </summary>
        public string Get462VersionTableScript(string script)
        {
            string upgradeScript = string.Empty;

            upgradeScript = Get462VersionSubTablesScript();

            script = script + Environment.NewLine + upgradeScript;

            return script;
        }

        /// <summary>
        /// Joins, in order: guarded creates for GSP_EwbAPILoginDetails, GSP_EInvoiceAPILoginDetails
        /// and FeeCollectionLinkedData; guarded column additions on CompanyDetails and UserReports;
        /// then guarded creates for SystemReports and FusilCustomReportOptions. Each piece has its
        /// own guard, so a rerun skips what exists and adds what is missing. No statement here
        /// refers to another's table, so the order only sets the layout of the text.
        /// </summary>
        public string Get462VersionSubTablesScript()
        {
            string upgradeScript = string.Empty;
            string script = string.Empty;
            #region GSP_EwbAPILoginDetails
            script = "CREATE TABLE [dbo].[GSP_EwbAPILoginDetails](" + Environment.NewLine +
             "             [EntityId] [int] IDENTITY(1,1) NOT NULL," + Environment.NewLine +
             "             [EwbGSTIN] [nvarchar](250) DEFAULT ('') NOT NULL," + Environment.NewLine +
             "             [EwbUserId] [nvarchar](250) DEFAULT ('') NOT NULL," + Environment.NewLine +
             "             [EwbPassword] [nvarchar](250) DEFAULT ('') NOT NULL," + Environment.NewLine +
             "             [EwbAppKey] [nvarchar](500) DEFAULT ('') NOT NULL," + Environment.NewLine +
             "             [EwbAuthToken] [nvarchar](500) DEFAULT ('') NOT NULL," + Environment.NewLine +
             "             [EwbTokenExp] [nvarchar](250) DEFAULT ('') NOT NULL," + Environment.NewLine +
             "             [EwbSEK] [nvarchar](500) DEFAULT ('') NOT NULL) ";

            upgradeScript = upgradeScript + TableConstraintValidation("[dbo].[GSP_EwbAPILoginDetails]", script) + Environment.NewLine;

            #endregion
            #region GSP_EInvoiceAPILoginDetails
            string script1 = "CREATE TABLE [dbo].[GSP_EInvoiceAPILoginDetails](" + Environment.NewLine +
             "             [EntityId] [int] IDENTITY(1,1) NOT NULL," + Environment.NewLine +
             "             [UserName] [nvarchar](250) DEFAULT ('') NOT NULL," + Environment.NewLine +
             "             [Password] [nvarchar](250) DEFAULT ('') NOT NULL," + Environment.NewLine +
             "             [GSTIN] [nvarchar](250) DEFAULT ('') NOT NULL," + Environment.NewLine +
             "             [AppKey] [nvarchar](500) DEFAULT ('') NOT NULL," + Environment.NewLine +
             "             [AuthToken] [nvarchar](500) DEFAULT ('') NOT NULL," + Environment.NewLine +
             "             [Sek] [nvarchar](500) DEFAULT ('') NOT NULL," + Environment.NewLine +
             "             [E_InvoiceTokenExp] [nvarchar](250) DEFAULT ('') NOT NULL) ";

            upgradeScript = upgradeScript + TableConstraintValidation("[dbo].[GSP_EInvoiceAPILoginDetails]", script1) + Environment.NewLine;

            #endregion
            #region FeeCollectionLinkedData
            // The unbracketed dbo.FeeCollectionLinkedData in the CREATE and the bracketed name
            // given to the guard resolve to the same object, so the guard tests the table this
            // statement creates.
            String script2 = "Create Table dbo.FeeCollectionLinkedData (" + Environment.NewLine +
            "            EntityId int identity(1,1) NOT NULL," + Environment.NewLine + 
            "            MenuItemId int default(0) NOT NULL," + Environment.NewLine +
            "            TransId bigint default(0) NOT NULL," + Environment.NewLine +
            "            RNo int default(0) NOT NULL," + Environment.NewLine +
            "            FeeRecTransId bigint default(0) NOT NULL," + Environment.NewLine +
            "            FeeComponentId bigint default(0) NOT NULL)";

            upgradeScript = upgradeScript + TableConstraintValidation("[dbo].[FeeCollectionLinkedData]", script2) + Environment.NewLine;
            #endregion

            #region CompanyDetails

            // Existing CompanyDetails rows get '' for BackupLocation here and 0 for
            // MobileNoValidate below, because both columns are NOT NULL with a default.
            String script3 = " Alter table dbo.CompanyDetails add BackupLocation nvarchar(250) default('') not null ";
            upgradeScript = upgradeScript + ColumnDefaultConstraintValidation("[dbo].[CompanyDetails]", "BackupLocation", script3) + Environment.NewLine;

            // This column has its own guard, so it is added even when BackupLocation already
            // exists.
            String script4 = " Alter table dbo.CompanyDetails add MobileNoValidate int default(0) not null";
            upgradeScript = upgradeScript + ColumnDefaultConstraintValidation("[dbo].[CompanyDetails]", "MobileNoValidate", script4) + Environment.NewLine;

            #endregion

            #region UserReport

            // This column allows NULL, and the ADD has no WITH VALUES. SQL Server therefore leaves
            // existing rows NULL; only new inserts that omit the column get ''. The default still
            // sets default_object_id, so the guard skips this on later runs.
            String script5 = " Alter Table dbo.UserReports add ExistingTransactionId [nvarchar](max) DEFAULT ('') NULL";
            upgradeScript = upgradeScript + ColumnDefaultConstraintValidation("[dbo].[UserReports]", "ExistingTransactionId", script5) + Environment.NewLine;

            String script6 = " Alter Table dbo.UserReports add IsHidden [int] DEFAULT (0) NOT NULL";
            upgradeScript = upgradeScript + ColumnDefaultConstraintValidation("[dbo].[UserReports]", "IsHidden", script6) + Environment.NewLine;

            #endregion

            #region SystemReports

            // MenuItemId is a clustered primary key, so the table holds at most one row per
            // MenuItemId. The three xml columns have no default and are NOT NULL, so every insert
            // must supply them.
            String script7 = "CREATE TABLE [dbo].[SystemReports](" + Environment.NewLine +
             "             [EntityId] [int] IDENTITY(1,1) NOT NULL," + Environment.NewLine +
             "             [MenuItemId] [int] DEFAULT ((0))NOT NULL," + Environment.NewLine +
             "             [MenuItemName] [nvarchar](250) DEFAULT('')NOT NULL," + Environment.NewLine +
             "             [SubModule] [int] DEFAULT ((0))NOT NULL," + Environment.NewLine +
             "             [Query] [xml] NOT NULL," + Environment.NewLine +
             "             [ReportOptions] [xml] NOT NULL," + Environment.NewLine +
             "             [ReportColumns] [xml] NOT NULL," + Environment.NewLine +
             "             [Position] [int]DEFAULT ((0)) NOT NULL," + Environment.NewLine +
             "             [ExistingReportMenuItemId] [int]DEFAULT ((0)) NOT NULL," + Environment.NewLine +
             "             [ExistingTransactionId] [nvarchar](max) DEFAULT ('') NULL," + Environment.NewLine +
             "             [IsHidden] [int]DEFAULT ((0)) NOT NULL" + Environment.NewLine +
            "            PRIMARY KEY CLUSTERED ( [MenuItemId]))";

            upgradeScript = upgradeScript + TableConstraintValidation("[dbo].[SystemReports]", script7) + Environment.NewLine;

            #endregion

            #region FusilCustomReportOptions

            String script8 = "CREATE TABLE [dbo].[FusilCustomReportOptions](" + Environment.NewLine +
	        "\t        [EntityId] [int] IDENTITY(1,1) NOT NULL," + Environment.NewLine +
	        "\t        [Id] [int] default(0) NOT NULL," + Environment.NewLine +
	        "\t        [Name] [nvarchar](250) default('') NOT NULL," + Environment.NewLine +
	        "\t        [SPName] [nvarchar](250) default('') NOT NULL) ";
            upgradeScript = upgradeScript + TableConstraintValidation("[dbo].[FusilCustomReportOptions]", script8) + Environment.NewLine;

            #endregion

            return upgradeScript;
        }
        /// <summary>
        /// Same append pattern, using the fragment from Get461VersionSubTablesScript.
        /// </summary>
        public string Get461VersionTableScript(string script)
        {
            string upgradeScript = string.Empty;

            upgradeScript = Get461VersionSubTablesScript();

            script = script + Environment.NewLine + upgradeScript;

            return script;
        }

        /// <summary>
        /// Adds GSTRegTypeId (bigint) and GSTValid (int) to MstRegistrationInfo, each under its own
        /// guard, so either can be added when the other already exists. Existing rows get 0 in
        /// both.
        /// </summary>
        public string Get461VersionSubTablesScript()
        {
            string upgradeScript = string.Empty;

            String script1 = " Alter table dbo.MstRegistrationInfo add GSTRegTypeId bigint default(0) not null ";
            upgradeScript = upgradeScript + ColumnDefaultConstraintValidation("[dbo].[MstRegistrationInfo]", "GSTRegTypeId", script1) + Environment.NewLine;

            String script2 = " Alter table dbo.MstRegistrationInfo add GSTValid int default(0) not null ";
            upgradeScript = upgradeScript + ColumnDefaultConstraintValidation("[dbo].[MstRegistrationInfo]", "GSTValid", script2) + Environment.NewLine;

            return upgradeScript;
        }
        /// <summary>
        /// Same append pattern, using the fragment from Get460VersionSubTablesScript.
        /// </summary>
        public string Get460VersionTableScript(string script)
        {
            string upgradeScript = string.Empty;

            upgradeScript = Get460VersionSubTablesScript();

            script = script + Environment.NewLine + upgradeScript;

            return script;
        }
        /// <summary>
        /// Builds guarded creates for AutoCRMAllocationHistory and UPIHeader. Neither statement
        /// refers to the other table, so each is created on its own.
        /// </summary>
        public string Get460VersionSubTablesScript()
        {
            string upgradeScript = string.Empty;
            #region AutoCRMAllocationHistory
            // ModifiedDate defaults to getdate(), but ModifiedTime is a string that defaults to
            // '', so the time column holds a value only when an insert supplies one.
            string script = " CREATE TABLE [dbo].[AutoCRMAllocationHistory]( " + Environment.NewLine +
                            "   [EntityId] [int] IDENTITY(1,1) NOT NULL, " + Environment.NewLine +
                            "   [TransId] [bigint] DEFAULT (0) NOT NULL, " + Environment.NewLine +
                            "   [PreFollowupDate] [nvarchar](250) DEFAULT ('') NOT NULL, " + Environment.NewLine +
                            "   [NewFollowupDate] [nvarchar](250) DEFAULT ('') NOT NULL, " + Environment.NewLine +
                            "   [PreExecutive] [bigint] DEFAULT (0) NOT NULL, " + Environment.NewLine +
                            "   [NewExecutive] [bigint] DEFAULT (0) NOT NULL, " + Environment.NewLine +
                            "   [PreEnquiryLevel] [bigint] DEFAULT (0) NOT NULL, " + Environment.NewLine +
                            "   [NewEnquiryLevel] [bigint] DEFAULT (0) NOT NULL, " + Environment.NewLine +
                            "   [PreRemarks] [nvarchar](max) DEFAULT ('') NOT NULL, " + Environment.NewLine +
                            "   [NewRemarks] [nvarchar](max) DEFAULT ('') NOT NULL, " + Environment.NewLine +
                            "   [Reason] [bigint] DEFAULT (0) NOT NULL, " + Environment.NewLine +
                            "   [UserId] [bigint] DEFAULT (0) NOT NULL, " + Environment.NewLine +
                            "   [ModifiedDate] [datetime] DEFAULT(getdate()) NOT NULL, " + Environment.NewLine +
                            "   [ModifiedTime] [nvarchar](250) DEFAULT ('')  NOT NULL) ";

            upgradeScript = upgradeScript + TableConstraintValidation("[dbo].[AutoCRMAllocationHistory]", script) + Environment.NewLine;
            #endregion

            #region UPIHeader

            // decimal(18,06) is the same as decimal(18,6): up to 12 digits before the point and 6
            // after, so the largest UPI value is 999999999999.999999.
            string script1 = "CREATE TABLE [dbo].[UPIHeader]( " + Environment.NewLine +
                            "   [EntityId] [int] IDENTITY(1,1) NOT NULL, " + Environment.NewLine +
                            "   [MenuItemId] [bigint] DEFAULT (0) NOT NULL, " + Environment.NewLine +
                            "   [TransId] [bigint] DEFAULT (0) NOT NULL,  " + Environment.NewLine +
                            "   [UPIAccountId] [bigint] DEFAULT (0) NOT NULL, " + Environment.NewLine +
                            "   [UPI] [decimal](18,06) DEFAULT (0) NOT NULL, " + Environment.NewLine +
                            "   [ByUPI] [int] DEFAULT (0) NOT NULL) ";

            upgradeScript = upgradeScript + TableConstraintValidation("[dbo].[UPIHeader]", script1) + Environment.NewLine;

            #endregion

            return upgradeScript;
        }
        /// <summary>
        /// Same append pattern, using the fragment from Get456VersionSubTablesScript.
        /// </summary>
        public string Get456VersionTableScript(string script)
        {
            string upgradeScript = string.Empty;

            upgradeScript = Get456VersionSubTablesScript();

            script = script + Environment.NewLine + upgradeScript;

            return script;
        }

        /// <summary>
        /// Builds the fragment in an order the SQL depends on: the guarded drop of FusilDBConfig,
        /// guarded creates (FusilDBConfig among them), one guarded column addition, then unguarded
        /// ALTER COLUMN statements on five existing tables. Those last statements run every time
        /// the fragment runs. The tables and columns they name must already exist, and no stored
        /// value may be NULL or too large for the new type, or the batch stops at that statement.
        /// </summary>
        public string Get456VersionSubTablesScript()
        {
            string upgradeScript = string.Empty;
            string script = string.Empty;

            #region DropTable FusilDBConfig
            // FusilDBConfig is dropped here and recreated further down with a new layout. The drop
            // must come first; otherwise the create guard sees the old table and skips it. Rows in
            // the old table are lost when it is dropped; a table that already has the new layout is kept.
            script = " Drop table [dbo].[FusilDBConfig]";

            // The guards nest with the table check outside and the column check inside. On a
            // database without FusilDBConfig, the inner check alone is true because its object_id
            // subquery returns NULL, and the DROP would fail; the outer check prevents that.
            upgradeScript = upgradeScript + TableDropValidation("[dbo].[FusilDBConfig]", ColumnConstraintValidation("[dbo].[FusilDBConfig]", "ColDef", script)) + Environment.NewLine;
            #endregion

            #region FusilStoredProcedures
            string script1 = " CREATE TABLE [dbo].[FusilStoredProcedures]( " + Environment.NewLine +
                             " [EntityId][int] IDENTITY(1, 1) NOT NULL, " + Environment.NewLine +
                             " [SPName] [nvarchar](250) DEFAULT('') NOT NULL, " + Environment.NewLine +
                             " [Inputs] [nvarchar](max)DEFAULT('') NOT NULL, " + Environment.NewLine +
                             " [TypeId] [int] DEFAULT(0) NOT NULL) ";

            upgradeScript = upgradeScript + TableConstraintValidation("[dbo].[FusilStoredProcedures]", script1) + Environment.NewLine;
            #endregion

            #region FusilDBConfig
            // ColDef is the column the drop guard above tests for. If it were removed or renamed
            // here, every later run would drop and re-create this table and lose its rows.
            string script2 = " CREATE TABLE [dbo].[FusilDBConfig]( " + Environment.NewLine +
                            "  [EntityId] [int] IDENTITY(1,1) NOT NULL, " + Environment.NewLine +
                            "  [UserId] [bigint]  DEFAULT ((0))NOT NULL, " + Environment.NewLine +
                            "  [RNo] [int]  DEFAULT ((0))NOT NULL, " + Environment.NewLine +
                            "  [GroupName] [nvarchar](250)  DEFAULT ((''))NOT NULL, " + Environment.NewLine +
                            "  [KeyStr] [nvarchar](250)  DEFAULT ((''))NOT NULL, " + Environment.NewLine +
                            "  [ValuesStr] [nvarchar](250) DEFAULT (('')) NOT NULL, " + Environment.NewLine +
                            "  [SPName] [nvarchar](max)  DEFAULT ((''))NOT NULL, " + Environment.NewLine +
                            "  [ViewType] [nvarchar](150) DEFAULT (('')) NOT NULL, " + Environment.NewLine +    
                            "  [RowDef] [int]  DEFAULT ((0))NOT NULL, " + Environment.NewLine +
                            "  [ColDef] [int]  DEFAULT ((0))NOT NULL ) ";
            upgradeScript = upgradeScript + TableConstraintValidation("[dbo].[FusilDBConfig]", script2) + Environment.NewLine;
            #endregion

            #region Tables Used For User Masters Creation
            // FI_Mst_ToolMst through FI_Mst_TabProperties each have their own guard and no foreign
            // keys between them, so their order here does not matter and each is created only if
            // absent.
            string script3 = " CREATE TABLE [dbo].[FI_Mst_ToolMst]( " + Environment.NewLine +
                             "   [EntityId] [int] IDENTITY(1,1) NOT NULL, " + Environment.NewLine +
                             "   [MasterId] [int] DEFAULT (0) NOT NULL, " + Environment.NewLine +
                             "   [Name] [nvarchar](250) DEFAULT ('') NOT NULL, " + Environment.NewLine +
                             "   [TypeId] [int] DEFAULT (0) NOT NULL)";

            upgradeScript = upgradeScript + TableConstraintValidation("[dbo].[FI_Mst_ToolMst]", script3) + Environment.NewLine;

            string script4 = " CREATE TABLE [dbo].[FI_Mst_UserMasters](  " + Environment.NewLine +
                            "    [EntityId] [int] IDENTITY(1,1) NOT NULL,     " + Environment.NewLine +
                            "    [MenuItemId] [int]DEFAULT ((0)) NOT NULL,     " + Environment.NewLine +
                            "    [MasterId] [int] DEFAULT ((0))NOT NULL,     " + Environment.NewLine +
                            "    [Caption] [varchar](50)DEFAULT (('')) NOT NULL,     " + Environment.NewLine +
                            "    [SubModule] [int]DEFAULT ((0)) NOT NULL,     " + Environment.NewLine +
                            "    [Position] [int]DEFAULT ((0)) NOT NULL) ";

            upgradeScript = upgradeScript + TableConstraintValidation("[dbo].[FI_Mst_UserMasters]", script4) + Environment.NewLine;

            // MasterId here is NOT NULL with no default, unlike the other FI_Mst tables, so every
            // insert must supply it.
            string script5 = " CREATE TABLE [dbo].[FI_Mst_Properties](  " + Environment.NewLine +
                            "   [EntityId] [int] IDENTITY(1,1) NOT NULL,  " + Environment.NewLine +
                            "   [MasterId] [int] NOT NULL,  " + Environment.NewLine +
                            "   [ColumnName] [varchar](150) DEFAULT ('') NOT NULL,  " + Environment.NewLine +
                            "   [Caption] [varchar](150) DEFAULT ('') NOT NULL,  " + Environment.NewLine +
                            "   [DataType] [varchar](150) DEFAULT ('') NOT NULL,  " + Environment.NewLine +
                            "   [Address] [varchar](150) DEFAULT ('') NOT NULL,  " + Environment.NewLine +
                            "   [Position] [int] DEFAULT (0) NOT NULL,  " + Environment.NewLine +
                            "   [Width] [int] DEFAULT (0) NOT NULL,  " + Environment.NewLine +
                            "   [Required] [int] DEFAULT (0) NOT NULL,  " + Environment.NewLine +
                            "   [Hidden] [int] DEFAULT (0) NOT NULL,  " + Environment.NewLine +
                            "   [ReadOnly] [int] DEFAULT (0) NOT NULL,  " + Environment.NewLine +
                            "   [TableName] [varchar](150) DEFAULT ('') NOT NULL,  " + Environment.NewLine +
                            "   [TableColumnName] [varchar](150) DEFAULT ('') NOT NULL,  " + Environment.NewLine +
                            "   [MstTypeId] [bigint] DEFAULT (0) NOT NULL,  " + Environment.NewLine +
                            "   [IsSecondaryTable] [int] DEFAULT (0) NOT NULL)  ";

            upgradeScript = upgradeScript + TableConstraintValidation("[dbo].[FI_Mst_Properties]", script5) + Environment.NewLine;

            string script6 = " CREATE TABLE [dbo].[FI_Mst_TabProperties](  " + Environment.NewLine +
                            "   [EntityId] [int] IDENTITY(1,1) NOT NULL,  " + Environment.NewLine +
                            "   [MasterId] [int] DEFAULT (0) NOT NULL,  " + Environment.NewLine +
                            "   [Address] [varchar](150) DEFAULT ('') NOT NULL,  " + Environment.NewLine +
                            "   [TabName] [varchar](150) DEFAULT ('') NOT NULL,  " + Environment.NewLine +
                            "   [IsRequired] [int] DEFAULT (0) NOT NULL) ";
            upgradeScript = upgradeScript + TableConstraintValidation("[dbo].[FI_Mst_TabProperties]", script6) + Environment.NewLine;
            #endregion
            #region VEFDConfiguration
            // VEFDId is NOT NULL with no default, so every insert must supply it.
            string script7 = " Create Table [dbo].[VEFDConfiguration]( " + Environment.NewLine +
                             " [EntityId][int] IDENTITY(1, 1) NOT NULL, " + Environment.NewLine +
                             " [RNo] [int] DEFAULT(0) NOT NULL, " + Environment.NewLine +
                             " [VEFDId] [bigint] NOT NULL, " + Environment.NewLine +
                             " [Configuration] [varchar](max)DEFAULT('') NOT NULL, " + Environment.NewLine +
                             " [Status] [int] DEFAULT(0) NOT NULL)  ";
            upgradeScript = upgradeScript + TableConstraintValidation("[dbo].[VEFDConfiguration]", script7) + Environment.NewLine;
            #endregion

            #region FTransReasons

            String script8 = " Create Table [dbo].[FTransReasons]( " + Environment.NewLine +
                             " [EntityId][int] IDENTITY(1, 1) NOT NULL, " + Environment.NewLine +
                             " [TransId] [bigint] default(0) NOT NULL, " + Environment.NewLine +
                             " [Reason] [bigint] default(0) NOT NULL)";
            upgradeScript = upgradeScript + TableConstraintValidation("[dbo].[FTransReasons]", script8) + Environment.NewLine;
            #endregion

            #region FusilAssignTouchMenu

            // Existing FusilAssignTouchMenu rows get 0 for UserRoleId. The default also makes the
            // guard skip this ALTER on later runs.
            String script9 = " alter table dbo.FusilAssignTouchMenu add UserRoleId bigint default (0) not null ";
            upgradeScript = upgradeScript + ColumnDefaultConstraintValidation("[dbo].[FusilAssignTouchMenu]", "UserRoleId", script9) + Environment.NewLine;
            #endregion

            #region FSecHeader

            // These statements have no guard and no Begin/End and are appended as they are.
            // Existing values must fit decimal(18,6), which allows up to 12 digits before the
            // point (at most 999999999999.999999), and none may be NULL.
            String script10 = " Alter table dbo.FSecHeader Alter Column RoundoffAmt decimal(18,6) Not Null  " + Environment.NewLine +
                              " Alter table dbo.FSecHeader Alter Column BVBfrRoundoff decimal(18, 6) Not Null ";

            upgradeScript = upgradeScript + script10 + Environment.NewLine;

            #endregion

            #region AccSalesHeader

            // The rate column takes decimal(12,6), which allows 6 digits before the point (largest
            // 999999.999999); the amount columns take decimal(18,6). A stored BillDiscRate of
            // 1000000 would not fit, and the ALTER would fail.
            String script11 = " Alter table dbo.AccSalesHeader Alter Column BillDiscRate decimal(12,6) Not Null  " + Environment.NewLine +
                              " Alter table dbo.AccSalesHeader Alter Column BillDisc decimal(18, 6) Not Null " + Environment.NewLine +
                              " Alter table dbo.AccSalesHeader Alter Column CashAmt decimal(18, 6) Not Null " + Environment.NewLine +
                              " Alter table dbo.AccSalesHeader Alter Column CardAmt decimal(18, 6) Not Null " + Environment.NewLine +
                              " Alter table dbo.AccSalesHeader Alter Column Refund decimal(18, 6) Not Null " + Environment.NewLine +
                              " Alter table dbo.AccSalesHeader Alter Column UPI decimal(18, 6) Not Null ";

            upgradeScript = upgradeScript + script11 + Environment.NewLine;

            #endregion

            #region FProducts

            // Qty, DiscRate and the three GST rates become decimal(12,6), so any stored value of
            // 1000000 or more makes that ALTER fail. Rate, MRP, NLC, Disc and AV become
            // decimal(18,6).
            String script12 = " Alter table dbo.FProducts Alter Column Qty decimal(12,6) Not Null  " + Environment.NewLine +
                              " Alter table dbo.FProducts Alter Column Rate decimal(18, 6) Not Null " + Environment.NewLine +
                              " Alter table dbo.FProducts Alter Column MRP decimal(18, 6) Not Null " + Environment.NewLine +
                              " Alter table dbo.FProducts Alter Column NLC decimal(18, 6) Not Null " + Environment.NewLine +
                              " Alter table dbo.FProducts Alter Column DiscRate decimal(12, 6) Not Null " + Environment.NewLine +
                              " Alter table dbo.FProducts Alter Column Disc decimal(18, 6) Not Null " + Environment.NewLine +
                              " Alter table dbo.FProducts Alter Column AV decimal(18, 6) Not Null " + Environment.NewLine +
                              " Alter table dbo.FProducts Alter Column CGSTRate decimal(12, 6) Not Null " + Environment.NewLine +
                              " Alter table dbo.FProducts Alter Column SGSTRate decimal(12, 6) Not Null " + Environment.NewLine +
                              " Alter table dbo.FProducts Alter Column IGSTRate decimal(12, 6) Not Null ";

            upgradeScript = upgradeScript + script12 + Environment.NewLine;

            #endregion

            #region FStockLedger

            // Both quantity columns become decimal(12,6), so an existing quantity of 1000000 or
            // more stops the batch here.
            String script13 = " Alter table dbo.FStockLedger Alter Column InputQty decimal(12,6) Not Null  " + Environment.NewLine +
                              " Alter table dbo.FStockLedger Alter Column OutPutQty decimal(12, 6) Not Null  ";

            upgradeScript = upgradeScript + script13 + Environment.NewLine;

            #endregion

            #region FAccounts

            // Amount, AV and Charges become decimal(18,6); the three rates become decimal(12,6),
            // with the same limit of 999999.999999.
            String script14 = " Alter table dbo.FAccounts Alter Column Amount decimal(18,6) Not Null  " + Environment.NewLine +
                              " Alter table dbo.FAccounts Alter Column AV decimal(18, 6) Not Null " + Environment.NewLine +
                              " Alter table dbo.FAccounts Alter Column CGSTRate decimal(12, 6) Not Null " + Environment.NewLine +
                              " Alter table dbo.FAccounts Alter Column SGSTRate decimal(12, 6) Not Null " + Environment.NewLine +
                              " Alter table dbo.FAccounts Alter Column IGSTRate decimal(12, 6) Not Null " + Environment.NewLine +
                              " Alter table dbo.FAccounts Alter Column Charges decimal(18, 6) Not Null ";
            upgradeScript = upgradeScript + script14 + Environment.NewLine;

            #endregion

            return upgradeScript;
        }
        /// <summary>
        /// Same append pattern. Because the fragment from Get455VersionSubTablesScript is empty,
        /// the result is script followed by one newline: "X" becomes "X" plus Environment.NewLine.
        /// </summary>
        public string Get455VersionTableScript(string script)
        {
            string upgradeScript = string.Empty;

            upgradeScript = Get455VersionSubTablesScript();

            script = script + Environment.NewLine + upgradeScript;

            return script;
        }
        /// <summary>
        /// The table changes of release 4.55 are not among these files, so its fragment is empty.
        /// </summary>
        public string Get455VersionSubTablesScript()
        {
            return string.Empty;
        }
    }
}
