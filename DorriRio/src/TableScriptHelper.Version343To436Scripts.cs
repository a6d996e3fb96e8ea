/*
 * Builds T-SQL upgrade text for successive database schema versions as plain strings; nothing here
 * runs the SQL. Each version has a pair of methods: a Get…VersionTableScript method appends a
 * newline and the output of its Get…VersionSubTablesScript partner to whatever script it receives,
 * so a caller can thread one string through several of them to build a combined upgrade. The
 * sub-table methods work in one of two ways. Some pass a CREATE, ALTER or DROP statement, with a
 * table or column name, to TableConstraintValidation, ColumnConstraintValidation or
 * ColumnDropValidation and append what comes back. The others return T-SQL that carries its own IF
 * NOT EXISTS or IF EXISTS guard.
 */
using System;
using System.Linq;

namespace DorriRio
{
    public partial class TableScriptHelper
    {
        #region Version4.36 Script

        /// <summary>
        /// Returns the incoming script, then Environment.NewLine, then the 4.36 sub-table text. For
        /// input "X" the result is X, a newline, and the validated MstTypeGroups block. String
        /// concatenation treats a null input as empty, so the result then starts with a bare
        /// newline. Every Get…VersionTableScript below has this same shape.
        /// </summary>
        public string Get436VersionTableScript(string script)
        {
            var subTableScript = Get436VersionSubTablesScript();
            script = script + Environment.NewLine + subTableScript;
            return script;
        }

        /// <summary>
        /// Produces the 4.36 change: one MstTypeGroups table whose non-identity columns each carry
        /// an inline default, so inserts may omit any of them. The CREATE text is not run here. It
        /// goes to TableConstraintValidation with the bracketed table name, and that result plus a
        /// trailing newline is the whole return value.
        /// </summary>
        public string Get436VersionSubTablesScript()
        {
            // Starts empty so the += below yields just the validated block; adding more tables
            // means appending further blocks to this same string.
            var createScript = string.Empty;

            // Defaults are declared inline in the column list, unlike the separate ALTER TABLE …
            // ADD DEFAULT statements used in the 3.50 and 3.81 scripts; both forms give the
            // created columns the same defaults.
            var queryScript = (" CREATE TABLE [dbo].[MstTypeGroups](" + Environment.NewLine +
                                " [EntityId] [int] IDENTITY(1,1) NOT NULL," + Environment.NewLine +
                                " [RNo] [int] Default(0)  NOT NULL," + Environment.NewLine +
                                " [MstTypeGroupId] [int] Default(0)  NOT NULL," + Environment.NewLine +
                                " [MstTypeGroupName] nvarchar(250) Default('')  NOT NULL," + Environment.NewLine +
                                " [TypeId] [int] Default(0)  NOT NULL)");
            // The name is written with schema and brackets to match the CREATE text, so
            // TableConstraintValidation receives the same identifier that the statement creates.
            createScript += TableConstraintValidation("[dbo].[MstTypeGroups]", queryScript) + Environment.NewLine;

            return createScript;

        }

        #endregion Version4.36 Script


        #region Version4.33
        /// <summary>
        /// Same append pattern for 4.33: the incoming script, a newline, then the UserReports
        /// block.
        /// </summary>
        public string Get433VersionTableScript(string script)
        {
            var subTableScript = Get433VersionSubTablesScript();
            script = script + Environment.NewLine + subTableScript;
            return script;
        }

        /// <summary>
        /// Builds the UserReports table script. The three xml columns (Query, ReportOptions,
        /// ReportColumns) are NOT NULL with no default, so every insert into this table must supply
        /// all three. The int and nvarchar columns fall back to 0 or an empty string.
        /// </summary>
        public string Get433VersionSubTablesScript()
        {
            var createScript = string.Empty;

            // Some column lines have no space before DEFAULT, as in [nvarchar](250)DEFAULT; T-SQL
            // accepts this because the closing parenthesis already ends the type token.
            var queryScript = (" CREATE TABLE [dbo].[UserReports]( " + Environment.NewLine +
                                " [EntityId] [int] IDENTITY(1,1) NOT NULL, " + Environment.NewLine +
                                " [MenuItemId] [int] DEFAULT ((0)) NOT NULL, " + Environment.NewLine +
                                " [MenuItemName] [nvarchar](250)DEFAULT (('')) NOT NULL, " + Environment.NewLine +
                                " [SubModule] [int] DEFAULT ((0)) NOT NULL, " + Environment.NewLine +
                                " [Query] [xml] NOT NULL, " + Environment.NewLine +
                                " [ReportOptions] [xml] NOT NULL, " + Environment.NewLine +
                                " [ReportColumns] [xml] NOT NULL, " + Environment.NewLine +
                                " [Position] [int]DEFAULT ((0)) NOT NULL)");

            // Appends the validated text and a newline; the string was empty before, so this block
            // is the only content returned.
            createScript += TableConstraintValidation("[dbo].[UserReports]", queryScript) + Environment.NewLine;

            return createScript;

        }

        #endregion Version4.33 Script


        #region Version4.30
        /// <summary>
        /// 4.30 follows the same append pattern, but its sub-script removes a column instead of
        /// adding schema.
        /// </summary>
        public string Get430VersionTableScript(string script)
        {
            var subTableScript = Get430VersionSubTablesScript();
            script = script + Environment.NewLine + subTableScript;
            return script;
        }

        /// <summary>
        /// Drops the SyncData column from VoucherSynchronizationData. The ALTER text is passed to
        /// ColumnDropValidation together with both the table name and the column name. Any data
        /// held in SyncData is gone once the returned script runs.
        /// </summary>
        public string Get430VersionSubTablesScript()
        {
            // Despite its name, this variable only holds the returned text; it is overwritten
            // below, not appended to.
            var dropScript = string.Empty;

            // The two lines, joined by a newline, form a single ALTER TABLE … DROP COLUMN
            // statement.
            var queryScript = ("Alter table dbo.VoucherSynchronizationData" + Environment.NewLine +
                                "drop Column SyncData");

            dropScript = ColumnDropValidation("dbo.VoucherSynchronizationData", "SyncData", queryScript) + Environment.NewLine;
            return dropScript;

        }


