/*
 * Builds T-SQL upgrade text without running it. Each SubTablesScript method returns a fragment
 * that adds columns, creates a table or changes numeric columns to decimal(18,6). Each matching
 * VersionTableScript method appends that fragment to the script it receives and returns the longer
 * string, so calls can be chained to build one script. No state is kept between calls, but some
 * fragments assume earlier ones ran: the MstGstRates columns added by Get318VersionSubTablesScript
 * need the table created by Get316VersionSubTablesScript. No GO separators appear, so joined
 * fragments form a single batch when sent as they are.
 */
using System;

namespace DorriRio
{
    public partial class TableScriptHelper
    {
        /// <summary>
        /// Adds MenuItemId and TransId to LoyalityPointDef in one ALTER. The guard tests only
        /// MenuItemId. If MenuItemId is absent, both columns are added together; if it is present,
        /// the whole block is skipped.
        /// </summary>
        public string Get348VersionSubTablesScript()
        {
            // The inner query collects the object id of each object named LoyalityPointDef, and
            // the outer query looks for a column of that name on those objects. The patterns
            // contain no % or _, so LIKE works as an equality test under the database collation.
            // Each new column can be NOT NULL on a table that already has rows because its default
            // of 0 fills those rows.
            string Query = "IF not EXISTS (Select column_id from sys.all_columns Where object_id in (Select object_id from sys.all_objects where name like 'LoyalityPointDef') and name like 'MenuItemId')" + Environment.NewLine +
                            "Begin" + Environment.NewLine +
                            "Alter Table dbo.LoyalityPointDef" + Environment.NewLine +
                            "Add MenuItemId int NOT NULL default(0)," + Environment.NewLine +
                            "TransId bigint NOT NULL default(0)" + Environment.NewLine +
                            "End";
            return Query;
        }

        /// <summary>
        /// Joins the caller's script and the fragment with a line break. For example, "X" becomes
        /// "X" + NewLine + fragment. C# string concatenation treats a null script as empty, so a
        /// null input gives a result that starts with a line break.
        /// </summary>
        public string Get336VersionTableScript(string script)
        {
            string scriptNew = Get336VersionSubTablesScript();
            // The line break keeps the last token of the incoming script apart from the IF that
            // opens the fragment; without it, text ending in End would fuse into EndIF.
            script = script + Environment.NewLine + scriptNew;
            return script;
        }

        /// <summary>
        /// Adds four decimal columns to AutoProducts under a guard on ServiceTaxRate alone. The
        /// rate uses decimal(12,6), which holds at most 999999.999999 (six digits before the
        /// point). The amounts use decimal(18,6), which allows twelve digits before the point.
        /// </summary>
        public string Get336VersionSubTablesScript()
        {
            string Query = "IF not EXISTS (Select column_id from sys.all_columns Where object_id in (Select object_id from sys.all_objects where name like 'AutoProducts') and name like 'ServiceTaxRate')"+ Environment.NewLine+
                            "Begin"+ Environment.NewLine+
                            "Alter Table dbo.AutoProducts"+ Environment.NewLine+
                            "Add ServiceTaxRate decimal(12, 6) NOT NULL Default(0), "+ Environment.NewLine+
                            "ServiceTax decimal(18, 6) NOT NULL Default(0),"+ Environment.NewLine+
                            "CessRate decimal(18, 6) NOT NULL Default(0),"+ Environment.NewLine +
                            "Cess decimal(18,6) NOT NULL Default(0) "+ Environment.NewLine+
                            "End";
            return Query;
        }

        /// <summary>
        /// Appends the Get330VersionSubTablesScript fragment after a line break, in the same way as
        /// the other wrappers.
        /// </summary>
        public string Get330VersionTableScript(string script)
        {
            string scriptNew = Get330VersionSubTablesScript();
            script = script + Environment.NewLine + scriptNew;
            return script;
        }

