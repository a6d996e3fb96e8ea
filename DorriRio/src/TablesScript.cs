/*
 * Builds SQL Server upgrade text one release at a time. Each public method takes a release number
 * and the script built so far, picks the matching case, and returns the script with that release's
 * statements added, or unchanged when the release has no case. Table changes come from
 * TableScriptHelper, while value updates, menu table rows and constraint changes are literal T-SQL
 * held in private methods here. Each private builder appends Environment.NewLine and its
 * statements without touching earlier text, so the order of calls sets the order of statements.
 * Apart from CheckingDatabaseOnlineOrOffline, which runs a query through SetupHelper, these
 * methods only build text.
 */
#region Using Directives

using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

#endregion

namespace DorriRio
{
    public partial class TablesScript
    {
        /// <summary>
        /// Appends the table changes of release versionNo to script; a release without table
        /// changes leaves it as it is.
        /// </summary>
        public string GetTablesScript(int versionNo, string script)
        {
            // A new helper is made on every call. Every case except 270 hands it the current
            // script and takes its return value as the new script, so whatever the helper returns
            // replaces script completely.
            TableScriptHelper tableScriptHelper = new TableScriptHelper();
            // Each call handles one release. A versionNo with no case, such as 464, falls through
            // and the script comes back unchanged. Case order has no effect, since each label
            // matches one exact number.
            switch (versionNo)
            {
                case 465:
                    script = tableScriptHelper.Get465VersionTableScript(script);
                    break;
                case 463:
                    script = tableScriptHelper.Get463VersionTableScript(script);
                    break;
                case 462:
                    script = tableScriptHelper.Get462VersionTableScript(script);
                    break;
                case 461:
                    script = tableScriptHelper.Get461VersionTableScript(script);
                    break;
                case 460:
                    script = tableScriptHelper.Get460VersionTableScript(script);
                    break;
                case 456:
                    script = tableScriptHelper.Get456VersionTableScript(script);
                    break;
                case 455:
                    script = tableScriptHelper.Get455VersionTableScript(script);
                    break;
                case 436:
                    script = tableScriptHelper.Get436VersionTableScript(script);
                    break;
                case 433:
                    script = tableScriptHelper.Get433VersionTableScript(script);
                    break;
                case 430:
                    script = tableScriptHelper.Get430VersionTableScript(script);
                    break;
                case 423:
                    script = tableScriptHelper.Get423VersionTableScript(script);
                    break;
                case 406:
                    script = tableScriptHelper.Get406VersionTableScript(script);
                    break;
                case 400:
                    script = tableScriptHelper.Get400VersionTableScript(script);
                    break;
                case 395:
                    script = tableScriptHelper.Get395VersionTableScript(script);
                    break;
                case 384:
                    script = tableScriptHelper.Get384VersionTableScript(script);
                    break;
                case 381:
                    script = tableScriptHelper.Get381VersionTableScript(script);
                    break;
                case 373:
                    script = tableScriptHelper.Get373VersionTableScript(script);
                    break;
                case 357:
                    script = tableScriptHelper.Get357VersionTableScript(script);
                    break;
                case 354:
                    script = tableScriptHelper.Get354VersionTableScript(script);
                    break;
                case 353:
                    script = tableScriptHelper.Get353VersionTableScript(script);
                    break;
                case 350:
                    script = tableScriptHelper.Get350VersionTableScript(script);
                    break;
                case 348:
                    script = tableScriptHelper.Get348VersionTableScript(script);
                    break;
                case 343:
                    script = tableScriptHelper.Get343VersionTableScript(script);
                    break;
                case 336:
                    script = tableScriptHelper.Get336VersionTableScript(script);
                    break;
                case 330:
                    script = tableScriptHelper.Get330VersionTableScript(script);
                    break;
                case 328:
                    script = tableScriptHelper.Get328VersionTableScript(script);
                    break;
                case 326:
                    script = tableScriptHelper.Get326VersionTableScript(script);
                    break;
                case 319:
                    script = tableScriptHelper.Get319VersionTableScript(script);
                    break;
                case 318:
                    script = tableScriptHelper.Get318VersionTableScript(script);
                    break;
                case 316:
                    script = tableScriptHelper.Get316VersionTableScript(script);
                    break;
                case 286:
                    script = tableScriptHelper.Get286VersionTableScript(script);
                    break;
                case 282:
                    script = tableScriptHelper.Get282VersionTableScript(script);
                    break;
                case 272:
                    script = tableScriptHelper.Get272VersionTableScript(script);
                    break;
                case 270:
                    // For release 270 the helper returns only its own statements, and the join
                    // with Environment.NewLine is done here. A null script therefore becomes an
                    // empty string followed by a line break and the 270 text.
                    script = script + Environment.NewLine + tableScriptHelper.Get270VersionSubTablesScript();
                    break;
            }
            return script;
        }
        /// <summary>
        /// Appends the value updates of release versionNo to script; oldVersionNoForLocal is the
        /// first release being applied.
        /// </summary>
        public string GetTableValuesUpdationScript(int versionNo, string script, int oldVersionNoForLocal)
        {
            // Value updates are keyed separately from table changes, so a release such as 395 can
            // appear in both switches. Release 395 is the one case that also receives
            // oldVersionNoForLocal.
            switch (versionNo)
            {
                case 395:
                    script = this.Get395VersionTableValuesUpdationScript(script, oldVersionNoForLocal);
                    break;
                case 329:
                    script = this.Get329VersionTableValuesUpdationScript(script);
                    break;
                case 251:
                    script = this.Get251VersionTableValuesUpdationScript(script);
                    break;
                case 250:
                    script = this.Get250VersionTableValuesUpdationScript(script);
                    break;
                case 249:
                    script = this.Get249VersionTableValuesUpdationScript(script);
                    break;
                case 232:
                    script = this.Get232VersionTableValuesUpdationScript(script);
                    break;
                case 229:
                    script = this.Get229VersionTableValuesUpdationScript(script);
                    break;
                case 228:
                    script = this.Get228VersionTableValuesUpdationScript(script);
                    break;
                case 227:
                    script = this.Get227VersionTableValuesUpdationScript(script);
                    break;
                case 219:
                    script = this.Get219VersionTableValuesUpdationScript(script);
                    break;
                case 216:
                    script = this.Get216VersionTableValuesUpdationScript(script);
                    break;
                case 212:
                    script = this.Get212VersionTableValuesUpdationScript(script);
                    break;
                case 209:
                    script = this.Get209VersionTableValuesUpdationScript(script);
                    break;
                case 186:
                    script = this.Get186VersionTableValuesUpdationScript(script);
                    break;
                case 185:
                    script = this.Get185VersionTableValuesUpdationScript(script);
                    break;
                case 173:
                    script = this.Get173VersionTableValuesUpdationScript(script);
                    break;
                case 151:
                    script = this.Get151VersionTableValuesUpdationScript(script);
                    break;
            }
            return script;
        }
        private string Get329VersionTableValuesUpdationScript(string script)
        {
            // Moves the EdCess amount into SHEdCess and zeroes EdCess for every ChargesDeductions
            // row whose TransId belongs to a Voucher with a Header at WarehouseId 1 and a
            // MenuItemId of 2090, 2130 or any UserDefinedMenu item based on one of them. Both
            // assignments read pre-update values, so EdCess 12 and SHEdCess 0 become SHEdCess 12
            // and EdCess 0. A second run would copy the zero across as well.
            string sqlvarchar329 = 
"update dbo.ChargesDeductions" + Environment.NewLine +
"set SHEdCess = EdCess , EdCess=0" + Environment.NewLine +
"where TransId In (Select Distinct v.TransId" + Environment.NewLine +
"from dbo.Voucher v" + Environment.NewLine +
"JOIN dbo.Header h ON v.TransId = h.TransId and h.WarehouseId=1" + Environment.NewLine +
"JOIN dbo.ChargesDeductions c On  c.TransId=h.TransId" + Environment.NewLine +
"Where v.MenuItemId In (Select 2090 " + Environment.NewLine +
"union all" + Environment.NewLine +
"select 2130" + Environment.NewLine +
"Union All" + Environment.NewLine +
"Select udm.UserMenuItemId as MenuItemId from dbo.UserDefinedMenu udm " + Environment.NewLine +
"Where udm.BaseMenuItemId IN(2090,2130)))";
            script = script + Environment.NewLine + sqlvarchar329;
            return script;
        }
        private string Get395VersionTableValuesUpdationScript(string script, int oldVersionNoForLocal)
        {
            // The update has no WHERE, so it sets Status to 9 on every SecurityAuthorization row.
            // It is added only when oldVersionNoForLocal is 317 or more: 320 appends it, while 300
            // returns script unchanged.
            if (oldVersionNoForLocal >= 317)
            {
                string sqlvarchar395 = @"update dbo.SecurityAuthorization set Status=9";
                script = script + Environment.NewLine + sqlvarchar395;
            }
            return script;
        }
       
       
        private string Get251VersionTableValuesUpdationScript(string script)
        {
            // Moves Mst rows that have ParentId 31 or 32 and a TypeId in the listed set to TypeId
            // 1025 with ParentId 0. Once run, those rows no longer match ParentId 31 or 32, so
            // repeating it changes only rows added since.
            string sqlvarchar251 = @" Update dbo.Mst Set TypeId=1025,ParentId=0 Where ParentId=31 and TypeId In (1021,1024,1025,1027,1030) " + Environment.NewLine +
                              @" Update dbo.Mst Set TypeId=1025, ParentId=0 Where ParentId=32 and TypeId In (1021,1024,1025,1027,1030)";
            script = script + Environment.NewLine + sqlvarchar251;
            return script;
        }
        private string Get250VersionTableValuesUpdationScript(string script)
        {
            // Release 250 carries the same two Mst updates as 251, plus the AccountsTree change
            // for the row named 'Stock Accounts'. When both releases run, the 251 copy finds none
            // of the rows that 250 already moved.
            string sqlvarchar250 = @" Update dbo.AccountsTree Set TreeId=1025 ,TreeTypeId=1025 , TreeParentTypeId=1025, ParentId=32 Where Name ='Stock Accounts' " + Environment.NewLine +
                              @" Update dbo.Mst Set TypeId=1025,ParentId=0 Where ParentId=31 and TypeId In (1021,1024,1025,1027,1030) " + Environment.NewLine +
                              @" Update dbo.Mst Set TypeId=1025, ParentId=0 Where ParentId=32 and TypeId In (1021,1024,1025,1027,1030)";
            script = script + Environment.NewLine + sqlvarchar250;
            return script;
        }
        private string Get249VersionTableValuesUpdationScript(string script)
        {
            // The NOT EXISTS check on TreeId 36 keeps a rerun from adding a second row. The insert
            // gives no column list, so its six values must line up with the column order and count
            // of AccountsTree.
            string sqlvarchar249 = @" if Not Exists(select 1 from dbo.AccountsTree where TreeId = 36) " + Environment.NewLine +
                              @" Begin " + Environment.NewLine +
                              @" insert Into dbo.AccountsTree Values('Bank Overdraft',-1,36,21,1040,1010) " + Environment.NewLine +
                              @" End ";
            script = script + Environment.NewLine + sqlvarchar249;
            return script;
        }
        private string Get232VersionTableValuesUpdationScript(string script)
        {
            // Removes the UserRights rows for the listed menu items for every user; rights on
            // other menu items stay.
            string sqlvarchar232 = @" delete from dbo.UserRights Where MenuItemId in (9906,9907,9908,9950,9965,9946,9948,9952)";
            script = script + Environment.NewLine + sqlvarchar232;
            return script;
        }
        private string Get229VersionTableValuesUpdationScript(string script)
        {
            // Re-parents every AccountsTree row with TreeTypeId 1009 under ParentId 12; rows of
            // other types keep their parent.
            string sqlvarchar229 = @" update dbo.AccountsTree set ParentId=12 where TreeTypeId=1009";
            script = script + Environment.NewLine + sqlvarchar229;
            return script;
        }
        private string Get228VersionTableValuesUpdationScript(string script)
        {
            // The copy of TreeTypeId into TreeParentTypeId covers all rows and runs first. TreeId
            // 23 therefore keeps its old type in TreeParentTypeId while its TreeTypeId becomes
            // 1040; swapping the two statements would put 1040 in both columns.
            string sqlvarchar228 = @" Update dbo.AccountsTree Set TreeParentTypeId = TreeTypeId  " + Environment.NewLine +
                                    " Update dbo.AccountsTree Set TreeTypeId =1040 Where TreeId=23";
            script = script + Environment.NewLine + sqlvarchar228;
            return script;
        }
        private string Get227VersionTableValuesUpdationScript(string script)
        {
            // Runs only when the LType read from Lconfig is 'Server'. Each insert computes
            // MAX(MstId) + 1 when it executes, so with a highest MstId of 500 the two rows get 501
            // and 502. The second row finds its parent by the name the first insert just wrote, so
            // the order matters. If a row with that name and TypeId 1009 already exists, the
            // subquery returns two values and SQL Server rejects the insert.
            string sqlvarchar227 = @" If (Select top(1) LType from dbo.Lconfig)='Server' " + Environment.NewLine +
                              @" Begin " + Environment.NewLine +
                              @" Insert into dbo.Mst Values((Select MAX(MstId) + 1 from dbo.Mst), 'All Suspense Accounts',1009,0,'','',0,1, 101, 1, GETDATE(),GETDATE()) " + Environment.NewLine +
                              @" Insert into dbo.Mst Values((Select MAX(MstId) + 1 from dbo.Mst), 'Control Account',1009,(Select MstId from dbo.Mst Where TypeId=1009 and Name ='All Suspense Accounts'),'','',0,0, 101, 1, GETDATE(),GETDATE()) " + Environment.NewLine +
                              @" End ";
            script = script + Environment.NewLine + sqlvarchar227;
            return script;
        }
        private string Get219VersionTableValuesUpdationScript(string script)
        {
            // Copies every StockLedger row that has a Header with the same TransId and MenuItemId
            // into StockValuation, adding currency and converted values: InputValue 200 at
            // ExchangeRate 1.5 gives InputValueInCC 300. There is no existence check, so each run
            // adds the full set again. The SELECT list must follow the column order of
            // StockValuation, because no column list is given.
            string sqlvarchar219 = @" Insert Into dbo.StockValuation " + Environment.NewLine +
                              @" Select s.MenuItemId,s.TransId,s.RNo,s.Date,s.BinId,s.ProductId,s.InputQty,s.InputValue,s.InputValue*h.ExchangeRate as InputValueInCC, " + Environment.NewLine +
                              @" s.OutputQty,s.OutputValue,s.OutputValue * h.ExchangeRate as OutputValueInCC,h.CurrencyId,h.ExchangeRate,s.TabId from dbo.StockLedger s " + Environment.NewLine +
                              @" JOIN dbo.Header h ON h.TransId=s.TransId and h.MenuItemId=s.MenuItemId";
            script = script + Environment.NewLine + sqlvarchar219;
            return script;
        }
        private string Get216VersionTableValuesUpdationScript(string script)
        {
            // Replaces StockLedger values with the AssVal of the matching Products row, joined on
            // TransId and RNo. OutputValue is replaced only where it is above zero, then
            // InputValue only where it is above zero, so a column holding 0 keeps its 0.
            string sqlvarchar216 = @" update u " + Environment.NewLine +
                              @" set u.OutputValue = s.AssVal " + Environment.NewLine +
                              @" from dbo.StockLedger u " + Environment.NewLine +
                              @" inner join dbo.Products s on u.TransId = s.TransId and u.RNo=s.RNo " + Environment.NewLine +
                              @" Where OutputValue > 0 " + Environment.NewLine +
                              @" update u " + Environment.NewLine +
                              @" set u.InputValue = s.AssVal " + Environment.NewLine +
                              @" from dbo.StockLedger u " + Environment.NewLine +
                              @" inner join dbo.Products s on u.TransId = s.TransId and u.RNo=s.RNo " + Environment.NewLine +
                              @" Where InputValue > 0";
            script = script + Environment.NewLine + sqlvarchar216;
            return script;
        }
        private string Get212VersionTableValuesUpdationScript(string script)
        {
            // Holds three independent steps. The first inserts 'Inter Branch Account' with the
            // next MstId under parent 34, only on a 'Server' Lconfig. The second renames a row and
            // needs an exact Name match, including the double space in the old name. The third
            // copies MRP from BarcodeAttributes into UniqueAccountingBarcodes by Barcode.
            // BarcodeAttributes rows added by release 209 carry MRP 0, so those barcodes receive
            // 0.
            string sqlvarchar212 = @" If (Select top(1) LType from dbo.Lconfig)='Server' " + Environment.NewLine +
                              @" Begin  " + Environment.NewLine +
                              @" Insert into dbo.Mst Values((Select MAX(MstId)+1 from dbo.Mst),'Inter Branch Account',1010,34,'','',0,0,101,1,GETDATE(),GETDATE()) " + Environment.NewLine +
                              @" End " + Environment.NewLine +
                              @" Update dbo.Mst Set Name= 'Profit and Loss Account' Where Name='Profit and Loss Appropriation  Account' and TypeId=1035" + Environment.NewLine +
                              @" update u set u.MRP = s.MRP " + Environment.NewLine +
                              @" from UniqueAccountingBarcodes u " + Environment.NewLine +
                              @" inner join BarcodeAttributes s on u.Barcode = s.Barcode";
            script = script + Environment.NewLine + sqlvarchar212;
            return script;
        }
        private string Get209VersionTableValuesUpdationScript(string script)
        {
            // Fills BarcodeAttributes once per non-empty barcode. Barcodes in
            // UniqueAccountingBarcodes come first, each attribute taken from whichever row top(1)
            // returns. Barcodes found only in AccountingBarcodes follow, taking each attribute
            // from their row with the highest EntityId. A barcode present in both tables is
            // written once, from UniqueAccountingBarcodes. SupplierId and MRP are set to 0.
            // #uabtemp and #tempAB are made with SELECT INTO, so neither may already exist in the
            // session.
            string sqlvarchar209 = @" Select Distinct Barcode into #uabtemp from dbo.UniqueAccountingBarcodes uab Where uab.Barcode<>'' " + Environment.NewLine +
                              @" Insert into dbo.BarcodeAttributes " + Environment.NewLine +
                              @" Select t.Barcode, " + Environment.NewLine +
                              @" 0 as SupplierId,  " + Environment.NewLine +
                              @" (Select top(1) BrandId from dbo.UniqueAccountingBarcodes Where Barcode=t.Barcode)as BrandId, " + Environment.NewLine +
                              @" (Select top(1) CategoryId from dbo.UniqueAccountingBarcodes Where Barcode=t.Barcode)as CategoryId, " + Environment.NewLine +
                              @" (Select top(1) SubCategoryId from dbo.UniqueAccountingBarcodes Where Barcode=t.Barcode)as SubCategoryId, " + Environment.NewLine +
                              @" (Select top(1) ConsignmentNo from dbo.UniqueAccountingBarcodes Where Barcode=t.Barcode)as ConsignmentNo, " + Environment.NewLine +
                              @" (Select top(1) PartNo2 from dbo.UniqueAccountingBarcodes Where Barcode=t.Barcode)as PartNo2, " + Environment.NewLine +
                              @" (Select top(1) RatioWithVAT from dbo.UniqueAccountingBarcodes Where Barcode=t.Barcode)as RatioWithVAT, " + Environment.NewLine +
                              @" (Select top(1) RatioWithoutVAT from dbo.UniqueAccountingBarcodes Where Barcode=t.Barcode)as RatioWithoutVAT, " + Environment.NewLine +
                              @" (Select top(1) CurrencyId from dbo.UniqueAccountingBarcodes Where Barcode=t.Barcode)as CurrencyId, " + Environment.NewLine +
                              @" (Select top(1) ExchangeRate from dbo.UniqueAccountingBarcodes Where Barcode=t.Barcode)as ExchangeRate, " + Environment.NewLine +
                              @" (Select top(1) ExpiryDate from dbo.UniqueAccountingBarcodes Where Barcode=t.Barcode)as ExpiryDate, 0 as MRP " + Environment.NewLine +
                              @" from #uabtemp t " + Environment.NewLine +
                              @" Select Distinct Barcode into #tempAB from dbo.AccountingBarcodes  " + Environment.NewLine +
                              " Where Barcode Not in (Select Barcode from #uabtemp) and Barcode<>''\t " + Environment.NewLine +
                              @" Insert into dbo.BarcodeAttributes " + Environment.NewLine +
                              @" Select t.Barcode, " + Environment.NewLine +
                              @" 0 as SupplierId, " + Environment.NewLine +
                              @" (Select top(1) BrandId from dbo.AccountingBarcodes Where Barcode=t.Barcode order by EntityId desc)as BrandId, " + Environment.NewLine +
                              @" (Select top(1) CategoryId from dbo.AccountingBarcodes Where Barcode=t.Barcode order by EntityId desc)as CategoryId, " + Environment.NewLine +
                              @" (Select top(1) SubCategoryId from dbo.AccountingBarcodes Where Barcode=t.Barcode order by EntityId desc)as SubCategoryId, " + Environment.NewLine +
                              @" (Select top(1) ConsignmentNo from dbo.AccountingBarcodes Where Barcode=t.Barcode order by EntityId desc)as ConsignmentNo, " + Environment.NewLine +
                              @" (Select top(1) PartNo2 from dbo.AccountingBarcodes Where Barcode=t.Barcode order by EntityId desc)as PartNo2, " + Environment.NewLine +
                              @" (Select top(1) RatioWithVAT from dbo.AccountingBarcodes Where Barcode=t.Barcode order by EntityId desc)as RatioWithVAT, " + Environment.NewLine +
                              @" (Select top(1) RatioWithoutVAT from dbo.AccountingBarcodes Where Barcode=t.Barcode order by EntityId desc)as RatioWithoutVAT, " + Environment.NewLine +
                              @" (Select top(1) CurrencyId from dbo.AccountingBarcodes Where Barcode=t.Barcode order by EntityId desc)as CurrencyId, " + Environment.NewLine +
                              @" (Select top(1) ExchangeRate from dbo.AccountingBarcodes Where Barcode=t.Barcode order by EntityId desc)as ExchangeRate, " + Environment.NewLine +
                              @" (Select top(1) ExpiryDate from dbo.AccountingBarcodes Where Barcode=t.Barcode order by EntityId desc)as ExpiryDate,0 as MRP " + Environment.NewLine +
                              @" from #tempAB t";
            script = script + Environment.NewLine + sqlvarchar209;
            return script;
        }
        private string Get186VersionTableValuesUpdationScript(string script)
        {
            // Copies every TransId from Voucher into the TransId table and every PendingId from
            // Pending into the PendingId table, with no filter and no existence check.
            string sqlvarchar186 = @" Insert into TransId Select TransId from dbo.Voucher " + Environment.NewLine +
                         @" Insert into PendingId Select PendingId from dbo.Pending ";
            script = script + Environment.NewLine + sqlvarchar186;
            return script;
        }
        /// <summary>
        /// After the StockLedger insert, the ServiceHeader steps depend on their order. The first
        /// sets TaxClassId on rows of the listed menu items to the TransId of the 2955 row that
        /// shares their JobcardNo. The second finds those rows again through that TaxClassId and
        /// clears their JobcardNo, which works only after the first has matched on JobcardNo. The
        /// last two copy dates from Header into ServiceHeader for 2961 and from AutoCustomerData
        /// into Header for 2974.
        /// </summary>
        private string Get185VersionTableValuesUpdationScript(string script)
        {
            // Adds StockLedger rows only for Products of MenuItemId 2961 that have no StockLedger
            // row yet, found where the left join leaves c empty. OutputQty is Qty less any pending
            // setoff, taken as 0 when there is none, and OutputValue is that amount times Rate:
            // Qty 10, setoff 3 and Rate 5 give 7 and 35. Date is converted to text with style 126,
            // the ISO 8601 form.
            string sqlvarchar185 = @" insert into dbo.StockLedger " + Environment.NewLine +
                              @" select a.MenuItemId,a.TransId,a.RNo,convert(nvarchar(250),b.Date,126) AS Date,b.BranchId,b.LocationId,a.ProductId,0 as InputQty,0 as InputValue,a.Qty - ISNULL(d.PendingSetoffValue,0) as OutputQty,((a.Qty - ISNULL(d.PendingSetoffValue,0))*a.Rate) as OutputValue, " + Environment.NewLine +
                              @" a.SizeId,a.ColorId,b.BinId,0 as BatchId,'' as SerialNo,0 as TabId " + Environment.NewLine +
                              @" from dbo.Products a " + Environment.NewLine +
                              @" join dbo.Header b on a.TransId = b.TransId and a.MenuItemId = b.MenuItemId  " + Environment.NewLine +
                              @" left join dbo.StockLedger c on a.TransId =c.TransId and a.RNo = c.RNo and a.MenuItemId = c.MenuItemId  " + Environment.NewLine +
                              @" left join dbo.PendingSetoff d on a.TransId = d.TransId and a.MenuItemId = d.MenuItemId and a.RNo = d.RNo " + Environment.NewLine +
                              @" where a.MenuItemId = 2961 and ISNULL(c.menuitemid,0) = 0 " + Environment.NewLine + Environment.NewLine +
                              @" update b set b.TaxClassId = a.TransId from dbo.ServiceHeader a  " + Environment.NewLine +
                              @" left join dbo.ServiceHeader b on a.JobcardNo = b.JobcardNo and a.MenuItemId = 2955 " + Environment.NewLine +
                              @" where b.MenuItemId in(2956,2957,2959, 2961,2988,2990)  " + Environment.NewLine + Environment.NewLine +
                              @" update b set b.JobcardNo = '' from dbo.ServiceHeader a  " + Environment.NewLine +
                              @" left join dbo.ServiceHeader b on a.TransId = b.TaxClassId and a.MenuItemId = 2955 " + Environment.NewLine +
                              @" where b.MenuItemId in(2956,2957,2959, 2961,2988,2990)  " + Environment.NewLine + Environment.NewLine +
                              @" update b set b.Date = a.DueDate,b.DeliveryDate = a.LRDate from dbo.Header a  " + Environment.NewLine +
                              @" join dbo.ServiceHeader b on a.TransId = b.TransId  " + Environment.NewLine +
                              @" where b.MenuItemId in(2961)  " + Environment.NewLine + Environment.NewLine +
                              @" update a set a.DueDate = b.InsuranceExpiryDate from dbo.Header a  " + Environment.NewLine +
                              @" join dbo.AutoCustomerData b on a.TransId = b.TransId  " + Environment.NewLine +
                              @" where b.MenuItemId in(2974) ";
            script = script + Environment.NewLine + sqlvarchar185;
            return script;
        }
        private string Get173VersionTableValuesUpdationScript(string script)
        {
            // Adds 'Stock Account' with TypeId 1025 under parent 32 and the next MstId. It is
            // skipped when a row with that name and type already exists, so a rerun changes
            // nothing.
            string sqlvarchar173 = @" If NOT Exists(Select * from dbo.Mst Where TypeId=1025 and Name ='Stock Account') " + Environment.NewLine +
                              @" Begin " + Environment.NewLine +
                              @" Insert into dbo.Mst Values((Select MAX(MstId) + 1 from dbo.Mst), 'Stock Account',1025,32,'','',0,0, 101, 1, GETDATE(),GETDATE()) " + Environment.NewLine +
                              @" End ";
            script = script + Environment.NewLine + sqlvarchar173;
            return script;
        }
        private string Get151VersionTableValuesUpdationScript(string script)
        {
            // Sets RoleId to 101 for TypeId below 1100 and to the TypeId itself above 1100. A row
            // with TypeId exactly 1100 matches neither statement and keeps its RoleId.
            string sqlvarchar151 = @" Update dbo.Mst Set RoleId=101 Where TypeId < 1100 " + Environment.NewLine + Environment.NewLine +
                              @" Update dbo.Mst Set RoleId=TypeId Where TypeId > 1100";
            script = script + Environment.NewLine + sqlvarchar151;
            return script;
        }
        public string GetMenuTableValuesUpdationScript(int versionNo, string script, int oldVersionNoForLocal)
        {
            // Release 451 is the one case with menu table rows; every other versionNo returns the
            // script as given.
            switch (versionNo)
            {
                case 451:
                    script = this.Get451VersionMenuTableValuesUpdationScript(script);
                    break;
            }
            return script;
        }
        
