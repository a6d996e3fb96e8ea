/*
 * Builds SQL text that seeds a database with default master records and an automotive menu tree.
 * No method here opens a connection or runs a command; each one only returns a string for a caller
 * to execute. GetMstDefaultMasterValuesScript inserts named default rows into dbo.Mst and finds
 * most parents by TypeId plus an 'All ...' name, so those parent rows must already exist when it
 * runs. The six GetInsert...ValuesScript methods then link those defaults through further tables,
 * again finding them by TypeId and Name, so they only resolve after the dbo.Mst statement has run.
 * GetAutoModuleMenu returns a comma-separated list of value tuples with no INSERT header, so it
 * cannot be executed alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Runtime.InteropServices;

namespace DorriRio
{
    public partial class DefaultValuesInsertion
    {       
        /// <summary>
        /// Returns one multi-row INSERT into dbo.Mst. There is no column list, so every tuple must
        /// give exactly twelve values in the table's declared column order, and adding or
        /// reordering a column in dbo.Mst breaks the statement. The first value is a fixed MstId
        /// from 10010100000034 to 10010100000083, skipping 38 to 41, 78 and 82. Running the script
        /// a second time tries to insert those same ids again. The last tuple has no trailing
        /// comma, so the string is a complete statement.
        /// </summary>
        public string GetMstDefaultMasterValuesScript()
        {
            // Most tuples fill the fourth value with a scalar subquery such as (Select MstId From
            // dbo.Mst Where TypeId=1003 And Name='All Customer Accounts'). If no row matches, that
            // column gets NULL. If two rows match, SQL Server raises a "subquery returned more
            // than 1 value" error and the whole INSERT fails. Because all tuples form one
            // statement, no subquery can see a row added by this same INSERT, so no default here
            // can be parented on another default created here. Rows such as VAT, Male, Normal or
            // Stock Account use a literal 0 instead, and two rows use literal 26 and 34.
            string ScriptC = " " +
            " Insert Into dbo.Mst Values " + Environment.NewLine +
            " (10010100000034, 'Opening Balances Control Account', 1000, 0, '', '', 0, 0, 101, 1, GETDATE(), GETDATE()), " + Environment.NewLine +
            " (10010100000035, 'VAT', 1191, 0, '', '', 0, 0, 1191, 1, GETDATE(), GETDATE()), " + Environment.NewLine +
            " (10010100000036, 'Male', 1192, 0,'','', 0, 0, 1192, 1, GETDATE(), GETDATE()), " + Environment.NewLine +
            " (10010100000037, 'Female', 1192, 0, '', '', 0, 0, 1192, 1, GETDATE(), GETDATE()), " + Environment.NewLine +
            " (10010100000042, 'Default Customer Account', 1003, (Select MstId From dbo.Mst Where TypeId=1003 And Name='All Customer Accounts'), '', '', 0, 0, 101, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000043, 'Default Supplier Account', 1004, (Select MstId From dbo.Mst Where TypeId=1004 And Name='All Supplier Accounts'), '', '', 0, 0, 101, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000044, 'Default Cash Account', 1005, (Select MstId From dbo.Mst Where TypeId=1005 And Name='All Cash Accounts'), '', '', 0, 0, 101, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000045, 'Default Bank Account', 1006, (Select MstId From dbo.Mst Where TypeId=1006 And Name='All Bank Accounts'), '', '', 0, 0, 101, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000046, 'Default Sales Account', 1007, (Select MstId From dbo.Mst Where TypeId=1007 And Name='All Sales Accounts'), '', '', 0, 0, 101, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000047, 'Default Purchase Account', 1008, (Select MstId From dbo.Mst Where TypeId=1008 And Name='All Purchase Accounts'),'','', 0, 0, 101, 1, GETDATE(),GETDATE()), "+ Environment.NewLine +
            " (10010100000048, 'Default Price List', 1104, (Select MstId From dbo.Mst Where TypeId=1104 And Name='All Price Lists'), '', '', 0, 0, 1104, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000049, 'Default Voucher Type', 1105, (Select MstId From dbo.Mst Where TypeId=1105 And Name='All Voucher Types'), '', '', 0, 0, 1105, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000050, 'Default Executive', 1106, (Select MstId From dbo.Mst Where TypeId=1106 And Name='All Executives'), '', '', 0, 0, 1106, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000051, 'Default Reason', 1116, (Select MstId From dbo.Mst Where TypeId=1116 And Name='All Reasons'), '', '', 0, 0, 1116, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000052, 'Nos', 1120, (Select MstId From dbo.Mst Where TypeId=1120 And Name='All Units'), '', '', 0, 0, 1120, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000053, 'Default Product Brand', 1121, (Select MstId From dbo.Mst Where TypeId=1121 And Name='All Product Brands'), '', '', 0, 0, 1121, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000054, 'Default Product Category', 1123, (Select MstId From dbo.Mst Where TypeId=1123 And Name='All Product Categories'), '', '', 0, 0, 1123, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000055, 'Default Product Sub Category', 1124, (Select MstId From dbo.Mst Where TypeId=1124 And Name='All Product Sub Categories'), '', '', 0, 0, 1124, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000056, 'Default Product Type', 1125, (Select MstId From dbo.Mst Where TypeId=1125 And Name='All Product Types'), '', '', 0, 0, 1125, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000057, 'Default Product Sub Type', 1126, (Select MstId From dbo.Mst Where TypeId=1126 And Name='All Product Sub Types'), '', '', 0, 0, 1126, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000058, 'Default Product Style', 1127, (Select MstId From dbo.Mst Where TypeId=1127 And Name='All Product Styles'), '', '', 0, 0, 1127, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000059, 'Default Product Variant', 1130, (Select MstId From dbo.Mst Where TypeId=1130 And Name='All Product Variants'), '', '', 0, 0, 1130, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000060, 'Default Product Color', 1133, (Select MstId From dbo.Mst Where TypeId=1133 And Name='All Product Colors'), '', '', 0, 0, 1133, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000061, 'Default Product Size', 1136, (Select MstId From dbo.Mst Where TypeId=1136 And Name='All Product Sizes'), '', '', 0, 0, 1136, 1, GETDATE(),GETDATE()), "+ Environment.NewLine +
            " (10010100000062, 'Normal', 1146, 0, '', '', 0, 0, 1146, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000063, 'Damaged', 1146, 0,'','', 0, 0, 1146, 1, GETDATE(),GETDATE()) , "+ Environment.NewLine +
            " (10010100000064, 'Transit Bin', 1146, 0,'','', 0, 0, 1146, 1, GETDATE(),GETDATE()) , " + Environment.NewLine +
            " (10010100000065, 'Profit and Loss Account',1035,26,'','',0,0, 101, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000066, 'Default User Role', 9902, (Select MstId From dbo.Mst Where TypeId=9902 And Name='All User Roles'), '', '', 0, 0, 9902, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000067, 'INR', 1187, (Select MstId From dbo.Mst Where TypeId=1187 And Name='All Currencies'), '', '', 0, 0, 1187, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000068, 'Default Exchange Rate Type', 1188, (Select MstId From dbo.Mst Where TypeId=1188 And Name='All Exchange Rate Types'), '', '', 0, 0, 1188, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000069, 'Default Branch Zone', 1145, (Select MstId From dbo.Mst Where TypeId=1145 And Name='All Branch Zones'), '', '', 0, 0, 1145, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000070, 'Default Branch', 1101, (Select MstId From dbo.Mst Where TypeId=1101 And Name='All Branches'), '', '',0, 0, 1101, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000071, 'Default Location', 1102, (Select MstId From dbo.Mst Where TypeId=1102 And Name='All Locations'), '', '', 0, 0, 1102, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000072, 'Default Storage Bin Normal', 1147, (Select MstId From dbo.Mst Where TypeId=1147 And Name='All Storage Bins'), '', '', 0, 0, 1147, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000073, 'Default Storage Bin Damaged', 1147, (Select MstId From dbo.Mst Where TypeId=1147 And Name='All Storage Bins'), '', '', 0, 0, 1147, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000074, 'Default Storage Bin Transit Bin', 1147, (Select MstId From dbo.Mst Where TypeId=1147 And Name='All Storage Bins'), '', '', 0, 0, 1147, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000075, 'Default Agent', 1181, (Select MstId From dbo.Mst Where TypeId=1181 And Name='All Agents'), '', '',0, 0, 1181, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000076, 'Default Transporter', 1182, (Select MstId From dbo.Mst Where TypeId=1182 And Name='All Transporters'), '', '', 0, 0, 1182, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000077, 'Default Product', 1119, (Select MstId From dbo.Mst Where TypeId=1119 And Name='All Products'), '', '', 0, 0, 1119, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000079,'PDC Account',1011, (Select MstId From dbo.Mst Where TypeId=1011 And Name='All PDC Accounts'),'','',0,0,101,1,GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000080, 'Stock Account',1025,0,'','',0,0, 101, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000081,'Inter Branch Account',1010,34,'','',0,0,101,1,GETDATE(),GETDATE()), " + Environment.NewLine +
            " (10010100000083, 'Control Account',1009,(Select MstId from dbo.Mst Where TypeId=1009 and Name ='All Suspense Accounts'),'','',0,0, 101, 1, GETDATE(),GETDATE())";
            // The ninth value is 101 on every row whose TypeId lies between 1000 and 1035, and on
            // every other row it repeats the row's TypeId. For example, 'Default Cash Account' has
            // TypeId 1005 and ninth value 101, while 'Default Price List' has TypeId 1104 and
            // ninth value 1104. The fifth and sixth values are always empty strings, the seventh
            // and eighth are 0, the tenth is 1, and both timestamps come from GETDATE() at
            // execution time.
            return ScriptC;
        }

        /// <summary>
        /// Returns a one-row INSERT into dbo.MstBranchId. Its first two values are both 1101, the
        /// TypeId used for branches in dbo.Mst, and the third is the MstId of the 'Default Branch'
        /// row. That row is created by GetMstDefaultMasterValuesScript, so this statement must run
        /// after that one; otherwise the lookup finds nothing and NULL is inserted.
        /// </summary>
        public string GetInsertMstBranchIdValuesScript()
        {
            // Without a column list, the three values must match the column count and order of
            // dbo.MstBranchId.
            string ScriptC = " Insert into dbo.MstBranchId Values " + Environment.NewLine +
                " (1101,1101, (Select MstId From dbo.Mst Where TypeId=1101 And Name='Default Branch')) ";
            // Returns the statement text only; nothing is checked or executed here.
            return ScriptC;
        }

        /// <summary>
        /// Returns a one-row INSERT into dbo.MstBranchZones that ties 'Default Branch' (TypeId
        /// 1101) to 'Default Branch Zone' (TypeId 1145). Both are seeded by the dbo.Mst script, so
        /// this statement depends on that one having run first.
        /// </summary>
        public string GetInsertMstBranchZonesValuesScript()
        {
            // Each lookup filters on TypeId as well as Name, so a row with the same Name under a
            // different type cannot be picked. The tuple ends with GETDATE() and a literal 1,
            // giving six values in total.
            string ScriptC = " Insert into dbo.MstBranchZones Values " + Environment.NewLine +
                " (1101,1101, (Select MstId From dbo.Mst Where TypeId=1101 And Name='Default Branch'), (Select MstId From dbo.Mst Where TypeId=1145 And Name='Default Branch Zone'),GETDATE(),1) ";
            // Any lookup that finds no row becomes NULL in the inserted tuple rather than an
            // error, unless the column itself rejects NULL.
            return ScriptC;
        }

        /// <summary>
        /// Returns a one-row INSERT into dbo.MstLocationBranches that links 'Default Location'
        /// (TypeId 1102) to 'Default Branch' (TypeId 1101). It uses the same fixed-TypeId prefix
        /// pattern as the other link scripts, with 1102 repeated in its first two values.
        /// </summary>
        public string GetInsertMstLocationBranchesValuesScript()
        {
            // If more than one 'Default Location' or 'Default Branch' row exists for its TypeId,
            // the scalar subquery fails and no row is inserted.
            string ScriptC = " Insert Into dbo.MstLocationBranches Values " + Environment.NewLine +
                " (1102,1102,(Select MstId From dbo.Mst Where TypeId=1102 And Name='Default Location'), (Select MstId From dbo.Mst Where TypeId=1101 And Name='Default Branch')) ";
            // Returns the statement text for the caller to run after the dbo.Mst seed script.
            return ScriptC;
        }

        /// <summary>
        /// Returns a three-row INSERT into dbo.MstStorageBinProperties. Each row pairs one of the
        /// three storage bins seeded under TypeId 1147 with 'Default Location' and with the
        /// matching bin-kind row under TypeId 1146. For example, 'Default Storage Bin Damaged' is
        /// paired with 'Damaged'.
        /// </summary>
        public string GetInsertMstStorageBinPropertiesValuesScript()
        {
            // Every tuple has five values: the 1147 prefix twice, then the bin, the location and
            // the bin-kind MstId. All three rows point at the same 'Default Location'. Changing a
            // bin or bin-kind name in the dbo.Mst script requires changing the matching Name
            // literal here too, or the lookup yields NULL.
            string ScriptC = " Insert Into dbo.MstStorageBinProperties Values " + Environment.NewLine +
                " (1147,1147, (Select MstId From dbo.Mst Where TypeId=1147 And Name='Default Storage Bin Normal'), (Select MstId From dbo.Mst Where TypeId=1102 And Name='Default Location'),(Select MstId From dbo.Mst Where TypeId=1146 And Name='Normal')), " + Environment.NewLine +
                " (1147,1147, (Select MstId From dbo.Mst Where TypeId=1147 And Name='Default Storage Bin Damaged'), (Select MstId From dbo.Mst Where TypeId=1102 And Name='Default Location'),(Select MstId From dbo.Mst Where TypeId=1146 And Name='Damaged')), " + Environment.NewLine +
                " (1147,1147, (Select MstId From dbo.Mst Where TypeId=1147 And Name='Default Storage Bin Transit Bin'), (Select MstId From dbo.Mst Where TypeId=1102 And Name='Default Location'),(Select MstId From dbo.Mst Where TypeId=1146 And Name='Transit Bin')) ";
            // Returns a single statement; all three tuples are inserted together or the statement
            // fails as a whole.
            return ScriptC;
        }

        /// <summary>
        /// Returns a one-row INSERT into dbo.MstConsiderforMRP for 'Default Storage Bin Normal'
        /// only, with a final value of 1. The Damaged and Transit Bin storage bins get no row in
        /// this table from this script.
        /// </summary>
        public string GetInsertMstConsiderforMRPValuesScript()
        {
            // The bin is located by TypeId 1147 and its exact seeded Name, so it depends on the
            // dbo.Mst script having inserted that row.
            string ScriptC = " Insert Into dbo.MstConsiderforMRP Values " + Environment.NewLine +
                " (1147,1147,(Select MstId From dbo.Mst Where TypeId=1147 And Name='Default Storage Bin Normal'),1) ";
            // Returns the statement text only.
            return ScriptC;
        }

        /// <summary>
        /// Returns a one-row INSERT into dbo.MstBaseUnit that gives 'Default Product' (TypeId 1119)
        /// the unit 'Nos' (TypeId 1120). Both rows come from the dbo.Mst seed, where 'Nos' is
        /// parented on 'All Units'.
        /// </summary>
        public string GetInsertMstBaseUnitValuesScript()
        {
            // The five trailing values after the two lookups are four zeros and an empty string.
            // With no column list, they must stay in the table's column order.
            string ScriptC = " Insert Into dbo.MstBaseUnit Values " + Environment.NewLine +
                " (1119,1119,(Select MstId From dbo.Mst Where TypeId=1119 And Name='Default Product'),(Select MstId From dbo.Mst Where TypeId=1120 And Name='Nos'),0,0,0,0,'') ";
            // Returns the statement text for the caller to run after the dbo.Mst seed script.
            return ScriptC;
        }

        /// <summary>
        /// Returns a list of nine-value tuples describing the Auto menu tree, with no INSERT
        /// header. The fourth value of each tuple is the id of its parent entry. For example, 2902
        /// 'Vehicle Opening Stock' points to 268 'Inventory', which points to 212 'Auto Showroom',
        /// which points to 2. Likewise, report 4901 points to 418, then 318, then 3. Ids 111,
        /// 212/213 and 318/319 hang directly from the values 1, 2 and 3.
        /// </summary>
        private string GetAutoModuleMenu()
        {
            // Used only in the first tuple; every other row that shows 'Auto' writes it as a
            // literal, so changing this variable renames only entry 111.
            string ModuleName = "Auto";
            // Like ModuleName, this value reaches only entry 111; rows 1940 to 1958 repeat 'Auto
            // Services' as a literal.
            string ScreenName = "Auto Services";

            // The third value is 0 on grouping rows (111, 212, 213, 268 to 271, 318, 319, 418 to
            // 421). It is 1 on the children of 111, 2 on the 29xx entries, 3 on the report entries
            // under 319 and 418 to 421, and 98 on 9810. The last value is 1 only on 2986 to 2994,
            // 4916, 4946 and 5025. Tuples are not in id order, which does not change what gets
            // inserted. Captions can repeat under different ids: 'Vehicle Receipts Report' appears
            // as 4906 under 419 and as 4973 under 319.
            string Script = " (111,'" + ModuleName + "',0,1,'" + ModuleName + "','" + ScreenName + "','',0,0), " + Environment.NewLine +


                            " (212,'Auto Showroom',0,2,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (213,'Auto Service',0,2,'Auto Service','Auto Service','',0,0), " + Environment.NewLine +

                            " (318,'Auto Showroom',0,3,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (319,'Auto Service',0,3,'Auto Service','Auto Service','',0,0), " + Environment.NewLine +

                            " (268,'Inventory',0,212,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (269,'Purchase',0,212,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (270,'PDI',0,212,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (271,'Sales',0,212,'Auto Showroom','Auto Showroom','',0,0),  " + Environment.NewLine +

                            " (418,'Inventory',0,318,'Auto Showroom','Auto Showroom','',0,0),  " + Environment.NewLine +
                            " (419,'Purchase',0,318,'Auto Showroom','Auto Showroom','',0,0),  " + Environment.NewLine +
                            " (420,'PDI',0,318,'Auto Showroom','Auto Showroom','',0,0),  " + Environment.NewLine +
                            " (421,'Sales',0,318,'Auto Showroom','Auto Showroom','',0,0),  " + Environment.NewLine +

                            " (1940,'Vehicle Models',1,111,'Auto','Auto Services','',0,0),  " + Environment.NewLine +
                            " (1941,'Vehicle Types',1,111,'Auto','Auto Services','',0,0),  " + Environment.NewLine +
                            " (1942,'Vehicles',1,111,'Auto','Auto Services','',0,0),   " + Environment.NewLine +

                            " (1952,'Complaints',1,111,'Auto','Auto Services','',0,0),   " + Environment.NewLine +
                            " (1955,'Claims',1,111,'Auto','Auto Services','',0,0),   " + Environment.NewLine +
                            " (1958,'Service Executives',1,111,'Auto','Auto Services','',0,0), " + Environment.NewLine +

                            " (2902,'Vehicle Opening Stock',2,268,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (2904,'ChassisNo Updation',2,268,'Auto Showroom','Auto Showroom','',0,0),  " + Environment.NewLine +

                            " (2906,'Vehicle Purchase Orders',2,269,'Auto Showroom','Auto Showroom','',0,0),  " + Environment.NewLine +
                            " (2908,'Vehicle Receipts',2,269,'Auto Showroom','Auto Showroom','',0,0),  " + Environment.NewLine +
                            " (2910,'Vehicle Purchase Vouchers',2,269,'Auto Showroom','Auto Showroom','',0,0),  " + Environment.NewLine +
                            " (2912,'Vehicle Purchase Orders Cancellation',2,269,'Auto Showroom','Auto Showroom','',0,0),  " + Environment.NewLine +
                            " (2914,'Vehicle Returns',2,269,'Auto Showroom','Auto Showroom','',0,0),  " + Environment.NewLine +
                            " (2916,'Vehicle Purchase Returns',2,269,'Auto Showroom','Auto Showroom','',0,0),  " + Environment.NewLine +

                            " (2920,'PDI Jobcard Bookings',2,270,'Auto Showroom','Auto Showroom','',0,0),  " + Environment.NewLine +
                            " (2921,'PDI Spares Issues',2,270,'Auto Showroom','Auto Showroom','',0,0),  " + Environment.NewLine +
                            " (2922,'PDI Spares Returns',2,270,'Auto Showroom','Auto Showroom','',0,0),  " + Environment.NewLine +
                            " (2923,'Close PDI Jobcard',2,270,'Auto Showroom','Auto Showroom','',0,0),  " + Environment.NewLine +
                            " (2924,'PDI Claim Sent',2,270,'Auto Showroom','Auto Showroom','',0,0),  " + Environment.NewLine +
                            " (2925,'PDI Claim Received',2,270,'Auto Showroom','Auto Showroom','',0,0),  " + Environment.NewLine +

                            " (2929,'Vehicle Proforma',2,271,'Auto Showroom','Auto Showroom','',0,0),  " + Environment.NewLine +
                            " (2931,'Vehicle Bookings',2,271,'Auto Showroom','Auto Showroom','',0,0),  " + Environment.NewLine +
                            " (2933,'Vehicle Deliveries',2,271,'Auto Showroom','Auto Showroom','',0,0),  " + Environment.NewLine +
                            " (2935,'Vehicle Sales Invoices',2,271,'Auto Showroom','Auto Showroom','',0,0),  " + Environment.NewLine +    
                            " (2937,'Vehicle Bookings Cancellation',2,271,'Auto Showroom','Auto Showroom','',0,0),  " + Environment.NewLine +
                            " (2939,'Vehicle Delivery Returns',2,271,'Auto Showroom','Auto Showroom','',0,0),  " + Environment.NewLine +
                            " (2941,'Vehicle Sales Returns',2,271,'Auto Showroom','Auto Showroom','',0,0),   " + Environment.NewLine +

                            " (2946,'Vehicle Transfer To Branch',2,268,'Auto Showroom','Auto Showroom','',0,0),   " + Environment.NewLine +
                            " (2947,'Vehicle Received From Branch',2,268,'Auto Showroom','Auto Showroom','',0,0),   " + Environment.NewLine +


                            " (2951,'Service Appointments',2,213,'Auto Service','Auto Service','',0,0),  " + Environment.NewLine +
                            " (2953,'Service Estimations',2,213,'Auto Service','Auto Service','',0,0),  " + Environment.NewLine +
                            " (2955,'Jobcard Bookings',2,213,'Auto Service','Auto Service','',0,0), " + Environment.NewLine +
                            " (2957,'Spares Issues',2,213,'Auto Service','Auto Service','',0,0),  " + Environment.NewLine +
                            " (2959,'Spares Returns',2,213,'Auto Service','Auto Service','',0,0), " + Environment.NewLine +
                            " (2961,'Jobcard Invoices',2,213,'Auto Service','Auto Service','',0,0), " + Environment.NewLine +
                            " (2963,'Service Appointments Cancellation',2,213,'Auto Service','Auto Service','',0,0),  " + Environment.NewLine +
                            " (2967,'Warranty Claims',2,213,'Auto Service','Auto Service','',0,0),  " + Environment.NewLine +
                            " (2969,'Warranty Claims Receipts',2,213,'Auto Service','Auto Service','',0,0),  " + Environment.NewLine +
                            " (2971,'Vehicle Service Receipts',2,213,'Auto Service','Auto Service','',0,0), " + Environment.NewLine +

                            " (2986,'Receive Documents',2,213,'Auto Service','Auto Service','',0,1), " + Environment.NewLine +
                            " (2988,'Insurance Company Estimation',2,213,'Auto Service','Auto Service','',0,1), " + Environment.NewLine +
                            " (2990,'Jobcard Proforma Invoices',2,213,'Auto Service','Auto Service','',0,1), " + Environment.NewLine +
                            " (2992,'Jobcard Booking Cancellation',2,213,'Auto Service','Auto Service','',0,1), " + Environment.NewLine +
                            " (2994,'Jobcard Invoice Returns',2,213,'Auto Service','Auto Service','',0,1), " + Environment.NewLine +

                            " (4951,'Service Appointments Report',3,319,'Auto Service','Auto Service','',0,0),  " + Environment.NewLine +
                            " (4953,'Service Estimations Report',3,319,'Auto Service','Auto Service','',0,0),  " + Environment.NewLine +
                            " (4954,'Jobcard Bookings Report',3,319,'Auto Service','Auto Service','',0,0), " + Environment.NewLine +
                            " (4955,'Jobcard Bookings Cancellation Report',3,319,'Auto Service','Auto Service','',0,0), " + Environment.NewLine +
                            " (4957,'Spares Issues Report',3,319,'Auto Service','Auto Service','',0,0),  " + Environment.NewLine +
                            " (4959,'Spares Returns Report',3,319,'Auto Service','Auto Service','',0,0),  " + Environment.NewLine +
                            " (4961,'Jobcard Invoices Report',3,319,'Auto Service','Auto Service','',0,0),  " + Environment.NewLine +
                            " (4962,'Jobcard Status Report',3,319,'Auto Service','Auto Service','',0,0),  " + Environment.NewLine +
                            " (4963,'Service Appointments Cancellation Report',3,319,'Auto Service','Auto Service','',0,0), " + Environment.NewLine +
                            " (4964,'Jobcard Invoice Returns Report',3,319,'Auto Service','Auto Service','',0,0), " + Environment.NewLine +
                            " (4967,'Warranty Claims Report',3,319,'Auto Service','Auto Service','',0,0),  " + Environment.NewLine +
                            " (4969,'Warranty Claims Receipts Report',3,319,'Auto Service','Auto Service','',0,0),    " + Environment.NewLine +
                            " (4956,'Spares Request Report',3,319,'Auto Service','Auto Service','',0,0), " + Environment.NewLine +
                            " (4971,'Quality Check Report',3,319,'Auto Service','Auto Service','',0,0), " + Environment.NewLine +

                            " (2956, 'Spares Request', 2, 213,'Auto Service','Auto Service', '', 0, 0), " + Environment.NewLine +
                            " (4952,'Pending Service Appointments Report',3,319,'Auto Service','Auto Service','',0,0), " + Environment.NewLine +
                            " (4958,'Pending Spares Issues Report',3,319,'Auto Service','Auto Service','',0,0), " + Environment.NewLine +
                            " (4965,'Pending Spares Request Report',3,319,'Auto Service','Auto Service','',0,0), " + Environment.NewLine +
                                               
                            " (4960,'Jobcard Invoices Summary Report',3,319,'Auto Service','Auto Service','',0,0), " + Environment.NewLine +


                            " (4974,'Receive Documents Report',3,319,'Auto Service','Auto Service','',0,0), " + Environment.NewLine +
                            " (4975,'Pending Documents Report',3,319,'Auto Service','Auto Service','',0,0), " + Environment.NewLine +
                            " (4976,'Insurance Company Estimation Report',3,319,'Auto Service','Auto Service','',0,0), " + Environment.NewLine +
                            " (4977,'Insurance Company Proforma Invoice Report',3,319,'Auto Service','Auto Service','',0,0), " + Environment.NewLine +


                            " (4901,'Vehicle Opening Stock Report',3,418,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +

                            " (4904,'Vehicle Purchase Orders Report',3,419,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (4906,'Vehicle Receipts Report',3,419,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (4908,'Vehicle Purchase Vouchers Report',3,419,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (4910,'Vehicle Purchase Orders Cancellation Report',3,419,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (4912,'Vehicle Returns Report',3,419,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (4914,'Vehicle Purchase Returns Report',3,419,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (4916,'Purchase Book With Taxes Details All Report',3,419,'Auto Showroom','Auto Showroom','',0,1), " + Environment.NewLine +

                            " (4918,'PDI Jobcard Bookings Report',3,420,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (4920,'PDI Spares Issues Report',3,420,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (4922,'PDI Spares Returns Report',3,420,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (4924,'Close PDI Jobcard Report',3,420,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (4926,'PDI Claim Sent Report',3,420,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (4928,'PDI Claim Received Report',3,420,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +

                            " (4932,'Vehicle Proforma Report',3,421,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (4934,'Vehicle Bookings Report',3,421,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (4936,'Vehicle Deliveries Report',3,421,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (4938,'Vehicle Sales Invoices Report',3,421,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (4940,'Vehicle Bookings Cancellation Report',3,421,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (4942,'Vehicle Delivery Returns Report',3,421,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (4944,'Vehicle Sales Returns Report',3,421,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (4946,'Sales Book With Taxes Details All Report',3,421,'Auto Showroom','Auto Showroom','',0,1), " + Environment.NewLine +

                            " (4968,'Pending Warranty Claims Report',3,319,'Auto Service','Auto Service','',0,0), " + Environment.NewLine +
                            " (4973,'Vehicle Receipts Report',3,319,'Auto Service','Auto Service','',0,0), " + Environment.NewLine +
                            " (4935,'Pending Bookings Report',3,421,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (4937,'Pending Deliveries Report',3,421,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (4905,'Pending Purchase Orders Report',3,419,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (4907,'Pending Receipts Report',3,419,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +

                            " (4939,'Vehicle Sales Invoices Summary Report',3,421,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (4909,'Vehicle Purchase Vouchers Summary Report',3,419,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (4903,'ChassisNo History Report',3,418,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (5000,'Vehicle Ledger',3,418,'Auto Showroom','Auto Showroom','',0,0),  " + Environment.NewLine +
                            " (5004,'Vehicle Balances',3,418,'Auto Showroom','Auto Showroom','',0,0),  " + Environment.NewLine +
                            " (5006,'Vehicle Balances Summary',3,418,'Auto Showroom','Auto Showroom','',0,0),  " + Environment.NewLine +
                            " (5008,'Vehicle Balances Color Wise',3,418,'Auto Showroom','Auto Showroom','',0,0),  " + Environment.NewLine +
                            " (5010,'Vehicle Balance With ChassisNos Report',3,418,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (5012,'Vehicle Valuation',3,418,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (5014,'Vehicle In-Out Report',3,418,'Auto Showroom','Auto Showroom','',0,0),  " + Environment.NewLine +
                            " (5016,'Vehicle Wise Profitability Report',3,418,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +

                            " (5020,'Vehicle Transfer To Branch Report',3,418,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (5021,'Pending Vehicle Transfer To Branch Report',3,418,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +
                            " (5022,'Vehicle Received From Branch Report',3,418,'Auto Showroom','Auto Showroom','',0,0), " + Environment.NewLine +

                            " (5025,'Vehicle Ageing Report',3,418,'Auto Showroom','Auto Showroom','',0,1), " + Environment.NewLine +
                            " (2974,'Customer Data',2,213,'Auto Service','Auto Service','',0,0), " + Environment.NewLine +
                            " (2976,'FeedBack From Customer',2,213,'Auto Service','Auto Service','',0,0), " + Environment.NewLine +
                            " (4978,'Service Remainders Report',3,319,'Auto Service','Auto Service','',0,0), " + Environment.NewLine +
                            " (4979,'Insurance Remainders Report',3,319,'Auto Service','Auto Service','',0,0), " + Environment.NewLine +
                            " (4982,'Vehicle Service Tracking Report',3,319,'Auto Service','Auto Service','',0,0), " + Environment.NewLine +
                            " (4984,'Customer Lost Tracking Report',3,319,'Auto Service','Auto Service','',0,0), " + Environment.NewLine +
                            " (4986,'Customer Info Report',3,319,'Auto Service','Auto Service','',0,0), " + Environment.NewLine +
                            " (4988,'FeedBack From Customer Report',3,319,'Auto Service','Auto Service','',0,0), " + Environment.NewLine +
                            " (9810,'Vehicles Creation',98,98,'Auto','Auto','',0,0), ";

            // The returned text ends with a comma after the 9810 tuple, so it is not a complete
            // VALUES list on its own. Whatever places it after an INSERT ... VALUES header must
            // either follow it with more tuples or drop that comma before executing.
            return Script;
        }

    }

}