        /// <summary>
        /// Holds three independent guarded blocks, for MstBaseUnit, CompanyDetails and
        /// ProductsExchange. Any one of them can be skipped while the others still run. In the
        /// ProductsExchange block only CessRate is tested, and Cess is added alongside it.
        /// </summary>
        public string Get330VersionSubTablesScript()
        {
            // Each End is followed by Environment.NewLine before the next IF so the two keywords
            // stay separate tokens. The missing space in "nvarchar(250)NOT NULL" still parses,
            // because the closing parenthesis ends the token. The empty-string defaults fill the
            // new nvarchar columns on rows that already exist.
            string Query = "IF not EXISTS (Select column_id from sys.all_columns Where object_id in (Select object_id from sys.all_objects where name like 'MstBaseUnit') and name like 'HSN')"+ Environment.NewLine+
                            "Begin"+ Environment.NewLine+
                            "Alter Table dbo.MstBaseUnit"+ Environment.NewLine+
                            "Add HSN nvarchar(250) NOT NULL Default('')"+ Environment.NewLine+
                            "End"+ Environment.NewLine+
                           
                            "IF not EXISTS (Select column_id from sys.all_columns Where object_id in (Select object_id from sys.all_objects where name like 'CompanyDetails') and name like 'State')"+ Environment.NewLine+
                            "Begin"+ Environment.NewLine+
                            "Alter Table dbo.CompanyDetails" + Environment.NewLine +
                            "Add State nvarchar(250)NOT NULL Default('')" + Environment.NewLine +
                            "End"+ Environment.NewLine+
                           
                            "IF not EXISTS (Select column_id from sys.all_columns Where object_id in (Select object_id from sys.all_objects where name like 'ProductsExchange') and name like 'CessRate')" + Environment.NewLine +
                            "Begin" + Environment.NewLine +
                            "Alter Table dbo.ProductsExchange" + Environment.NewLine +
                            "Add CessRate decimal(12,6) NOT NULL Default(0), " + Environment.NewLine +
                            "Cess decimal(18,6) NOT NULL Default(0)" + Environment.NewLine +
                            "End";
            return Query;
        }

        /// <summary>
        /// Appends the Get328VersionSubTablesScript fragment after a line break and returns the
        /// combined text.
        /// </summary>
        public string Get328VersionTableScript(string script)
        {
            string scriptNew = Get328VersionSubTablesScript();
            script = script + Environment.NewLine + scriptNew;
            return script;
        }

        /// <summary>
        /// Adds the same UPLUG int column to AccountingBarcodes, UniqueAccountingBarcodes and
        /// Products. Each guard looks up its own table, so a table that already has UPLUG is
        /// skipped without affecting the other two.
        /// </summary>
        public string Get328VersionSubTablesScript()
        {
            string Query = "IF not EXISTS (Select column_id from sys.all_columns Where object_id in (Select object_id from sys.all_objects where name like 'AccountingBarcodes') and name like 'UPLUG')" + Environment.NewLine +
                            "Begin" + Environment.NewLine +
                            "Alter Table dbo.AccountingBarcodes" + Environment.NewLine +
                            "Add UPLUG int NOT NULL Default(0)" + Environment.NewLine +
                            "End" + Environment.NewLine +
                             
                            "IF not EXISTS (Select column_id from sys.all_columns Where object_id in (Select object_id from sys.all_objects where name like 'UniqueAccountingBarcodes') and name like 'UPLUG')" + Environment.NewLine +
                            "Begin" + Environment.NewLine +
                            "Alter Table dbo.UniqueAccountingBarcodes" + Environment.NewLine +
                            "Add UPLUG int NOT NULL Default(0)" + Environment.NewLine +
                            "End" + Environment.NewLine +
                           
                            "IF not EXISTS (Select column_id from sys.all_columns Where object_id in (Select object_id from sys.all_objects where name like 'Products') and name like 'UPLUG')" + Environment.NewLine +
                            "Begin" + Environment.NewLine +
                            "Alter Table dbo.Products" + Environment.NewLine +
                            "Add UPLUG int NOT NULL Default(0)" + Environment.NewLine +
                            "End";
            return Query;
        }
        /// <summary>
        /// Appends the Get326VersionSubTablesScript fragment to the incoming script with a line
        /// break between them.
        /// </summary>
        public string Get326VersionTableScript(string script)
        {
            string scriptNew = Get326VersionSubTablesScript();
            script = script + Environment.NewLine + scriptNew;
            return script;
        }
        /// <summary>
        /// Adds RackId and StyleNo to three tables, one guarded block per table. Each guard checks
        /// RackId only, so a table that already has RackId gets neither column from this fragment.
        /// StyleNo defaults to an empty string and RackId to 0.
        /// </summary>
        public string Get326VersionSubTablesScript()
        {
            string Query = "IF not EXISTS (Select column_id from sys.all_columns Where object_id in (Select object_id from sys.all_objects where name like 'AccountingBarcodes') and name like 'RackId')" + Environment.NewLine +
                            "Begin" + Environment.NewLine +
                            "Alter Table dbo.AccountingBarcodes" + Environment.NewLine +
                            "Add RackId bigint NOT NULL Default(0),StyleNo nvarchar(250) NOT NULL Default('')" + Environment.NewLine +
                            "End" + Environment.NewLine +
                             
                            "IF not EXISTS (Select column_id from sys.all_columns Where object_id in (Select object_id from sys.all_objects where name like 'UniqueAccountingBarcodes') and name like 'RackId')" + Environment.NewLine +
                            "Begin" + Environment.NewLine +
                            "Alter Table dbo.UniqueAccountingBarcodes" + Environment.NewLine +
                            "Add RackId bigint NOT NULL Default(0), StyleNo nvarchar(250) NOT NULL Default('')" + Environment.NewLine +
                            "End" + Environment.NewLine +
    
                            "IF not EXISTS (Select column_id from sys.all_columns Where object_id in (Select object_id from sys.all_objects where name like 'Products') and name like 'RackId')" + Environment.NewLine +
                            "Begin" + Environment.NewLine +
                            "Alter Table dbo.Products" + Environment.NewLine +
                            "Add RackId bigint NOT NULL Default(0), StyleNo nvarchar(250) NOT NULL Default('')" + Environment.NewLine +
                            "End";
            return Query;
        }
        /// <summary>
        /// Appends the Get319VersionSubTablesScript fragment after a line break.
        /// </summary>
        public string Get319VersionTableScript(string script)
        {
            string scriptNew = Get319VersionSubTablesScript();
            script = script + Environment.NewLine + scriptNew;
            return script;
        }