        #endregion

        #region Version4.23 Script
        /// <summary>
        /// Appends the 4.23 Othercosts column additions to the incoming script.
        /// </summary>
        public string Get423VersionTableScript(string script)
        {
            var subTableScript = Get423VersionSubTablesScript();
            script = script + Environment.NewLine + subTableScript;
            return script;
        }

        /// <summary>
        /// Adds eleven decimal(18,6) tax and charge columns to Othercosts in one ALTER TABLE … ADD
        /// statement. Only ServiceTaxRate, the first of them, is passed to
        /// ColumnConstraintValidation as the column name, so that one column stands for the whole
        /// batch.
        /// </summary>
        public string Get423VersionSubTablesScript()
        {
            var createScript = string.Empty;
            // These columns omit NOT NULL, so they are nullable. In SQL Server, a default on a
            // newly added nullable column fills later inserts that omit the column, but existing
            // rows get NULL unless WITH VALUES is given. Code reading older Othercosts rows should
            // therefore expect NULL, not 0, in these columns.
            var queryScript = (" alter table dbo.Othercosts add" + Environment.NewLine +
                                " ServiceTaxRate decimal(18,6) Default(0)," + Environment.NewLine +
                                " ServiceTax decimal(18,6) Default(0)," + Environment.NewLine +
                                " EdCessRate decimal(18,6) Default(0)," + Environment.NewLine +
                                " EdCess decimal(18,6) Default(0)," + Environment.NewLine +
                                " SHEdCessRate decimal(18,6) Default(0)," + Environment.NewLine +
                                " SHEdCess decimal(18,6) Default(0)," + Environment.NewLine +
                                " VATRate decimal(18,6) Default(0)," + Environment.NewLine +
                                " VAT decimal(18,6) Default(0)," + Environment.NewLine +
                                " TotalCharges decimal(18,6) Default(0)," + Environment.NewLine +
                                " CSTRate decimal(18,6) Default(0)," + Environment.NewLine +
                                " CST decimal(18,6) Default(0)  " + Environment.NewLine);

            // Plain assignment is equivalent to += here because createScript is still empty;
            // emitting several blocks from this method would need +=.
            createScript = ColumnConstraintValidation("dbo.Othercosts", "ServiceTaxRate", queryScript) + Environment.NewLine;

            return createScript;
        }
        #endregion

        #region Version4.06 Script

        /// <summary>
        /// Appends the 4.06 OtherReleaseInfo table script.
        /// </summary>
        public string Get406VersionTableScript(string script)
        {
            var subTableScript = Get406VersionSubTablesScript();
            script = script + Environment.NewLine + subTableScript;
            return script;
        }

        /// <summary>
        /// Builds the OtherReleaseInfo table. Every column other than EntityId is NOT NULL without
        /// a default, so inserts must give all eight values. Release numbers are nvarchar except
        /// App_RelNo, which is int. The update time is stored as text next to a datetime update
        /// date.
        /// </summary>
        public string Get406VersionSubTablesScript()
        {
            var createScript = string.Empty;
            // ON [PRIMARY] places the table on the PRIMARY filegroup, as the 3.50, 3.53 and 3.81
            // tables also do.
            var queryScript = ("CREATE TABLE [dbo].[OtherReleaseInfo](" + Environment.NewLine +
                                " [EntityId] [int] IDENTITY(1,1) NOT NULL, " + Environment.NewLine +
                                " [DB_RelNo] [nvarchar](250) NOT NULL, " + Environment.NewLine +
                                " [DB_Minor_RelNo] [nvarchar](250) NOT NULL, " + Environment.NewLine +
                                " [App_RelNo] [int] NOT NULL, " + Environment.NewLine +
                                " [ProjectId] [int] NOT NULL,  " + Environment.NewLine +
                                " [App_VersionNo] [nvarchar](250) NOT NULL, " + Environment.NewLine +
                                " [Rel_Date] [datetime] NOT NULL," + Environment.NewLine +
                                " [Rel_UpdatedDate] [datetime] NOT NULL," + Environment.NewLine +
                                " [Rel_UpdatedTime] [nvarchar](250) NOT NULL" + Environment.NewLine +
                                ") ON [PRIMARY]");
            // createScript + … works the same as += here; because the string starts empty, the
            // return value is just this block and a newline.
            createScript = createScript + TableConstraintValidation("[dbo].[OtherReleaseInfo]", queryScript) + Environment.NewLine;

            return createScript;

        }
        #endregion Version4.06 Script

        #region Version4.00

        /// <summary>
        /// Appends the 4.00 UserRights column additions.
        /// </summary>
        public string Get400VersionTableScript(string script)
        {
            var subTableScript = Get400VersionSubTablesScript();
            script = script + Environment.NewLine + subTableScript;
            return script;
        }

        /// <summary>
        /// Returns raw T-SQL with its own existence guard instead of going through a validation
        /// helper. The guard looks in sys.all_columns for a column named CanEditAuth on any object
        /// named UserRights. If there is none, it adds both CanEditAuth and CanDeleteAuth as NOT
        /// NULL int columns defaulting to 0.
        /// </summary>
        public string Get400VersionSubTablesScript()
        {
            // Only CanEditAuth is checked. If it already exists the whole block is skipped, and
            // CanDeleteAuth is only ever added along with it. LIKE without wildcard characters
            // acts as an equality test here. Because both columns are NOT NULL with a default, SQL
            // Server fills existing rows with 0 when it adds them.
            var createScript = "IF not EXISTS (Select column_id from sys.all_columns Where object_id in (Select object_id from sys.all_objects where name like 'UserRights') and name like 'CanEditAuth')" + Environment.NewLine +
                                "Begin" + Environment.NewLine +
                                "Alter Table dbo.UserRights" + Environment.NewLine +
                                " Add CanEditAuth int not Null default(0)," + Environment.NewLine +
                                " CanDeleteAuth int not Null default(0) " + Environment.NewLine +
                                "End";

            return createScript;
        }
        #endregion Version4.00 Script