        private string Get451VersionMenuTableValuesUpdationScript(string script)
        {
            // Inserts 37 Mst rows of TypeId 1610 with fixed MstIds 1 to 37, each pairing a
            // two-digit Code with the name it prefixes. MstId and Code match up to 27 and then
            // differ, because the codes skip '28': MstId 28 carries '29' and MstId 37 carries
            // '97'. There is no existence check before the insert.
            string sqlvarchar451 = "Insert into dbo.Mst (MstId,Name,TypeId,Code,Description) Values  " + Environment.NewLine +
                                    "  (1,'01-Jammu & Kashmir',1610,'01','Jammu & Kashmir'), " + Environment.NewLine +
                                    "  (2,'02-Himachal Pradesh',1610,'02','Himachal Pradesh'), " + Environment.NewLine +
                                    "  (3,'03-Punjab',1610,'03','Punjab'), " + Environment.NewLine +
                                    "  (4,'04-Chandigarh',1610,'04','Chandigarh'), " + Environment.NewLine +
                                    "  (5,'05-Uttarakhand',1610,'05','Uttarakhand'), " + Environment.NewLine +
                                    "  (6,'06-Haryana',1610,'06','Haryana'), " + Environment.NewLine +
                                    "  (7,'07-Delhi',1610,'07','Delhi'), " + Environment.NewLine +
                                    " (8,'08-Rajasthan',1610,'08','Rajasthan'), " + Environment.NewLine +
                                    "  (9,'09-Uttar Pradesh',1610,'09','Uttar Pradesh'), " + Environment.NewLine +
                                    "  (10,'10-Bihar',1610,'10','Bihar'), " + Environment.NewLine +
                                    "  (11,'11-Sikkim',1610,'11','Sikkim'), " + Environment.NewLine +
                                    " (12,'12-Arunachal Pradesh',1610,'12','Arunachal Pradesh'), " + Environment.NewLine +
                                    "  (13,'13-Nagaland',1610,'13','Nagaland'), " + Environment.NewLine +
                                    "  (14,'14-Manipur',1610,'14','Manipur'), " + Environment.NewLine +
                                    "  (15,'15-Mizoram',1610,'15','Mizoram'), " + Environment.NewLine +
                                    "  (16,'16-Tripura',1610,'16','Tripura'), " + Environment.NewLine +
                                    "  (17,'17-Meghalaya',1610,'17','Meghalaya'), " + Environment.NewLine +
                                    "  (18,'18-Assam',1610,'18','Assam'), " + Environment.NewLine +
                                    "  (19,'19-West Bengal',1610,'19','West Bengal'), " + Environment.NewLine +
                                    "  (20,'20-Jharkhand',1610,'20','Jharkhand'), " + Environment.NewLine +
                                    "  (21,'21-Odisha',1610,'21','Odisha'), " + Environment.NewLine +
                                    "  (22,'22-Chhattisgarh',1610,'22','Chhattisgarh'), " + Environment.NewLine +
                                    "  (23,'23-Madhya Pradesh',1610,'23','Madhya Pradesh'), " + Environment.NewLine +
                                    "  (24,'24-Gujarat',1610,'24','Gujarat'), " + Environment.NewLine +
                                    "  (25,'25-Daman & Diu',1610,'25','Daman & Diu'), " + Environment.NewLine +
                                    "  (26,'26-Dadra & Nagar Haveli',1610,'26','Dadra & Nagar Haveli'), " + Environment.NewLine +
                                    "  (27,'27-Maharashtra',1610,'27','Maharashtra'), " + Environment.NewLine +
                                    "  (28,'29-Karnataka',1610,'29','Karnataka'), " + Environment.NewLine +
                                    "  (29,'30-Goa',1610,'30','Goa'), " + Environment.NewLine +
                                    "  (30,'31-Lakshdweep',1610,'31','Lakshdweep'), " + Environment.NewLine +
                                    "  (31,'32-Kerala',1610,'32','Kerala'), " + Environment.NewLine +
                                    "  (32,'33-Tamil Nadu',1610,'33','Tamil Nadu'), " + Environment.NewLine +
                                    "  (33,'34-Pondicherry',1610,'34','Pondicherry'), " + Environment.NewLine +
                                    "  (34,'35-Andaman & Nicobar Islands',1610,'35','Andaman & Nicobar Islands'), " + Environment.NewLine +
                                    "  (35,'36-Telangana',1610,'36','Telangana'), " + Environment.NewLine +
                                    "  (36,'37-Andhra Pradesh',1610,'37','Andhra Pradesh'), " + Environment.NewLine +
                                    "  (37,'97-Other Territory',1610,'97','Other Territory')";
            script = script + Environment.NewLine + sqlvarchar451;
            return script;
        }
        public string GetTableConstraintsUpdationScript(int versionNo, string script)
        {
            // Each release is tested separately, so the constraint steps for 151, 157 and 223 come
            // from separate calls. Release 151 also puts versionNo into its message text.
            switch (versionNo)
            {
                case 151:
                    script = this.Get151VersionTableConstraintsUpdationScript(script, versionNo);
                    break;
                case 157:
                    script = this.Get157VersionTableConstraintsUpdationScript(script, versionNo);
                    break;
                case 223:
                    script = this.Get223VersionTableConstraintsUpdationScript(script, versionNo);
                    break;
            }
            return script;
        }
        private string Get223VersionTableConstraintsUpdationScript(string script, int versionNo)
        {
            // Adds UQ_Voucher on (MenuItemId, VS, VN) only when it can succeed. The Voucher row
            // count must equal the number of distinct (MenuItemId, VS, VN) groups, and the table
            // must have no UNIQUE constraint of any name. With 100 rows and 98 groups, the script
            // returns the message row instead of altering the table, and the repeats must be
            // changed before a rerun.
            string sqlvarchar223 = @" declare @totalRowNo1  as int " + Environment.NewLine +
                              @" declare @totalRowNo2  as int " + Environment.NewLine +
                              @" Select MenuItemId,VS,VN into #tempVoucher from dbo.Voucher " + Environment.NewLine +
                              @" Group by MenuItemId,VS,VN " + Environment.NewLine +
                              @" set @totalRowNo1 =ISNULL((Select COUNT(*) as TotalRowCount from dbo.Voucher),0) " + Environment.NewLine +
                              @" set @totalRowNo2 =ISNULL((Select COUNT(*) as TotalRowCount from #tempVoucher),0) " + Environment.NewLine +
                              @" if(@totalRowNo1 = @totalRowNo2)  " + Environment.NewLine +
                              @" Begin " + Environment.NewLine +
                              @" declare @isUniqueConsExistorNot int " + Environment.NewLine +
                              @" Set @isUniqueConsExistorNot=ISNULL((select COUNT(*) from INFORMATION_SCHEMA.TABLE_CONSTRAINTS where CONSTRAINT_TYPE='UNIQUE' and table_name='Voucher'),0) " + Environment.NewLine +
                              @" if(@isUniqueConsExistorNot= 0) " + Environment.NewLine +
                              @" Begin " + Environment.NewLine +
                              @" ALTER TABLE dbo.Voucher " + Environment.NewLine +
                              @" ADD CONSTRAINT UQ_Voucher UNIQUE (MenuItemId,VS,VN) " + Environment.NewLine +
                              @" End " + Environment.NewLine +
                              @" End " + Environment.NewLine +
                              @" else  " + Environment.NewLine +
                              @" Select 'VS and VN repeated in same transaction, Please Change the VS or VN in voucher table then update the unique key.'";
            script = script + Environment.NewLine + sqlvarchar223;
            return script;
        }
        private string Get151VersionTableConstraintsUpdationScript(string script, int versionNo)
        {
            // @input holds the count of one Name that appears more than once, or 0 when every Name
            // is distinct. The check is on Name alone while the constraint covers (Name, RoleId),
            // so a name repeated under different RoleIds also blocks it. In that case a message
            // row is returned with the release number appended, for example ending 'Keys In 151'.
            string sqlvarchar151 = @" declare @input  as int " + Environment.NewLine +
                              @" set @input =ISNULL((Select top(1) Count(Name) from dbo.Mst  " + Environment.NewLine +
                              @" Group by Name  " + Environment.NewLine +
                              @" Having Count(Name) > 1) ,0) " + Environment.NewLine +
                              @" if(@input = 0) " + Environment.NewLine +
                              @" ALTER TABLE dbo.Mst ADD UNIQUE (Name,RoleId) " + Environment.NewLine +
                              @" else " + Environment.NewLine +
                              @" Select 'Name Repeated In Mst Table Please Change the Name then update Keys In " + versionNo.ToString() + "'";
            script = script + Environment.NewLine + sqlvarchar151;
            return script;
        }
        private string Get157VersionTableConstraintsUpdationScript(string script, int versionNo)
        {
            // Looks up the default constraint on Header.ExchangeRate in the system catalog and
            // drops it through EXEC, because its name is known only at run time. The drop must
            // come first, since a column holds only one default constraint; then a new default of
            // 1 is added. When no default exists, @ConstraintName stays NULL and only the add
            // runs.
            string sqlvarchar157 = @" DECLARE @tableName VARCHAR(MAX) = 'Header' " + Environment.NewLine +
                      @" DECLARE @columnName VARCHAR(MAX) = 'ExchangeRate' " + Environment.NewLine +
                      @" DECLARE @ConstraintName nvarchar(200) " + Environment.NewLine +
                      @" SELECT @ConstraintName = Name  " + Environment.NewLine +
                      @" FROM SYS.DEFAULT_CONSTRAINTS " + Environment.NewLine +
                      @" WHERE PARENT_OBJECT_ID = OBJECT_ID(@tableName)  " + Environment.NewLine +
                      @" AND PARENT_COLUMN_ID = ( " + Environment.NewLine +
                      @" SELECT column_id FROM sys.columns " + Environment.NewLine +
                      @" WHERE NAME = @columnName AND object_id = OBJECT_ID(@tableName)) " + Environment.NewLine +
                      @" IF @ConstraintName IS NOT NULL " + Environment.NewLine +
                      @"     EXEC('ALTER TABLE '+@tableName+' DROP CONSTRAINT ' + @ConstraintName) " + Environment.NewLine +
                      @" Alter table dbo.Header Add Default(1) For ExchangeRate ";
            script = script + Environment.NewLine + sqlvarchar157;
            return script;
        }
        public bool CheckingDatabaseOnlineOrOffline(string connectionString)
        {
            string sqlvarchar = @" if Exists(select LType from dbo.LConfig where LType = 'Client' and LMode = 'Offline') " + Environment.NewLine +
                              @" select 1 " + Environment.NewLine +
                              @" else " + Environment.NewLine +
                              @" select 0";
            // The query returns 1 only when LConfig has a row with LType 'Client' and LMode
            // 'Offline'; otherwise it returns 0.
            string str = new SetupHelper().GetResult(connectionString, sqlvarchar);
            // Returns false only when the result is exactly the text "1". A result of "0", an
            // empty string or null returns true.
            if (!(string.IsNullOrEmpty(str) || !(str == "1")))
                return false;
            return true;
        }
    }
}