        /// <summary>
        /// Adds ServiceTaxRate and ServiceTax to ProductsExchange in two separately guarded blocks,
        /// so each column is added only if it is missing. Get330VersionSubTablesScript later adds
        /// CessRate and Cess to the same table.
        /// </summary>
        public string Get319VersionSubTablesScript()
        {
            // LIKE 'ServiceTax' has no wildcard, so it does not match the ServiceTaxRate column.
            // The second guard therefore still finds ServiceTax missing after the first block has
            // added ServiceTaxRate. The guards read sys.all_columns when each IF runs, so the
            // second check sees the result of the first ALTER.
            string Query = "IF not EXISTS (Select column_id from sys.all_columns Where object_id in (Select object_id from sys.all_objects where name like 'ProductsExchange') and name like 'ServiceTaxRate')" + Environment.NewLine +
                            "Begin" + Environment.NewLine +
                            "Alter Table dbo.ProductsExchange" + Environment.NewLine +
                            "Add ServiceTaxRate decimal(12,6) NOT NULL Default(0)" + Environment.NewLine +
                            "End" + Environment.NewLine +


                            "IF not EXISTS (Select column_id from sys.all_columns Where object_id in (Select object_id from sys.all_objects where name like 'ProductsExchange') and name like 'ServiceTax')" + Environment.NewLine +
                            "Begin" + Environment.NewLine +
                            "Alter Table dbo.ProductsExchange" + Environment.NewLine +
                            "Add ServiceTax decimal(18,6) NOT NULL Default(0)" + Environment.NewLine +
                            "End";
            return Query;
        }

        /// <summary>
        /// Appends the Get318VersionSubTablesScript fragment after a line break.
        /// </summary>
        public string Get318VersionTableScript(string script)
        {
            string scriptNew = Get318VersionSubTablesScript();
            script = script + Environment.NewLine + scriptNew;
            return script;
        }

        /// <summary>
        /// Adds CGSTRate and IGSTRate to MstGstRates, which Get316VersionSubTablesScript creates,
        /// so that fragment has to run first. If the table is missing, the guard finds no column,
        /// NOT EXISTS is true, and the ALTER TABLE then fails on the missing object.
        /// </summary>
        public string Get318VersionSubTablesScript()
        {
            string Query = "IF not EXISTS (Select column_id from sys.all_columns Where object_id in (Select object_id from sys.all_objects where name like 'MstGstRates') and name like 'CGSTRate')" + Environment.NewLine +
                            "Begin" + Environment.NewLine +
                            "Alter Table dbo.MstGstRates" + Environment.NewLine +
                            "Add CGSTRate decimal(12,6) NOT NULL Default(0)" + Environment.NewLine +
                            "End" + Environment.NewLine +
                            

                            "IF not EXISTS (Select column_id from sys.all_columns Where object_id in (Select object_id from sys.all_objects where name like 'MstGstRates') and name like 'IGSTRate')" + Environment.NewLine +
                            "Begin" + Environment.NewLine +
                            "Alter Table dbo.MstGstRates" + Environment.NewLine +
                            "Add IGSTRate decimal(12,6) NOT NULL Default(0)" + Environment.NewLine +
                            "End";
            return Query;
        }