        #region Version3.95

        /// <summary>
        /// Appends the 3.95 LoyalityPointDef change.
        /// </summary>
        public string Get395VersionTableScript(string script)
        {
            var subTableScript = Get395VersionSubTablesScript();
            script = script + Environment.NewLine + subTableScript;
            return script;
        }

        /// <summary>
        /// Adds MaxRedimPoints to LoyalityPointDef only when sys.all_columns shows no such column
        /// on an object of that name, so running the script twice adds it once. NOT NULL with
        /// Default(0) gives existing rows 0.
        /// </summary>
        public string Get395VersionSubTablesScript()
        {
            var createScript = "IF not EXISTS (Select column_id from sys.all_columns Where object_id in (Select object_id from sys.all_objects where name like 'LoyalityPointDef') and name like 'MaxRedimPoints')" + Environment.NewLine +
                                "Begin" + Environment.NewLine +
                                "Alter Table dbo.LoyalityPointDef" + Environment.NewLine +
                                "Add MaxRedimPoints decimal(18,6) Not null Default(0)" + Environment.NewLine +
                                "End";

            return createScript;
        }
        #endregion Version3.95 Script

        #region Version3.84

        /// <summary>
        /// Appends the 3.84 barcode table changes.
        /// </summary>
        public string Get384VersionTableScript(string script)
        {
            var subTableScript = Get384VersionSubTablesScript();
            script = script + Environment.NewLine + subTableScript;
            return script;
        }

        /// <summary>
        /// Emits two independent guarded blocks, one for AccountingBarcodes and one for
        /// UniqueAccountingBarcodes. Each block adds SchemeQty and SchemeDiscRate together.
        /// </summary>
        public string Get384VersionSubTablesScript()
        {
            // Each guard tests only SchemeQty on its own table; if one table already has the
            // column and the other does not, only the second block runs. SchemeQty is
            // decimal(12,6), which allows six integer digits, while SchemeDiscRate is
            // decimal(18,6), which allows twelve. A value such as 1000000 therefore fits the rate
            // but overflows the quantity.
            var createScript = "IF not EXISTS (Select column_id from sys.all_columns Where object_id in (Select object_id from sys.all_objects where name like 'AccountingBarcodes') and name like 'SchemeQty')" + Environment.NewLine +
                                "Begin" + Environment.NewLine +
                                "Alter Table dbo.AccountingBarcodes" + Environment.NewLine +
                                "Add SchemeQty decimal(12,6) NOT NULL Default(0)," + Environment.NewLine +
                                "SchemeDiscRate decimal(18,6) NOT NULL Default(0)" + Environment.NewLine +
                                "End" + Environment.NewLine +
                                "IF not EXISTS (Select column_id from sys.all_columns Where object_id in (Select object_id from sys.all_objects where name like 'UniqueAccountingBarcodes') and name like 'SchemeQty')" + Environment.NewLine +
                                "Begin" + Environment.NewLine +
                                "Alter Table dbo.UniqueAccountingBarcodes" + Environment.NewLine +
                                "Add SchemeQty decimal(12,6) NOT NULL Default(0)," + Environment.NewLine +
                                "SchemeDiscRate decimal(18,6) NOT NULL Default(0)" + Environment.NewLine +
                                "End";

            return createScript;

        }
        #endregion Version3.84 Script

        #region Version3.81

        /// <summary>
        /// Appends the 3.81 set of six tables.
        /// </summary>
        public string Get381VersionTableScript(string script)
        {
            var subTableScript = Get381VersionSubTablesScript();
            script = script + Environment.NewLine + subTableScript;
            return script;
        }