        /// <summary>
        /// Appends the Get316VersionSubTablesScript fragment, which creates MstGstRates, after a
        /// line break.
        /// </summary>
        public string Get316VersionTableScript(string script)
        {
            string scriptNew = Get316VersionSubTablesScript();
            script = script + Environment.NewLine + scriptNew;
            return script;
        }

        /// <summary>
        /// Does not add the CREATE TABLE text directly. It hands that text and the bracketed name
        /// [dbo].[MstGstRates] to TableConstraintValidation and returns its result. Any check on
        /// whether the table already exists lives in that method.
        /// </summary>
        public string Get316VersionSubTablesScript()
        {
            string Query = string.Empty;

            // ON [PRIMARY] places the table on the PRIMARY filegroup; no primary key is declared.
            // Each default is added by its own ALTER after the CREATE, and because none is named,
            // SQL Server generates the constraint names. Changing one of these columns later would
            // mean looking the name up, as Get286VersionSubTablesScript does for its tables.
            // EntityId is IDENTITY(1,1), so it starts at 1, rises by 1 and needs no default.
            string tableScript = "CREATE TABLE [dbo].[MstGstRates](" + Environment.NewLine +
                                "[EntityId] [int] IDENTITY(1,1) NOT NULL," + Environment.NewLine +
                                "[MenuItemId] [int] NOT NULL," + Environment.NewLine +
                                "[TransId] [bigint] NOT NULL," + Environment.NewLine +
                                "[MstId] [bigint] NOT NULL," + Environment.NewLine +
                                "[RNo] [int] NOT NULL," + Environment.NewLine +
                                "[FromValue] [decimal](18, 6) NOT NULL," + Environment.NewLine +
                                "[GSTRate] [decimal](12, 6) NOT NULL" + Environment.NewLine +
                                ") ON [PRIMARY]" + Environment.NewLine +
                                "ALTER TABLE [dbo].[MstGstRates] ADD  DEFAULT ((0)) FOR [MenuItemId]" + Environment.NewLine +
                                "ALTER TABLE [dbo].[MstGstRates] ADD  DEFAULT ((0)) FOR [TransId]" + Environment.NewLine +
                                "ALTER TABLE [dbo].[MstGstRates] ADD  DEFAULT ((0)) FOR [MstId]" + Environment.NewLine +
                                "ALTER TABLE [dbo].[MstGstRates] ADD  DEFAULT ((0)) FOR [RNo]" + Environment.NewLine +
                                "ALTER TABLE [dbo].[MstGstRates] ADD  DEFAULT ((0)) FOR [FromValue]" + Environment.NewLine +
                                "ALTER TABLE [dbo].[MstGstRates] ADD  DEFAULT ((0)) FOR [GSTRate]";
            // The trailing line break makes sure text appended by the caller starts on a new line.
            Query = TableConstraintValidation("[dbo].[MstGstRates]", tableScript) + Environment.NewLine;
            return Query;
        }

        /// <summary>
        /// Appends the Get286VersionSubTablesScript fragment after a line break.
        /// </summary>
        public string Get286VersionTableScript(string script)
        {
            string scriptNew = Get286VersionSubTablesScript();
            script = script + Environment.NewLine + scriptNew;
            return script;
        }

        /// <summary>
        /// Changes sixteen money columns across five ChitFund tables to decimal(18,6) NOT NULL.
        /// Each column goes through the same three steps: find its default constraint, drop that
        /// constraint if found, then alter the column.
        /// </summary>
        public string Get286VersionSubTablesScript()
        {

            string Query = string.Empty;
            // OBJECT_NAME(default_object_id) gives the name of the column's default constraint.
            // SQL Server refuses ALTER COLUMN while a default depends on the column, which is why
            // the constraint is dropped first. The drop goes through EXEC because DROP CONSTRAINT
            // does not accept a variable as the name. A column with no default has
            // default_object_id 0, so the variable becomes NULL; NULL != '' is not true, so the
            // EXEC is skipped. The script does not add the defaults back. ALTER COLUMN to NOT NULL
            // fails if any row already holds NULL. Each variable has its own name because T-SQL
            // rejects declaring the same variable twice in one batch.
            Query = " DECLARE @cfPAmountObj NVARCHAR(100) " + Environment.NewLine +
                    " SELECT @cfPAmountObj = OBJECT_NAME([default_object_id]) FROM SYS.COLUMNS " + Environment.NewLine +
                    " WHERE [object_id] = OBJECT_ID('[dbo].[ChitFundAmountPending]') AND [name] = 'Amount'; " + Environment.NewLine +
                    " if(@cfPAmountObj !='') " + Environment.NewLine +
                    " EXEC('ALTER TABLE [dbo].[ChitFundAmountPending] DROP CONSTRAINT ' + @cfPAmountObj) " + Environment.NewLine +
                    " Alter table dbo.ChitFundAmountPending Alter Column Amount decimal(18,6) Not Null  " + Environment.NewLine +
                    
                    " DECLARE @cfPSAmountObj NVARCHAR(100) " + Environment.NewLine +
                    " SELECT @cfPSAmountObj = OBJECT_NAME([default_object_id]) FROM SYS.COLUMNS " + Environment.NewLine +
                    " WHERE [object_id] = OBJECT_ID('[dbo].[ChitFundAmountPendingSetOff]') AND [name] = 'Amount'; " + Environment.NewLine +
                    " if(@cfPSAmountObj !='') " + Environment.NewLine +
                    " EXEC('ALTER TABLE [dbo].[ChitFundAmountPendingSetOff] DROP CONSTRAINT ' + @cfPSAmountObj) " + Environment.NewLine +
                    " Alter table dbo.ChitFundAmountPendingSetOff Alter Column Amount decimal(18,6) Not Null     " + Environment.NewLine +

                    " DECLARE @cfARaisedObj NVARCHAR(100) " + Environment.NewLine +
                    " SELECT @cfARaisedObj = OBJECT_NAME([default_object_id]) FROM SYS.COLUMNS " + Environment.NewLine +
                    " WHERE [object_id] = OBJECT_ID('[dbo].[ChitFundAuctionInfo]') AND [name] = 'Raised'; " + Environment.NewLine +
                    " if(@cfARaisedObj !='') " + Environment.NewLine +
                    " EXEC('ALTER TABLE [dbo].[ChitFundAuctionInfo] DROP CONSTRAINT ' + @cfARaisedObj) " + Environment.NewLine +
                    " Alter table dbo.ChitFundAuctionInfo Alter Column Raised decimal(18,6) Not Null " + Environment.NewLine +

                    " DECLARE @cfAMemberRecObj NVARCHAR(100) " + Environment.NewLine +
                    " SELECT @cfAMemberRecObj = OBJECT_NAME([default_object_id]) FROM SYS.COLUMNS " + Environment.NewLine +
                    " WHERE [object_id] = OBJECT_ID('[dbo].[ChitFundAuctionInfo]') AND [name] = 'MemberRec'; " + Environment.NewLine +
                    " if(@cfAMemberRecObj !='') " + Environment.NewLine +
                    " EXEC('ALTER TABLE [dbo].[ChitFundAuctionInfo] DROP CONSTRAINT ' + @cfAMemberRecObj) " + Environment.NewLine +
                    " Alter table dbo.ChitFundAuctionInfo Alter Column MemberRec decimal(18,6) Not Null " + Environment.NewLine +

                    " DECLARE @cfAPFObj NVARCHAR(100) " + Environment.NewLine +
                    " SELECT @cfAPFObj = OBJECT_NAME([default_object_id]) FROM SYS.COLUMNS " + Environment.NewLine +
                    " WHERE [object_id] = OBJECT_ID('[dbo].[ChitFundAuctionInfo]') AND [name] = 'ProcessingFee'; " + Environment.NewLine +
                    " if(@cfAPFObj !='') " + Environment.NewLine +
                    " EXEC('ALTER TABLE [dbo].[ChitFundAuctionInfo] DROP CONSTRAINT ' + @cfAPFObj) " + Environment.NewLine +
                    " Alter table dbo.ChitFundAuctionInfo Alter Column ProcessingFee decimal(18,6) Not Null " + Environment.NewLine +

                    " DECLARE @cfChitValueObj NVARCHAR(100) " + Environment.NewLine +
                    " SELECT @cfChitValueObj = OBJECT_NAME([default_object_id]) FROM SYS.COLUMNS " + Environment.NewLine +
                    " WHERE [object_id] = OBJECT_ID('[dbo].[ChitFundPaymentBody]') AND [name] = 'ChitValue'; " + Environment.NewLine +
                    " if(@cfChitValueObj !='') " + Environment.NewLine +
                    " EXEC('ALTER TABLE [dbo].[ChitFundPaymentBody] DROP CONSTRAINT ' + @cfChitValueObj) " + Environment.NewLine +
                    " Alter table dbo.ChitFundPaymentBody Alter Column ChitValue decimal(18,6) Not Null " + Environment.NewLine +

                    " DECLARE @cfDividendObj NVARCHAR(100) " + Environment.NewLine +
                    " SELECT @cfDividendObj = OBJECT_NAME([default_object_id]) FROM SYS.COLUMNS " + Environment.NewLine +
                    " WHERE [object_id] = OBJECT_ID('[dbo].[ChitFundPaymentBody]') AND [name] = 'Dividend'; " + Environment.NewLine +
                    " if(@cfDividendObj !='') " + Environment.NewLine +
                    " EXEC('ALTER TABLE [dbo].[ChitFundPaymentBody] DROP CONSTRAINT ' + @cfDividendObj) " + Environment.NewLine +
                    " Alter table dbo.ChitFundPaymentBody Alter Column Dividend decimal(18,6) Not Null " + Environment.NewLine +

                    " DECLARE @cfBPObj NVARCHAR(100) " + Environment.NewLine +
                    " SELECT @cfBPObj = OBJECT_NAME([default_object_id]) FROM SYS.COLUMNS " + Environment.NewLine +
                    " WHERE [object_id] = OBJECT_ID('[dbo].[ChitFundPaymentBody]') AND [name] = 'BidPayable'; " + Environment.NewLine +
                    " if(@cfBPObj !='') " + Environment.NewLine +
                    " EXEC('ALTER TABLE [dbo].[ChitFundPaymentBody] DROP CONSTRAINT ' + @cfBPObj) " + Environment.NewLine +
                    " Alter table dbo.ChitFundPaymentBody Alter Column BidPayable decimal(18,6) Not Null " + Environment.NewLine +

                    " DECLARE @cfICObj NVARCHAR(100) " + Environment.NewLine +
                    " SELECT @cfICObj = OBJECT_NAME([default_object_id]) FROM SYS.COLUMNS " + Environment.NewLine +
                    " WHERE [object_id] = OBJECT_ID('[dbo].[ChitFundPayments]') AND [name] = 'IC'; " + Environment.NewLine +
                    " if(@cfICObj !='') " + Environment.NewLine +
                    " EXEC('ALTER TABLE [dbo].[ChitFundPayments] DROP CONSTRAINT ' + @cfICObj) " + Environment.NewLine +
                    " Alter table dbo.ChitFundPayments Alter Column IC decimal(18,6) Not Null " + Environment.NewLine +

                    " DECLARE @cfBankChargesObj NVARCHAR(100) " + Environment.NewLine +
                    " SELECT @cfBankChargesObj = OBJECT_NAME([default_object_id]) FROM SYS.COLUMNS " + Environment.NewLine +
                    " WHERE [object_id] = OBJECT_ID('[dbo].[ChitFundPayments]') AND [name] = 'BankCharges'; " + Environment.NewLine +
                    " if(@cfBankChargesObj !='') " + Environment.NewLine +
                    " EXEC('ALTER TABLE [dbo].[ChitFundPayments] DROP CONSTRAINT ' + @cfBankChargesObj) " + Environment.NewLine +
                    " Alter table dbo.ChitFundPayments Alter Column BankCharges decimal(18,6) Not Null " + Environment.NewLine +

                    " DECLARE @cfAPObj NVARCHAR(100) " + Environment.NewLine +
                    " SELECT @cfAPObj = OBJECT_NAME([default_object_id]) FROM SYS.COLUMNS " + Environment.NewLine +
                    " WHERE [object_id] = OBJECT_ID('[dbo].[ChitFundPayments]') AND [name] = 'AuctionPenality'; " + Environment.NewLine +
                    " if(@cfAPObj !='') " + Environment.NewLine +
                    " EXEC('ALTER TABLE [dbo].[ChitFundPayments] DROP CONSTRAINT ' + @cfAPObj) " + Environment.NewLine +
                    " Alter table dbo.ChitFundPayments Alter Column AuctionPenality decimal(18,6) Not Null " + Environment.NewLine +

                    " DECLARE @cfInstDuesObj NVARCHAR(100) " + Environment.NewLine +
                    " SELECT @cfInstDuesObj = OBJECT_NAME([default_object_id]) FROM SYS.COLUMNS " + Environment.NewLine +
                    " WHERE [object_id] = OBJECT_ID('[dbo].[ChitFundPayments]') AND [name] = 'InstDues'; " + Environment.NewLine +
                    " if(@cfInstDuesObj !='') " + Environment.NewLine +
                    " EXEC('ALTER TABLE [dbo].[ChitFundPayments] DROP CONSTRAINT ' + @cfInstDuesObj) " + Environment.NewLine +
                    " Alter table dbo.ChitFundPayments Alter Column InstDues decimal(18,6) Not Null " + Environment.NewLine +

                    " DECLARE @cfLCRObj NVARCHAR(100) " + Environment.NewLine +
                    " SELECT @cfLCRObj = OBJECT_NAME([default_object_id]) FROM SYS.COLUMNS " + Environment.NewLine +
                    " WHERE [object_id] = OBJECT_ID('[dbo].[ChitFundPayments]') AND [name] = 'LCR'; " + Environment.NewLine +
                    " if(@cfLCRObj !='') " + Environment.NewLine +
                    " EXEC('ALTER TABLE [dbo].[ChitFundPayments] DROP CONSTRAINT ' + @cfLCRObj) " + Environment.NewLine +
                    " Alter table dbo.ChitFundPayments Alter Column LCR decimal(18,6) Not Null " + Environment.NewLine +

                    " DECLARE @cfPaymentObj NVARCHAR(100) " + Environment.NewLine +
                    " SELECT @cfPaymentObj = OBJECT_NAME([default_object_id]) FROM SYS.COLUMNS " + Environment.NewLine +
                    " WHERE [object_id] = OBJECT_ID('[dbo].[ChitFundPayments]') AND [name] = 'Payment'; " + Environment.NewLine +
                    " if(@cfPaymentObj !='') " + Environment.NewLine +
                    " EXEC('ALTER TABLE [dbo].[ChitFundPayments] DROP CONSTRAINT ' + @cfPaymentObj) " + Environment.NewLine +
                    " Alter table dbo.ChitFundPayments Alter Column Payment decimal(18,6) Not Null " + Environment.NewLine +

                    " DECLARE @cfBalanceObj NVARCHAR(100) " + Environment.NewLine +
                    " SELECT @cfBalanceObj = OBJECT_NAME([default_object_id]) FROM SYS.COLUMNS " + Environment.NewLine +
                    " WHERE [object_id] = OBJECT_ID('[dbo].[ChitFundPayments]') AND [name] = 'Balance'; " + Environment.NewLine +
                    " if(@cfBalanceObj !='') " + Environment.NewLine +
                    " EXEC('ALTER TABLE [dbo].[ChitFundPayments] DROP CONSTRAINT ' + @cfBalanceObj) " + Environment.NewLine +
                    " Alter table dbo.ChitFundPayments Alter Column Balance decimal(18,6) Not Null " + Environment.NewLine +

                    " DECLARE @cfAAObj NVARCHAR(100) " + Environment.NewLine +
                    " SELECT @cfAAObj = OBJECT_NAME([default_object_id]) FROM SYS.COLUMNS " + Environment.NewLine +
                    " WHERE [object_id] = OBJECT_ID('[dbo].[ChitFundPayments]') AND [name] = 'AuctionAmount'; " + Environment.NewLine +
                    " if(@cfAAObj !='') " + Environment.NewLine +
                    " EXEC('ALTER TABLE [dbo].[ChitFundPayments] DROP CONSTRAINT ' + @cfAAObj) " + Environment.NewLine +
                    " Alter table dbo.ChitFundPayments Alter Column AuctionAmount decimal(18,6) Not Null";
            return Query;
        }