        /// <summary>
        /// Builds six table scripts in order: Cart, MstSubCategoryProperties, MstTypeProperties,
        /// MstECommCustomer, CustomerAddress and WishList. Each CREATE TABLE is followed in the
        /// same string by ALTER TABLE … ADD DEFAULT statements. The combined text goes to
        /// TableConstraintValidation with that table's name, and the results are concatenated, each
        /// followed by a newline.
        /// </summary>
        public string Get381VersionSubTablesScript()
        {
            // Accumulator for all six blocks; each step appends to it, so the return value keeps
            // them in the order built here.
            var createScript = string.Empty;
            // In Cart, MstId gets no default while ProductId, Qty, UnitId and SupplierId default
            // to 0, so every insert must supply MstId.
            var queryScript = ("CREATE TABLE [dbo].[Cart](" + Environment.NewLine +
                               "   [EntityId] [int] IDENTITY(1,1) NOT NULL," + Environment.NewLine +
                               "   [MstId] [bigint] NOT NULL," + Environment.NewLine +
                               "   [ProductId] [bigint] NOT NULL," + Environment.NewLine +
                               "   [Qty] [decimal](18, 6) NOT NULL," + Environment.NewLine +
                               "   [UnitId] [bigint] NOT NULL," + Environment.NewLine +
                               "   [SupplierId] [bigint] NOT NULL" + Environment.NewLine +
                               ") ON [PRIMARY]" + Environment.NewLine +
                               "ALTER TABLE [dbo].[Cart] ADD  DEFAULT ((0)) FOR [ProductId]" + Environment.NewLine +
                               "ALTER TABLE [dbo].[Cart] ADD  DEFAULT ((0)) FOR [Qty]" + Environment.NewLine +
                               "ALTER TABLE [dbo].[Cart] ADD  DEFAULT ((0)) FOR [UnitId]" + Environment.NewLine +
                               "ALTER TABLE [dbo].[Cart] ADD  DEFAULT ((0)) FOR [SupplierId]");
            createScript = createScript + TableConstraintValidation("[dbo].[Cart]", queryScript) + Environment.NewLine;

            // Every non-identity column here, including MstId, receives a 0 default through the
            // ALTER statements.
            var queryScript1 = ("CREATE TABLE [dbo].[MstSubCategoryProperties]( " + Environment.NewLine +
                                  "   [EntityId] [int] IDENTITY(1,1) NOT NULL, " + Environment.NewLine +
                                  "   [MenuItemId] [int] NOT NULL, " + Environment.NewLine +
                                  "   [TransId] [bigint] NOT NULL, " + Environment.NewLine +
                                  "   [MstId] [bigint] NOT NULL, " + Environment.NewLine +
                                  "	[CategoryId] [bigint] NOT NULL " + Environment.NewLine +
                                  ") ON [PRIMARY] " + Environment.NewLine +
                                  "ALTER TABLE [dbo].[MstSubCategoryProperties] ADD  DEFAULT ((0)) FOR [MenuItemId] " + Environment.NewLine +
                                  "ALTER TABLE [dbo].[MstSubCategoryProperties] ADD  DEFAULT ((0)) FOR [TransId] " + Environment.NewLine +
                                  "ALTER TABLE [dbo].[MstSubCategoryProperties] ADD  DEFAULT ((0)) FOR [MstId] " + Environment.NewLine +
                                  "ALTER TABLE [dbo].[MstSubCategoryProperties] ADD  DEFAULT ((0)) FOR [CategoryId] ");
            createScript = createScript + TableConstraintValidation("[dbo].[MstSubCategoryProperties]", queryScript1) + Environment.NewLine;

            // Same shape as MstSubCategoryProperties, but with SubCategoryId in place of
            // CategoryId; the blank line in the string is only whitespace in the batch.
            var queryScript2 = ("CREATE TABLE [dbo].[MstTypeProperties]( " + Environment.NewLine +
                                "	[EntityId] [int] IDENTITY(1,1) NOT NULL, " + Environment.NewLine +
                                "	[MenuItemId] [int] NOT NULL, " + Environment.NewLine +
                                "	[TransId] [bigint] NOT NULL, " + Environment.NewLine +
                                "	[MstId] [bigint] NOT NULL, " + Environment.NewLine +
                                "	[SubCategoryId] [bigint] NOT NULL " + Environment.NewLine +
                                ") ON [PRIMARY] " + Environment.NewLine +
                                " " + Environment.NewLine +
                                "ALTER TABLE [dbo].[MstTypeProperties] ADD  DEFAULT ((0)) FOR [MenuItemId] " + Environment.NewLine +
                                "ALTER TABLE [dbo].[MstTypeProperties] ADD  DEFAULT ((0)) FOR [TransId] " + Environment.NewLine +
                                "ALTER TABLE [dbo].[MstTypeProperties] ADD  DEFAULT ((0)) FOR [MstId] " + Environment.NewLine +
                                "ALTER TABLE [dbo].[MstTypeProperties] ADD  DEFAULT ((0)) FOR [SubCategoryId] ");

            createScript = createScript + TableConstraintValidation("[dbo].[MstTypeProperties]", queryScript2) + Environment.NewLine;

            // MstId has no default here, while the five text columns default to an empty string.
            var queryScript3 = ("CREATE TABLE [dbo].[MstECommCustomer]( " + Environment.NewLine +
                                "	[EntityId] [int] IDENTITY(1,1) NOT NULL, " + Environment.NewLine +
                                "	[MstId] [bigint] NOT NULL, " + Environment.NewLine +
                                "	[EmailId] [nvarchar](250) NOT NULL, " + Environment.NewLine +
                                "	[MobileNo] [nvarchar](250) NOT NULL, " + Environment.NewLine +
                                "	[Password] [nvarchar](250) NOT NULL, " + Environment.NewLine +
                                "	[FirstName] [nvarchar](250) NOT NULL, " + Environment.NewLine +
                                "	[LastName] [nvarchar](250) NOT NULL " + Environment.NewLine +
                                ") ON [PRIMARY] " + Environment.NewLine +
                                " " + Environment.NewLine +
                                "ALTER TABLE [dbo].[MstECommCustomer] ADD  DEFAULT ('') FOR [EmailId] " + Environment.NewLine +
                                "ALTER TABLE [dbo].[MstECommCustomer] ADD  DEFAULT ('') FOR [MobileNo] " + Environment.NewLine +
                                "ALTER TABLE [dbo].[MstECommCustomer] ADD  DEFAULT ('') FOR [Password] " + Environment.NewLine +
                                "ALTER TABLE [dbo].[MstECommCustomer] ADD  DEFAULT ('') FOR [FirstName] " + Environment.NewLine +
                                "ALTER TABLE [dbo].[MstECommCustomer] ADD  DEFAULT ('') FOR [LastName] ");
            createScript = createScript + TableConstraintValidation("[dbo].[MstECommCustomer]", queryScript3) + Environment.NewLine;

            // Unlike the other 3.81 tables, EntityId here is bigint, so the identity can grow past
            // the int limit of 2147483647. DefaultAddress is an int defaulting to 0, and MstId
            // again has no default.
            var queryScript4 = ("CREATE TABLE [dbo].[CustomerAddress]( " + Environment.NewLine +
                                "	[EntityId] [bigint] IDENTITY(1,1) NOT NULL, " + Environment.NewLine +
                                "	[MstId] [bigint] NOT NULL, " + Environment.NewLine +
                                "	[Name] [nvarchar](250) NOT NULL, " + Environment.NewLine +
                                "	[Address1] [nvarchar](250) NOT NULL, " + Environment.NewLine +
                                "   [Address2] [nvarchar](250) NOT NULL, " + Environment.NewLine +
                                "	[Address3] [nvarchar](250) NOT NULL, " + Environment.NewLine +
                                "	[City] [nvarchar](250) NOT NULL, " + Environment.NewLine +
                                "	[State] [nvarchar](250) NOT NULL, " + Environment.NewLine +
                                "	[Pincode] [nvarchar](250) NOT NULL, " + Environment.NewLine +
                                "	[MobileNo] [nvarchar](250) NOT NULL, " + Environment.NewLine +
                                "	[DefaultAddress] [int] NOT NULL " + Environment.NewLine +
                                ") ON [PRIMARY] " + Environment.NewLine +
                                "ALTER TABLE [dbo].[CustomerAddress] ADD  DEFAULT ('') FOR [Name] " + Environment.NewLine +
                                "ALTER TABLE [dbo].[CustomerAddress] ADD  DEFAULT ('') FOR [Address1] " + Environment.NewLine +
                                "ALTER TABLE [dbo].[CustomerAddress] ADD  DEFAULT ('') FOR [Address2] " + Environment.NewLine +
                                "ALTER TABLE [dbo].[CustomerAddress] ADD  DEFAULT ('') FOR [Address3] " + Environment.NewLine +
                                "ALTER TABLE [dbo].[CustomerAddress] ADD  DEFAULT ('') FOR [City] " + Environment.NewLine +
                                "ALTER TABLE [dbo].[CustomerAddress] ADD  DEFAULT ('') FOR [State] " + Environment.NewLine +
                                "ALTER TABLE [dbo].[CustomerAddress] ADD  DEFAULT ('') FOR [Pincode] " + Environment.NewLine +
                                "ALTER TABLE [dbo].[CustomerAddress] ADD  DEFAULT ('') FOR [MobileNo] " + Environment.NewLine +
                                "ALTER TABLE [dbo].[CustomerAddress] ADD  DEFAULT ((0)) FOR [DefaultAddress] ");
            createScript = createScript + TableConstraintValidation("[dbo].[CustomerAddress]", queryScript4) + Environment.NewLine;

            // All five non-identity columns default to 0, so INSERT … DEFAULT VALUES would succeed
            // on this table.
            var queryScript5 = ("CREATE TABLE [dbo].[WishList]( " + Environment.NewLine +
                                "	[EntityId] [int] IDENTITY(1,1) NOT NULL, " + Environment.NewLine +
                                "	[MstId] [bigint] NOT NULL, " + Environment.NewLine +
                                "	[ProductId] [bigint] NOT NULL, " + Environment.NewLine +
                                "	[UnitId] [bigint] NOT NULL, " + Environment.NewLine +
                                "	[SupplierId] [bigint] NOT NULL, " + Environment.NewLine +
                                "	[IsPublic] [int] NOT NULL " + Environment.NewLine +
                                ") ON [PRIMARY] " + Environment.NewLine +
                                "ALTER TABLE [dbo].[WishList] ADD  DEFAULT ((0)) FOR [MstId] " + Environment.NewLine +
                                "ALTER TABLE [dbo].[WishList] ADD  DEFAULT ((0)) FOR [ProductId] " + Environment.NewLine +
                                "ALTER TABLE [dbo].[WishList] ADD  DEFAULT ((0)) FOR [UnitId] " + Environment.NewLine +
                                "ALTER TABLE [dbo].[WishList] ADD  DEFAULT ((0)) FOR [SupplierId] " + Environment.NewLine +
                                "ALTER TABLE [dbo].[WishList] ADD  DEFAULT ((0)) FOR [IsPublic] ");
            createScript = createScript + TableConstraintValidation("[dbo].[WishList]", queryScript5) + Environment.NewLine;

            // Returns the six validated blocks, each ending in a newline.
            return createScript;
        }
        #endregion Version3.81 Script

        #region Version3.73

        /// <summary>
        /// Appends the 3.73 data update.
        /// </summary>
        public string Get373VersionTableScript(string script)
        {
            var subTableScript = Get373VersionSubTablesScript();
            script = script + Environment.NewLine + subTableScript;
            return script;
        }

        /// <summary>
        /// Changes rows, not schema: two UPDATE statements on UserRights set MenuItemTypeId to 3
        /// for two specific MenuItemId values, but only where it is still 1.
        /// </summary>
        public string Get373VersionSubTablesScript()
        {
            // The MenuItemTypeId=1 filter makes a rerun harmless, because after the first run
            // those rows hold 3 and match nothing. No helper wraps this text, and nothing checks
            // that the table or columns exist.
            var createScript = "update dbo.UserRights set MenuItemTypeId=3 where MenuItemId=1190 and MenuItemTypeId=1 " + Environment.NewLine +
                                "  update dbo.UserRights set MenuItemTypeId=3 where MenuItemId=1194 and MenuItemTypeId=1 ";

            return createScript;

        }
        #endregion Version3.73 Script

        #region Version3.57

        /// <summary>
        /// Appends the 3.57 SecurityAuthorization change.
        /// </summary>
        public string Get357VersionTableScript(string script)
        {
            var subTableScript = Get357VersionSubTablesScript();
            script = script + Environment.NewLine + subTableScript;
            return script;
        }