        /// <summary>
        /// Appends the Get282VersionSubTablesScript fragment after a line break.
        /// </summary>
        public string Get282VersionTableScript(string script)
        {
            string scriptNew = Get282VersionSubTablesScript();
            script = script + Environment.NewLine + scriptNew;
            return script;
        }

        /// <summary>
        /// Creates UserLog through TableConstraintValidation. It then adds two ALTER COLUMN
        /// statements for Brsbody outside that call, so they are not tied to the UserLog table name
        /// and appear in the fragment every time.
        /// </summary>
        public string Get282VersionSubTablesScript()
        {
            string Query = string.Empty;

            // The \t characters only indent the generated SQL. Date defaults to getdate(), the
            // server's current date and time when a row is inserted. The other defaults are 0 or
            // an empty string, which matches each column's type.
            string tableScript = " CREATE TABLE [dbo].[UserLog]( " + Environment.NewLine +
                                "\t[EntityId] [int] IDENTITY(1,1) NOT NULL,  " + Environment.NewLine +
                                "\t[SystemName] [nvarchar](250) NOT NULL, " + Environment.NewLine +
                                "\t[MACAddress] [nvarchar](250) NOT NULL, " + Environment.NewLine +
                                "\t[UserId] [bigint] NOT NULL, " + Environment.NewLine +
                                "\t[Date] [datetime] NOT NULL, " + Environment.NewLine +
                                "\t[Time] [nvarchar](250) NOT NULL, " + Environment.NewLine +
                                "\t[Status] [nvarchar](250) NOT NULL, " + Environment.NewLine +
                                "\t[ShiftId] [bigint] NOT NULL " + Environment.NewLine +
                                ") ON [PRIMARY] " + Environment.NewLine +

                                "ALTER TABLE [dbo].[UserLog] ADD  DEFAULT ('') FOR [SystemName] " + Environment.NewLine +
                                "ALTER TABLE [dbo].[UserLog] ADD  DEFAULT ('') FOR [MACAddress] " + Environment.NewLine +
                                "ALTER TABLE [dbo].[UserLog] ADD  DEFAULT ((0)) FOR [UserId] " + Environment.NewLine +
                                "ALTER TABLE [dbo].[UserLog] ADD  DEFAULT (getdate()) FOR [Date] " + Environment.NewLine +
                                "ALTER TABLE [dbo].[UserLog] ADD  DEFAULT ('') FOR [Time] " + Environment.NewLine +
                                "ALTER TABLE [dbo].[UserLog] ADD  DEFAULT ('') FOR [Status] " + Environment.NewLine +
                                "ALTER TABLE [dbo].[UserLog] ADD  DEFAULT ((0)) FOR [ShiftId]";
            Query = TableConstraintValidation("[dbo].[UserLog]", tableScript) + Environment.NewLine;
            // The result of the line above already ends with a line break, so adding another
            // leaves a blank line before the Brsbody statements. These change Debit and Credit to
            // decimal(18,6) NOT NULL without first looking up a default constraint, unlike
            // Get286VersionSubTablesScript.
            Query = Query + Environment.NewLine + " alter table dbo.Brsbody alter column Debit decimal(18,6) Not Null " + Environment.NewLine +
                                                    " alter table dbo.Brsbody alter column Credit decimal(18,6) Not Null ";
            return Query;
        }