        /// <summary>
        /// Adds a NOT NULL MobileUsers int column defaulting to 0 when no column of that name
        /// exists on an object named SecurityAuthorization; existing rows receive 0.
        /// </summary>
        public string Get357VersionSubTablesScript()
        {
            var createScript = "IF not EXISTS (Select column_id from sys.all_columns Where object_id in (Select object_id from sys.all_objects where name like 'SecurityAuthorization') and name like 'MobileUsers')" + Environment.NewLine +
                                "Begin" + Environment.NewLine +
                                "Alter Table dbo.SecurityAuthorization" + Environment.NewLine +
                                "Add MobileUsers int NOT NULL Default(0)" + Environment.NewLine +
                                "End";

            return createScript;

        }
        #endregion Version3.57 Script

        #region Version3.54

        /// <summary>
        /// Appends the 3.54 UserDefinedMenu rebuild.
        /// </summary>
        public string Get354VersionTableScript(string script)
        {
            var subTableScript = Get354VersionSubTablesScript();
            script = script + Environment.NewLine + subTableScript;
            return script;
        }

        /// <summary>
        /// Rebuilds UserDefinedMenu when it has an identity column, keeping its rows. The new
        /// definition has no identity column and makes UserMenuItemId the primary key. After one
        /// run, sys.identity_columns finds nothing for this table, so later runs skip the block.
        /// </summary>
        public string Get354VersionSubTablesScript()
        {
            // The order matters: rows are copied into #tempUserDefinedMenu before the drop, the
            // table is recreated, rows are reinserted with select *, and the temp table is
            // dropped. select * inserts by position, so the copied table must have the same number
            // and order of columns as the new one. UserMenuItemId values must also be unique, or
            // the primary key rejects the insert. No IDENTITY_INSERT is needed, since the new
            // column is not an identity.
            var createScript = "IF Exists(Select * from sys.identity_columns where object_id In(Select object_id from sys.tables where name='UserDefinedMenu'))" + Environment.NewLine +
                                "Begin" + Environment.NewLine +
                                "Select * into #tempUserDefinedMenu from dbo.UserDefinedMenu" + Environment.NewLine +
                                "Drop Table dbo.UserDefinedMenu" + Environment.NewLine +
                                "CREATE TABLE [dbo].[UserDefinedMenu](" + Environment.NewLine +
                                "[UserMenuItemId] [int] Primary Key NOT NUll Default(0)," + Environment.NewLine +
                                "[BaseMenuItemId] [int] NOT NULL Default(0)," + Environment.NewLine +
                                "[TransId] [int] NOT NULL Default(0)," + Environment.NewLine +
                                "[UserMenuItemName] [nvarchar](250) NOT NULL Default('')," + Environment.NewLine +
                                "[PositionId] [int] NOT NULL Default(0)," + Environment.NewLine +
                                "[UserRoleId] [bigint] NOT NULL Default(0)," + Environment.NewLine +
                                "[DefaultVoucherSeries] [nvarchar](250) NOT NULL Default('')," + Environment.NewLine +
                                "[Properties] [xml] NOT NULL Default('')," + Environment.NewLine +
                                "[MenuItemParentId] [int] NOT NULL Default(0))" + Environment.NewLine +
                                "insert into dbo.UserDefinedMenu select * from #tempUserDefinedMenu" + Environment.NewLine +
                                "drop table #tempUserDefinedMenu" + Environment.NewLine +
                                "End";
            return createScript;
        }
        #endregion Version3.54

        #region Version3.53

        /// <summary>
        /// Appends the 3.53 PassportDetails table.
        /// </summary>
        public string Get353VersionTableScript(string script)
        {
            var subTableScript = Get353VersionSubTablesScript();
            script = script + Environment.NewLine + subTableScript;
            return script;
        }

        /// <summary>
        /// Builds PassportDetails, in which every column other than EntityId is NOT NULL without a
        /// default, so inserts must supply all thirteen values. The date columns use the date type
        /// and hold no time part.
        /// </summary>
        public string Get353VersionSubTablesScript()
        {
            var createScript = string.Empty;
            var queryScript = ("CREATE TABLE [dbo].[PassportDetails](" + Environment.NewLine +
                                "[EntityId] [int] IDENTITY(1,1) NOT NULL," + Environment.NewLine +
                                "[MenuItemId] [int] NOT NULL," + Environment.NewLine +
                                "[TransId] [bigint] NOT NULL," + Environment.NewLine +
                                "[PassportNo] [nvarchar](250) NOT NULL," + Environment.NewLine +
                                "[PlaceOfIssue] [nvarchar](250) NOT NULL," + Environment.NewLine +
                                "[Country] [nvarchar](250) NOT NULL," + Environment.NewLine +
                                    "[IssueDate] [date] NOT NULL," + Environment.NewLine +
                                    "[ValidDate] [date] NOT NULL," + Environment.NewLine +
                                    "[VisaNo] [nvarchar](250) NOT NULL," + Environment.NewLine +
                                    "[VisaIssueDate] [date] NOT NULL," + Environment.NewLine +
                                    "[VisaValidDate] [date] NOT NULL," + Environment.NewLine +
                                    "[ArrDate] [date] NOT NULL," + Environment.NewLine +
                                    "[ExpDepDate] [date] NOT NULL," + Environment.NewLine +
                                    "[Details] [nvarchar](250) NOT NULL" + Environment.NewLine +
                                ") ON [PRIMARY]");
            // The validated block plus a newline is the entire return value.
            createScript += TableConstraintValidation("[dbo].[PassportDetails]", queryScript) + Environment.NewLine;
            return createScript;
        }

        #endregion Version3.53

        #region Version3.50.4.7

        /// <summary>
        /// Appends the 3.50 gift voucher and client registration tables.
        /// </summary>
        public string Get350VersionTableScript(string script)
        {
            var subTableScript = Get350VersionSubTablesScript();
            script = script + Environment.NewLine + subTableScript;
            return script;
        }