        /// <summary>
        /// Appends the Get272VersionSubTablesScript fragment after a line break.
        /// </summary>
        public string Get272VersionTableScript(string script)
        {
            string scriptNew = Get272VersionSubTablesScript();
            script = script + Environment.NewLine + scriptNew;
            return script;
        }

        /// <summary>
        /// Creates TransactionSystemInfo with TransId, SystemName and MACAddress. Defaults are 0
        /// and empty strings, and the CREATE text is passed with its bracketed name to
        /// TableConstraintValidation.
        /// </summary>
        public string Get272VersionSubTablesScript()
        {
            string Query = string.Empty;

            string tableScript = " CREATE TABLE [dbo].[TransactionSystemInfo]( " + Environment.NewLine +
                                " \t[EntityId] [int] IDENTITY(1,1) NOT NULL, " + Environment.NewLine +
                                " \t[TransId] [bigint] NOT NULL, " + Environment.NewLine +
                                " \t[SystemName] [nvarchar](250) NOT NULL, " + Environment.NewLine +
                                " \t[MACAddress] [nvarchar](250) NOT NULL " + Environment.NewLine +
                                " ) ON [PRIMARY] " + Environment.NewLine +

                                " ALTER TABLE [dbo].[TransactionSystemInfo] ADD  DEFAULT ((0)) FOR [TransId] " + Environment.NewLine +
                                " ALTER TABLE [dbo].[TransactionSystemInfo] ADD  DEFAULT ('') FOR [SystemName] " + Environment.NewLine +
                                " ALTER TABLE [dbo].[TransactionSystemInfo] ADD  DEFAULT ('') FOR [MACAddress] ";
            // The trailing line break keeps text appended later from joining the last statement
            // produced here.
            Query = TableConstraintValidation("[dbo].[TransactionSystemInfo]", tableScript) + Environment.NewLine;
            return Query;
        }

        /// <summary>
        /// Builds its result by joining two private parts in order with no separator, unlike the
        /// wrappers, which insert a line break. Both parts return an empty string, so the result is
        /// empty.
        /// </summary>
        public string Get270VersionSubTablesScript()
        {
            string Query = string.Empty;
            Query = Get270VersionSubTablesScript1();
            // Plain concatenation: if either part later returns text, its first token will run
            // straight into the last token of the other part unless that part supplies its own
            // line break.
            Query += Get270VersionSubTablesScript2();
            return Query;
        }
        /// <summary>
        /// The two parts of the release 2.70 table changes are not among these files, so both
        /// fragments are empty.
        /// </summary>
        private string Get270VersionSubTablesScript1()
        {
            // An empty string here adds nothing to Get270VersionSubTablesScript's result;
            // returning null would also add nothing there, because += treats null as empty.
            return string.Empty;
        }
        private string Get270VersionSubTablesScript2()
        {
            // Like the first part, this returns an empty string, so the combined result stays
            // empty.
            return string.Empty;
        }
    }
}