        /// <summary>
        /// Builds four table scripts: UniqueGiftVoucherBarcodes, GiftVoucherBarcodes, GiftVoucherNo
        /// and ClientRegistrationInfo. Each is validated through TableConstraintValidation and
        /// appended in that order, followed by a newline.
        /// </summary>
        public string Get350VersionSubTablesScript()
        {
            var createScript = string.Empty;
            // GiftVoucherNo is nvarchar(max), which is why TEXTIMAGE_ON [PRIMARY] appears: it
            // names the filegroup for large-value data. The '1800-01-01' date defaults lie inside
            // the datetime range, which starts at 1753-01-01; an earlier placeholder date would be
            // rejected.
            var queryScript = ("CREATE TABLE [dbo].[UniqueGiftVoucherBarcodes](" + Environment.NewLine +
                                        "	[EntityId] [int] IDENTITY(1,1) NOT NULL," + Environment.NewLine +
                                        "	[GiftVoucherNo] [nvarchar](max) NOT NULL," + Environment.NewLine +
                                        "	[BranchId] [bigint] NOT NULL," + Environment.NewLine +
                                        "	[GiftVoucherId] [bigint] NOT NULL," + Environment.NewLine +
                                        "	[Validity] [int] NOT NULL," + Environment.NewLine +
                                        "	[ExpiryDate] [datetime] NOT NULL," + Environment.NewLine +
                                        "	[Qty] [decimal](12, 6) NOT NULL," + Environment.NewLine +
                                        "	[Value] [decimal](18, 6) NOT NULL," + Environment.NewLine +
                                        "	[IssuedDate] [datetime] NOT NULL," + Environment.NewLine +
                                        "	[Remarks] [nvarchar](250) NOT NULL" + Environment.NewLine +
                                        ") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]" + Environment.NewLine +
                                        "ALTER TABLE [dbo].[UniqueGiftVoucherBarcodes] ADD  DEFAULT ('') FOR [GiftVoucherNo]" + Environment.NewLine +
                                        "ALTER TABLE [dbo].[UniqueGiftVoucherBarcodes] ADD  DEFAULT ((0)) FOR [BranchId]" + Environment.NewLine +
                                        "ALTER TABLE [dbo].[UniqueGiftVoucherBarcodes] ADD  DEFAULT ((0)) FOR [GiftVoucherId]" + Environment.NewLine +
                                        "ALTER TABLE [dbo].[UniqueGiftVoucherBarcodes] ADD  DEFAULT ((0)) FOR [Validity]" + Environment.NewLine +
                                        "ALTER TABLE [dbo].[UniqueGiftVoucherBarcodes] ADD  DEFAULT ('1800-01-01') FOR [ExpiryDate]" + Environment.NewLine +
                                        "ALTER TABLE [dbo].[UniqueGiftVoucherBarcodes] ADD  DEFAULT ((0)) FOR [Qty]" + Environment.NewLine +
                                        "ALTER TABLE [dbo].[UniqueGiftVoucherBarcodes] ADD  DEFAULT ((0)) FOR [Value]" + Environment.NewLine +
                                        "ALTER TABLE [dbo].[UniqueGiftVoucherBarcodes] ADD  DEFAULT ('1800-01-01') FOR [IssuedDate]" + Environment.NewLine +
                                        "ALTER TABLE [dbo].[UniqueGiftVoucherBarcodes] ADD  DEFAULT ('') FOR [Remarks]");
            createScript += TableConstraintValidation("[dbo].[UniqueGiftVoucherBarcodes]", queryScript) + Environment.NewLine;

            // Has the same columns as the unique table plus MenuItemId, TransId and RNo, with Qty
            // split into InputQty and OutputQty; every non-identity column gets a default.
            var queryScript1 = ("CREATE TABLE [dbo].[GiftVoucherBarcodes](" + Environment.NewLine +
                                         "	[EntityId] [int] IDENTITY(1,1) NOT NULL," + Environment.NewLine +
                                         "	[MenuItemId] [int] NOT NULL," + Environment.NewLine +
                                         "	[TransId] [bigint] NOT NULL," + Environment.NewLine +
                                         "	[GiftVoucherNo] [nvarchar](max) NOT NULL," + Environment.NewLine +
                                         "	[RNo] [int] NOT NULL," + Environment.NewLine +
                                         "	[BranchId] [bigint] NOT NULL," + Environment.NewLine +
                                         "	[GiftVoucherId] [bigint] NOT NULL," + Environment.NewLine +
                                         "	[Validity] [int] NOT NULL," + Environment.NewLine +
                                         "	[ExpiryDate] [datetime] NOT NULL," + Environment.NewLine +
                                         "	[InputQty] [decimal](12, 6) NOT NULL," + Environment.NewLine +
                                         "	[OutputQty] [decimal](12, 6) NOT NULL," + Environment.NewLine +
                                         "	[Value] [decimal](18, 6) NOT NULL," + Environment.NewLine +
                                         "	[IssuedDate] [datetime] NOT NULL," + Environment.NewLine +
                                         "	[Remarks] [nvarchar](250) NOT NULL" + Environment.NewLine +
                                         ") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]" + Environment.NewLine +
                                         "ALTER TABLE [dbo].[GiftVoucherBarcodes] ADD  DEFAULT ((0)) FOR [MenuItemId]" + Environment.NewLine +
                                         "ALTER TABLE [dbo].[GiftVoucherBarcodes] ADD  DEFAULT ((0)) FOR [TransId]" + Environment.NewLine +
                                         "ALTER TABLE [dbo].[GiftVoucherBarcodes] ADD  DEFAULT ('') FOR [GiftVoucherNo]" + Environment.NewLine +
                                         "ALTER TABLE [dbo].[GiftVoucherBarcodes] ADD  DEFAULT ((0)) FOR [RNo]" + Environment.NewLine +
                                         "ALTER TABLE [dbo].[GiftVoucherBarcodes] ADD  DEFAULT ((0)) FOR [BranchId]" + Environment.NewLine +
                                         "ALTER TABLE [dbo].[GiftVoucherBarcodes] ADD  DEFAULT ((0)) FOR [GiftVoucherId]" + Environment.NewLine +
                                         "ALTER TABLE [dbo].[GiftVoucherBarcodes] ADD  DEFAULT ((0)) FOR [Validity]" + Environment.NewLine +
                                         "ALTER TABLE [dbo].[GiftVoucherBarcodes] ADD  DEFAULT ('1800-01-01') FOR [ExpiryDate]" + Environment.NewLine +
                                         "ALTER TABLE [dbo].[GiftVoucherBarcodes] ADD  DEFAULT ((0)) FOR [InputQty]" + Environment.NewLine +
                                         "ALTER TABLE [dbo].[GiftVoucherBarcodes] ADD  DEFAULT ((0)) FOR [OutputQty]" + Environment.NewLine +
                                         "ALTER TABLE [dbo].[GiftVoucherBarcodes] ADD  DEFAULT ((0)) FOR [Value]" + Environment.NewLine +
                                         "ALTER TABLE [dbo].[GiftVoucherBarcodes] ADD  DEFAULT ('1800-01-01') FOR [IssuedDate]" + Environment.NewLine +
                                         "ALTER TABLE [dbo].[GiftVoucherBarcodes] ADD  DEFAULT ('') FOR [Remarks]");
            createScript += TableConstraintValidation("[dbo].[GiftVoucherBarcodes]", queryScript1) + Environment.NewLine;

            // The clustered primary key on GiftVoucherNo makes each number unique. With
            // IGNORE_DUP_KEY = OFF, inserting an existing number fails with an error instead of
            // being skipped. For the same reason, only one row can ever use the empty-string
            // default.
            var queryScript2 = ("CREATE TABLE [dbo].[GiftVoucherNo](" + Environment.NewLine +
                                        "	[EntityId] [int] IDENTITY(1,1) NOT NULL," + Environment.NewLine +
                                        "	[GiftVoucherNo] [nvarchar](250) NOT NULL," + Environment.NewLine +
                                        "PRIMARY KEY CLUSTERED " + Environment.NewLine +
                                        "(" + Environment.NewLine +
                                        "	[GiftVoucherNo] ASC" + Environment.NewLine +
                                        ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]" + Environment.NewLine +
                                        ") ON [PRIMARY]" + Environment.NewLine +
                                        "ALTER TABLE [dbo].[GiftVoucherNo] ADD  DEFAULT ('') FOR [GiftVoucherNo] ");
            createScript += TableConstraintValidation("[dbo].[GiftVoucherNo]", queryScript2) + Environment.NewLine;

            // Defaults here are inline in the column list instead of being added by ALTER
            // statements afterwards.
            var queryScript3 = ("CREATE TABLE [dbo].[ClientRegistrationInfo]( " + Environment.NewLine +
                                        "	[EntityId] [int] IDENTITY(1,1) NOT NULL, " + Environment.NewLine +
                                        "	[SystemName] [nvarchar](250) NOT NULL Default(''), " + Environment.NewLine +
                                        "	[MachineId] [nvarchar](250) NOT NULL  Default(''), " + Environment.NewLine +
                                        "	[ClientTypeId] [int] NOT NULL  Default(0), " + Environment.NewLine +
                                        "	[Active] [int] NOT NULL  Default(0), " + Environment.NewLine +
                                        "	[Remarks] [nvarchar](250) NOT NULL  Default('') " + Environment.NewLine +
                                        ") ON [PRIMARY]");

            createScript += TableConstraintValidation("[dbo].[ClientRegistrationInfo]", queryScript3) + Environment.NewLine;

            return createScript;
        }

        #endregion Version3.50.4.7 Script

        #region Version3.43

        /// <summary>
        /// Appends the 3.43 index script.
        /// </summary>
        public string Get343VersionTableScript(string script)
        {
            var subTableScript = Get343VersionSubTablesScript();
            script = script + Environment.NewLine + subTableScript;
            return script;
        }

        /// <summary>
        /// Adds two nonclustered indexes, each guarded by a sys.indexes lookup on its table and
        /// index name, so a rerun skips any index already present.
        /// </summary>
        public string Get343VersionSubTablesScript()
        {
            // Header is indexed on Date with MenuItemId, TransId and BranchId included, so a
            // date-range query can read those three values from the index alone. Products is keyed
            // on MenuItemId with TransId and RNo included. The guard checks only the index name,
            // so an existing index with that name but different columns also prevents creation.
            var createScript = "IF not EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[dbo].[Header]') AND name = N'NCI_Header_Date_TransId_BranchId')" + Environment.NewLine +
                                 "Begin" + Environment.NewLine +
                                 "Create NonClustered Index NCI_Header_Date_TransId_BranchId" + Environment.NewLine +
                                 "On dbo.Header(Date) Include (MenuItemId,TransId,BranchId)" + Environment.NewLine +
                                 "End" + Environment.NewLine +
                                 "IF not EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[dbo].[Products]') AND name = N'NCI_Products_MenuItemId_TransId_RNo')" + Environment.NewLine +
                                 "Begin" + Environment.NewLine +
                                 "Create NonClustered Index NCI_Products_MenuItemId_TransId_RNo" + Environment.NewLine +
                                 "On dbo.Products(MenuItemId) Include (TransId,RNo)" + Environment.NewLine +
                                 "End";
            return createScript;
        }

        #endregion Version3.43
        #region Version3.48
        /// <summary>
        /// Appends the text from Get348VersionSubTablesScript to the incoming script, with a
        /// newline between them, the same way as the other versions.
        /// </summary>
        public string Get348VersionTableScript(string script)
        {
            var subTableScript = Get348VersionSubTablesScript();
            script = script + Environment.NewLine + subTableScript;
            return script;
        }
        #endregion Version3.48
    }
}
