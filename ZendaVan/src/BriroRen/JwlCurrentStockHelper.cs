/*
 * Builds SQL text for three steps, each in an ordinary form and a rack-transfer form. The apply
 * step runs after a transaction's rows are saved. The edit step runs as a pair: the backup script
 * runs before the edited rows are written, and the edit script runs after, in the same session,
 * reading the temp tables and @EditTransid the backup created. The reverse step runs before the
 * rows are deleted. Every loop numbers its rows with ROW_NUMBER, reads and rewrites one
 * JwlCurrentStock row per BarcodeId, BinId and RackId, and removes rows whose Qty reaches zero.
 * The transfer forms take the rack from the product row for outputs and from NewRackId for inputs.
 */
using System.Linq;
using TalleTor;
using BrivaVio;
using System.Data.SqlClient;
using Newtonsoft.Json;
using Microsoft.SqlServer.Dac;

namespace ZendaVan.BriroRen 
{
    /// <summary>
    /// Builds T-SQL scripts that keep dbo.JwlCurrentStock, one Qty per BarcodeId, BinId and RackId,
    /// in step with dbo.FStockLedger. Nothing is executed here; each method returns script text for
    /// the caller to run. transId is a long, so its ToString() is only digits and an optional minus
    /// sign and is embedded as a numeric literal.
    /// </summary>
    public class JwlCurrentStockHelper
    {
        /// <summary>
        /// Must run in the same session as, and before, JwlCurrentStockUpdationQueryInEdit. It must
        /// also run before the edited ledger rows are written, because that script compares the
        /// current rows with this snapshot.
        /// </summary>
        public string JwlStockLedgerBackupBeforeEdit(long transId)
        {
            // Declares @EditTransid, which the edit script uses without declaring it. It also
            // copies the old ledger and product rows into session temp tables. SELECT INTO fails
            // if #tempStockLedger or #tempJwlProducts already exists in the session.
            string storedProcedure = @" declare @EditTransid bigint set @EditTransid= "+transId.ToString()+ "\r\n" + @" select * into #tempStockLedger from dbo.FStockLedger where TransId =@EditTransid " + "\r\n"
               +" select * into #tempJwlProducts from dbo.JwlProducts where TransId =@EditTransid ";
            // The caller must keep this text in the same batch as the edit script, or at least the
            // same connection. Otherwise the variable and temp tables are not visible to it.
            return storedProcedure;
        }
        public string JwlCurrentStockUpdationQueryInEdit(long transId)
        {
            // Each section picks one kind of change and walks it row by row, using TempRNo from 1
            // to its maximum. Reversal rows take Qty = In + Out, negated when In > 0. Application
            // rows negate it when Out > 0. So a saved input of 5 adds 5, and removing it subtracts
            // 5. A saved output of 2 subtracts 2, and removing it adds 2. A missing stock row is
            // inserted with the signed amount, so Qty can go below zero. Every touched row whose
            // Qty reaches 0 is deleted. In the existing-rows part, the difference is (new In +
            // Out) - (old In + Out), negated when the old Out > 0. For example, an output raised
            // from 3 to 5 gives 2, then -2. The per-row temp tables are dropped at the end of
            // every pass, because SELECT INTO cannot recreate an existing table. Rows flagged
            // NewRow = 1, whose BinId is not in the backup for the same RNo and PRNo, add a zero
            // Qty row first. If their difference is 0, they fall back to -old Out, or +old In. For
            // example, moving an output of 4 to a new bin takes 4 off that bin. Only
            // #tempStockLedger is dropped at the end.
            string storedProcedure = @"
  -----Stock Updation in current stock table for Deleted Rows -------- 
  select a.*,b.RackId into #tempDeleteRowData from #tempStockLedger a 
  join #tempJwlProducts b on a.TransId = b.TransId and a.RNo = b.RNo where a.RNo not in (select RNo from dbo.FStockLedger where TransId = @EditTransid) 
  if exists(select * from dbo.#tempDeleteRowData) 
  begin 
  select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO, 
  TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId,RackId 
  Into #temp from #tempDeleteRowData 
  declare @deleteRowNo int 
  set @deleteRowNo = 1; 
  declare @deleteMaxRowNo int 
  set @deleteMaxRowNo = (select top(1) TempRNo from #temp order by TempRNo desc) 
  while(@deleteRowNo <= @deleteMaxRowNo) 
  begin 
  declare @RNo bigint set @RNo = (select RNo from #temp where TempRNo = @deleteRowNo) 
  declare @PRNo bigint set @PRNo = (select PRNo from #temp where TempRNo = @deleteRowNo) 
  declare @BarcodeId bigint set @BarcodeId = (select BarcodeId from #temp where TempRNo = @deleteRowNo) 
  declare @transId bigint set @transId = (select TransId from #temp where TempRNo = @deleteRowNo) 
  declare @BinId bigint set @BinId = (select BinId from #temp where TempRNo = @deleteRowNo) 
  declare @RackId bigint set @RackId = (select RackId from #temp where TempRNo = @deleteRowNo) 
  declare @inputQty decimal(12,6) set @inputQty = (select InputQty from #temp where TempRNo = @deleteRowNo) 
  declare @outputQty decimal(12,6) set @outputQty = (select OutputQty from #temp where TempRNo = @deleteRowNo) 
  declare @finalQty decimal(12,6) set @finalQty = @inputQty + @outputQty; 
  if(@inputQty > 0) 
  Begin 
  set @finalQty = -@finalQty; 
  End 
  SElect Qty into #tempCurrentStock from dbo.JwlCurrentStock Where BarcodeId =@BarcodeId and BinId = @BinId and RackId = @RackId 
  if exists(select * from #tempCurrentStock) 
  begin 
  declare @currentStockQty decimal(12,6) 
  set @currentStockQty = (SElect  Qty from #tempCurrentStock) 
  update dbo.JwlCurrentStock set Qty = @currentStockQty +  @finalQty 
  Where BarcodeId =@BarcodeId and RackId = @RackId and BinId = @BinId 
  set @deleteRowNo =@deleteRowNo+1; 
  drop table #tempCurrentStock 
  end 
  else 
  begin 
  Insert into dbo.JwlCurrentStock (BarcodeId,Qty,BinId,RackId) values (@BarcodeId,@finalQty,@BinId,@RackId) 
  set @deleteRowNo =@deleteRowNo+1; 
  drop table #tempCurrentStock 
  end 
  Begin 
  Delete From JwlCurrentStock 
  Where Qty = 0 and BinId = @BinId and BarcodeId =@BarcodeId and RackId = @RackId 
  End 
  end 
  end 
  else 
  begin 
  drop table #tempDeleteRowData 
  end 

  -------Stock Updation in current stock table for newly Inserted Rows -------- 
  select a.*,b.RackId into #tempInsertRowData from dbo.FStockLedger a 
  join dbo.JwlProducts b on a.TransId = b.TransId and a.RNo = b.RNo where a.TransId =@EditTransid and a.RNo not in (select RNo from #tempStockLedger) 
  if exists(select * from dbo.#tempInsertRowData) 
  begin 
  select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO, 
  TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId,RackId 
  Into #tempInsert from #tempInsertRowData 
  declare @InsertRowNo int 
  set @InsertRowNo = 1; 
  declare @InsertMaxRowNo int 
  set @InsertMaxRowNo = (select top(1) TempRNo from #tempInsert order by TempRNo desc) 
  while(@InsertRowNo <= @InsertMaxRowNo) 
  begin 
  declare @InsertRNo bigint set @InsertRNo = (select RNo from #tempInsert where TempRNo = @InsertRowNo) 
  declare @InsertPRNo bigint set @InsertPRNo = (select PRNo from #tempInsert where TempRNo = @InsertRowNo) 
  declare @InsertBarcodeId bigint set @InsertBarcodeId = (select BarcodeId from #tempInsert where TempRNo = @InsertRowNo) 
  declare @InserttransId bigint set @InserttransId = (select TransId from #tempInsert where TempRNo = @InsertRowNo) 
  declare @InsertBinId bigint set @InsertBinId = (select BinId from #tempInsert where TempRNo = @InsertRowNo) 
  declare @InsertRackId bigint set @InsertRackId = (select RackId from #tempInsert where TempRNo = @InsertRowNo) 
  declare @InsertinputQty decimal(12,6) set @InsertinputQty = (select InputQty from #tempInsert where TempRNo = @InsertRowNo) 
  declare @InsertoutputQty decimal(12,6) set @InsertoutputQty = (select OutputQty from #tempInsert where TempRNo = @InsertRowNo) 
  declare @InsertfinalQty decimal(12,6) set @InsertfinalQty = @InsertinputQty + @InsertoutputQty; 
  if(@InsertoutputQty > 0) 
  Begin 
  set @InsertfinalQty = -@InsertfinalQty; 
  End 
  SElect Qty into #tempInsertCurrentStock from dbo.JwlCurrentStock Where BarcodeId =@InsertBarcodeId and BinId = @InsertBinId  and RackId = @InsertRackId 
  if exists(select * from #tempInsertCurrentStock) 
  begin 
  declare @InsertcurrentStockQty decimal(12,6) 
  set @InsertcurrentStockQty = (SElect  Qty from #tempInsertCurrentStock) 
  update dbo.JwlCurrentStock set Qty = @InsertcurrentStockQty +  @InsertfinalQty 
  Where BarcodeId =@InsertBarcodeId and BinId = @InsertBinId  and RackId = @InsertRackId 
  set @InsertRowNo =@InsertRowNo+1; 
  drop table #tempInsertCurrentStock 
  end 
  else 
  begin 
  Insert into dbo.JwlCurrentStock (BarcodeId, Qty,BinId,RackId) values (@InsertBarcodeId,@InsertfinalQty,@InsertBinId,@InsertRackId) 
  set @InsertRowNo =@InsertRowNo+1; 
  drop table #tempInsertCurrentStock 
  end 
  Begin 
  Delete From JwlCurrentStock 
  Where Qty = 0 and BinId = @InsertBinId and BarcodeId =@InsertBarcodeId and RackId = @InsertRackId 
  End 
  end 
  end 
  else 
  begin 
  drop table #tempInsertRowData 
  end 

  ----- insert new barcode in existed row 
  select a.*,b.RackId into #tempUpdateBarcodesData from dbo.FStockLedger a 
  join dbo.JwlProducts b on a.TransId = b.TransId and a.RNo = b.RNo 
  where a.TransId =@EditTransid and  a.RNo in (select RNo from #tempStockLedger) 
  and a.PRNo not in (select PRNo from #tempStockLedger b where a.RNo = b.RNo) 
  -- select * from #tempUpdateBarcodesData 
  if exists(select * from dbo.#tempUpdateBarcodesData) 
  begin 
  select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO, 
  TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId,RackId 
  Into #tempUpdateInsert from #tempUpdateBarcodesData 
  declare @UInsertRowNo int 
  set @UInsertRowNo = 1; 
  declare @UInsertMaxRowNo int 
  set @UInsertMaxRowNo = (select top(1) TempRNo from #tempUpdateInsert order by TempRNo desc) 
  while(@UInsertRowNo <= @UInsertMaxRowNo) 
  begin 
  declare @UInsertRNo bigint set @UInsertRNo = (select RNo from #tempUpdateInsert where TempRNo = @UInsertRowNo) 
  declare @UInsertPRNo bigint set @UInsertPRNo = (select PRNo from #tempUpdateInsert where TempRNo = @UInsertRowNo) 
  declare @UInsertBarcodeId bigint set @UInsertBarcodeId = (select BarcodeId from #tempUpdateInsert where TempRNo = @UInsertRowNo) 
  declare @UInserttransId bigint set @UInserttransId = (select TransId from #tempUpdateInsert where TempRNo = @UInsertRowNo) 
  declare @UInsertBinId bigint set @UInsertBinId = (select BinId from #tempUpdateInsert where TempRNo = @UInsertRowNo) 
  declare @UInsertRackId bigint set @UInsertRackId = (select RackId from #tempUpdateInsert where TempRNo = @UInsertRowNo) 
  declare @UInsertinputQty decimal(12,6) set @UInsertinputQty = (select InputQty from #tempUpdateInsert where TempRNo = @UInsertRowNo) 
  declare @UInsertoutputQty decimal(12,6) set @UInsertoutputQty = (select OutputQty from #tempUpdateInsert where TempRNo = @UInsertRowNo) 
  declare @UInsertfinalQty decimal(12,6) set @UInsertfinalQty = @UInsertinputQty + @UInsertoutputQty; 
  if(@UInsertoutputQty > 0) 
  Begin 
  set @UInsertfinalQty = -@UInsertfinalQty; 
  End 
  SElect Qty into #tempUInsertCurrentStock from dbo.JwlCurrentStock Where BarcodeId =@UInsertBarcodeId and BinId = @UInsertBinId and RackId = @UInsertRackId 
  if exists(select * from #tempUInsertCurrentStock) 
  begin 
  declare @UInsertcurrentStockQty decimal(12,6) 
  set @InsertcurrentStockQty = (SElect  Qty from #tempUInsertCurrentStock) 
  update dbo.JwlCurrentStock set Qty = @InsertcurrentStockQty +  @UInsertfinalQty 
  Where BarcodeId =@UInsertBarcodeId and BinId = @UInsertBinId and RackId = @UInsertRackId 
  set @UInsertRowNo =@UInsertRowNo+1; 
  drop table #tempUInsertCurrentStock 
  end 
  else 
  begin 
  Insert into dbo.JwlCurrentStock (BarcodeId,Qty,BinId,RackId) values (@UInsertBarcodeId,@UInsertfinalQty,@UInsertBinId,@UInsertRackId) 
  set @UInsertRowNo =@UInsertRowNo+1; 
  drop table #tempUInsertCurrentStock 
  end 
  Begin 
  Delete From JwlCurrentStock 
  Where Qty = 0 and BinId = @UInsertBinId and BarcodeId =@UInsertBarcodeId and RackId = @UInsertRackId 
  End 
  end 
  end 
  else 
  begin 
  drop table #tempUpdateBarcodesData 
  end 
  -------Stock Updation in current stock table for Delete barcodes in existed rows-------- 
  select a.*,b.RackId into #tempDelBarcodesInRowData from #tempStockLedger a 
  join #tempJwlProducts b on a.TransId = b.TransId and a.RNo = b.RNo where a.TransId = @EditTransid 
  and a.RNo in (select RNo from dbo.FStockLedger b where a.TransId = b.TransId) 
  and a.PRNo not in (select PRNo from dbo.FStockLedger c where a.RNo = c.RNo and a.TransId = c.TransId) 
  if exists(select * from dbo.#tempDelBarcodesInRowData) 
  begin 
  select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO, 
  TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId,RackId 
  Into #DBtemp from #tempDelBarcodesInRowData 
  declare @deleteBarRowNo int 
  set @deleteBarRowNo = 1; 
  declare @deleteBarMaxRowNo int 
  set @deleteBarMaxRowNo = (select top(1) TempRNo from #DBtemp order by TempRNo desc) 
  while(@deleteBarRowNo <= @deleteBarMaxRowNo) 
  begin 
  declare @DBRNo bigint set @DBRNo = (select RNo from #DBtemp where TempRNo = @deleteBarRowNo) 
  declare @DBPRNo bigint set @DBPRNo = (select PRNo from #DBtemp where TempRNo = @deleteBarRowNo) 
  declare @DBBarcodeId bigint set @DBBarcodeId = (select BarcodeId from #DBtemp where TempRNo = @deleteBarRowNo) 
  declare @DBtransId bigint set @DBtransId = (select TransId from #DBtemp where TempRNo = @deleteBarRowNo) 
  declare @DBBinId bigint set @DBBinId = (select BinId from #DBtemp where TempRNo = @deleteBarRowNo) 
  declare @DBRackId bigint set @DBRackId = (select RackId from #DBtemp where TempRNo = @deleteBarRowNo) 
  declare @DBinputQty decimal(12,6) set @DBinputQty = (select InputQty from #DBtemp where TempRNo = @deleteBarRowNo) 
  declare @DBoutputQty decimal(12,6) set @DBoutputQty = (select OutputQty from #DBtemp where TempRNo = @deleteBarRowNo) 
  declare @DBfinalQty decimal(12,6) set @DBfinalQty = @DBinputQty + @DBoutputQty; 
  if(@DBinputQty > 0) 
  Begin 
  set @DBfinalQty = -@DBfinalQty; 
  End 
  SElect Qty into #DBtempCurrentStock from dbo.JwlCurrentStock Where BarcodeId =@DBBarcodeId and BinId = @DBBinId and RackId = @DBRackId 
  if exists(select * from #DBtempCurrentStock) 
  begin 
  declare @DBcurrentStockQty decimal(12,6) 
  set @DBcurrentStockQty = (SElect  Qty from #DBtempCurrentStock) 
  update dbo.JwlCurrentStock set Qty = @DBcurrentStockQty +  @DBfinalQty 
  Where BarcodeId =@DBBarcodeId and BinId = @DBBinId and RackId = @DBRackId 
  set @deleteBarRowNo =@deleteBarRowNo +1; 
  drop table #DBtempCurrentStock 
  end 
  else 
  begin 
  Insert into dbo.JwlCurrentStock (BarcodeId,Qty,BinId,RackId) values (@DBBarcodeId,@DBfinalQty,@DBBinId,@DBRackId) 
  set @deleteBarRowNo =@deleteBarRowNo + 1; 
  drop table #DBtempCurrentStock 
  end 
  Begin 
  Delete From JwlCurrentStock 
  Where Qty = 0 and BinId = @DBBinId and BarcodeId =@DBBarcodeId  and RackId = @DBRackId 
  End    
  end   
  end  
  else  
  begin  
  drop table #tempDelBarcodesInRowData 
  end 
 begin-------- Existed rows normal product update qty in fcurrentstock-------------  
 select a.*,b.RackId as RackId into #temp1 from dbo.FStockLedger a 
  join dbo.JwlProducts b on a.TransId = b.TransId and a.RNo = b.RNo where a.TransId =@EditTransid and a.RNo in (select RNo from #tempStockLedger where TransId = @EditTransid)  
  and PRNo in(select PRNo from #tempStockLedger where TransId = @EditTransid)  
  select a.*,b.RackId as RackId,0 as NewRow into #temp5 from dbo.#tempStockLedger a 
  join #tempJwlProducts b on a.TransId = b.TransId and a.RNo = b.RNo where a.RNo in (select RNo from dbo.FStockLedger where TransId = @EditTransid)  
  and PRNo in(select PRNo from dbo.FStockLedger c where c.TransId = @EditTransid and c.RNo = a.RNo)   
  union all   
  select t.*,1 as NewRow from dbo.#temp1 t where t.BinId not in (select c.BinId from dbo.#tempStockLedger c where c.RNo = t.RNo and c.PRNo = t.PRNo) and exists(select * from dbo.#tempStockLedger c where c.RNo = t.RNo and c.PRNo = t.PRNo) 
  select * into #tempUpdateDPRowData from #temp5 where NewRow = 0  
  if exists(select * from #tempUpdateDPRowData)   
  begin   
  select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO,    
  TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId,RackId  
  Into #UDPtemp from #tempUpdateDPRowData     
  declare @UDPdeleteRowNo int     
  set @UDPdeleteRowNo = 1;     
  declare @UDPdeleteMaxRowNo int     
  set @UDPdeleteMaxRowNo = (select top(1) TempRNo from #UDPtemp order by TempRNo desc)     
  while(@UDPdeleteRowNo <= @UDPdeleteMaxRowNo)     
  begin    
  declare @UDRNo bigint set @UDRNo = (select RNo from #UDPtemp where TempRNo = @UDPdeleteRowNo)    
  declare @UDPPRNo bigint set @UDPPRNo = (select PRNo from #UDPtemp where TempRNo = @UDPdeleteRowNo)    
  declare @UDPBarcodeId bigint set @UDPBarcodeId = (select BarcodeId from #UDPtemp where TempRNo = @UDPdeleteRowNo)    
  declare @UDPtransId bigint set @UDPtransId = (select TransId from #UDPtemp where TempRNo = @UDPdeleteRowNo)    
  declare @UDPBinId bigint set @UDPBinId = (select BinId from #UDPtemp where TempRNo = @UDPdeleteRowNo)     
  declare @UDPRackId bigint set @UDPRackId = (select RackId from #UDPtemp where TempRNo = @UDPdeleteRowNo)     
  declare @UDPinputQty decimal(12,6) set @UDPinputQty = (select InputQty from #UDPtemp where TempRNo = @UDPdeleteRowNo)    
  declare @UDPoutputQty decimal(12,6) set @UDPoutputQty = (select OutputQty from #UDPtemp where TempRNo = @UDPdeleteRowNo)     
  declare @UDPNewinputQty decimal(12,6) set @UDPNewinputQty =ISNULL( (select InputQty from dbo.FStockLedger where TransId = @EditTransid    
  and BarcodeId = @UDPBarcodeId and RNo = @UDRNo and PRNo = @UDPPRNo and BinId = @UDPBinId),0)    
  declare @UDPNewoutputQty decimal(12,6) set @UDPNewoutputQty = ISNULL((select OutputQty from dbo.FStockLedger where TransId = @EditTransid   
  and BarcodeId = @UDPBarcodeId and RNo = @UDRNo and PRNo = @UDPPRNo and BinId = @UDPBinId),0)    
  SElect Qty into #tempUDPCurrentStock from dbo.JwlCurrentStock Where BarcodeId =@UDPBarcodeId and BinId = @UDPBinId and RackId = @UDPRackId 
  if exists(select * from #tempUDPCurrentStock)    
  begin      
  Declare @isSerialNoProduct int    
  set @isSerialNoProduct = ISNULL((select  IsSerialNoProduct from dbo.FBarcodeMst a   
  join dbo.MstBaseUnit b on a.ProductId = b.MstId   
  where BarcodeId = @UDPBarcodeId and IsNonInventory = 0),0)   
  declare @UDPfinalQty decimal(12,6) set @UDPfinalQty = (@UDPNewinputQty + @UDPNewoutputQty) -(@UDPinputQty + @UDPoutputQty);    
  if(@UDPoutputQty > 0)    
  Begin    
  set @UDPfinalQty = -@UDPfinalQty;     
  End    
  if exists(select * from #tempUDPCurrentStock)    
  begin    
  declare @UDPcurrentStockQty decimal(12,6)    
  set @UDPcurrentStockQty = (SElect  Qty from #tempUDPCurrentStock)      
  begin   
  update dbo.JwlCurrentStock set Qty  = @UDPcurrentStockQty+ @UDPfinalQty    
  Where BarcodeId =@UDPBarcodeId and BinId =  @UDPBinId and RackId = @UDPRackId 
  end   
  Begin     
  Delete From JwlCurrentStock    
  Where Qty = 0 and BinId = @UDPBinId and BarcodeId =@UDPBarcodeId  and RackId =  @UDPRackId 
  End   
  end   
  end    
 else 
   begin 
  declare @UDPfinalQty5 decimal(12,6) set @UDPfinalQty5 = (@UDPNewinputQty + @UDPNewoutputQty) -(@UDPinputQty + @UDPoutputQty);
  if(@UDPoutputQty > 0)
  Begin
  set @UDPfinalQty5 = -@UDPfinalQty5;
  End
  if(@UDPfinalQty5 != 0)
  Begin
  insert into dbo.JwlCurrentStock (BarcodeId,BinId,Qty,RackId) values (@UDPBarcodeId,@UDPBinId,@UDPfinalQty5,@UDPRackId)
  end
  End
  set @UDPdeleteRowNo =@UDPdeleteRowNo+1;    
  drop table #tempUDPCurrentStock    
  end   
  end   
  else   
  begin	   
  drop table #tempUpdateDPRowData   
  end    
  select * into #tempUpdateDPRowData1 from #temp5 where NewRow = 1  
  if exists(select * from #tempUpdateDPRowData1)   
  begin   
  select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO,    
  TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId,RackId    
  Into #UDPtemp1 from #tempUpdateDPRowData1     
  declare @UDPdeleteRowNo1 int     
  set @UDPdeleteRowNo1 = 1;     
  declare @UDPdeleteMaxRowNo1 int     
  set @UDPdeleteMaxRowNo1 = (select top(1) TempRNo from #UDPtemp1 order by TempRNo desc)     
  while(@UDPdeleteRowNo1 <= @UDPdeleteMaxRowNo1)     
  begin    
  declare @UDRNo1 bigint set @UDRNo1 = (select RNo from #UDPtemp1 where TempRNo = @UDPdeleteRowNo1)    
  declare @UDPPRNo1 bigint set @UDPPRNo1 = (select PRNo from #UDPtemp1 where TempRNo = @UDPdeleteRowNo1)    
  declare @UDPBarcodeId1 bigint set @UDPBarcodeId1 = (select BarcodeId from #UDPtemp1 where TempRNo = @UDPdeleteRowNo1)    
  declare @UDPtransId1 bigint set @UDPtransId1 = (select TransId from #UDPtemp1 where TempRNo = @UDPdeleteRowNo1)    
  declare @UDPBinId1 bigint set @UDPBinId1 = (select BinId from #UDPtemp1 where TempRNo = @UDPdeleteRowNo1)    
  declare @UDPRackId1 bigint set @UDPRackId1 = (select RackId from #UDPtemp1 where TempRNo = @UDPdeleteRowNo1)     
  declare @UDPinputQty1 decimal(12,6) set @UDPinputQty1 = (select InputQty from #UDPtemp1 where TempRNo = @UDPdeleteRowNo1)   
  declare @UDPoutputQty1 decimal(12,6) set @UDPoutputQty1 = (select OutputQty from #UDPtemp1 where TempRNo = @UDPdeleteRowNo1)    
  declare @UDPNewinputQty1 decimal(12,6) set @UDPNewinputQty1 = ISNULL((select InputQty from dbo.FStockLedger where TransId = @EditTransid   
  and BarcodeId = @UDPBarcodeId1 and RNo = @UDRNo1 and PRNo = @UDPPRNo1 and BinId = @UDPBinId1),0)   
  declare @UDPNewoutputQty1 decimal(12,6) set @UDPNewoutputQty1 = ISNULL((select OutputQty from dbo.FStockLedger where TransId = @EditTransid  
  and BarcodeId = @UDPBarcodeId1 and RNo = @UDRNo1 and PRNo = @UDPPRNo1 and BinId = @UDPBinId1) ,0)  
  if not exists( SElect Qty from dbo.JwlCurrentStock Where BarcodeId =@UDPBarcodeId1 and BinId = @UDPBinId1 and RackId = @UDPRackId1)  
  begin 
  insert into dbo.JwlCurrentStock (BarcodeId,BinId,RackId) values	(@UDPBarcodeId1,@UDPBinId1,@UDPRackId1)  
  end  
  SElect Qty into #tempUDPCurrentStock1 from dbo.JwlCurrentStock Where BarcodeId =@UDPBarcodeId1 and BinId = @UDPBinId1 and RackId = @UDPRackId1  
  if exists(select * from #tempUDPCurrentStock1)   
  begin     
  Declare @isSerialNoProduct1 int   
  set @isSerialNoProduct1 = ISNULL((select  IsSerialNoProduct from dbo.FBarcodeMst a  
  join dbo.MstBaseUnit b on a.ProductId = b.MstId  
  where BarcodeId = @UDPBarcodeId1 and IsNonInventory = 0),0)  
  declare @UDPfinalQty1 decimal(12,6) set @UDPfinalQty1 = (@UDPNewinputQty1 + @UDPNewoutputQty1) -(@UDPinputQty1 + @UDPoutputQty1);   
  if( @UDPfinalQty1 =0)  
  begin  
  if(@UDPoutputQty1 > 0) 
  begin 
  set @UDPfinalQty1 = -@UDPoutputQty1; 
  end  
  else  
  begin  
  set @UDPfinalQty1 = @UDPinputQty1; 
  end  
  end  
  else  
  begin  
  if(@UDPoutputQty1 > 0)   
  Begin   
  set @UDPfinalQty1 = -@UDPfinalQty1;    
  End   
  end  
  if exists(select * from #tempUDPCurrentStock1)   
  begin   
  declare @UDPcurrentStockQty1 decimal(12,6)   
  set @UDPcurrentStockQty1 = (SElect  Qty from #tempUDPCurrentStock1)     
  begin  
  update dbo.JwlCurrentStock set Qty  = @UDPcurrentStockQty1+ @UDPfinalQty1   
  Where BarcodeId =@UDPBarcodeId1 and BinId =  @UDPBinId1 and RackId = @UDPRackId1 
  end  
  Begin   
  Delete From JwlCurrentStock   
  Where Qty = 0 and BinId = @UDPBinId1 and BarcodeId =@UDPBarcodeId1 and RackId = @UDPRackId1 
  End   
  end  
  end   
  set @UDPdeleteRowNo1 =@UDPdeleteRowNo1+1;   
  drop table #tempUDPCurrentStock1    
  end  
  end  
  else  
  begin	  
  drop table #tempUpdateDPRowData1  
  end   
  end 
  drop table #tempStockLedger 
";
            // Returns the text only. The caller owns execution and transaction handling.
            return storedProcedure;
        }
        /// <summary>
        /// Applies every ledger row of a freshly saved transaction to current stock, adding inputs
        /// and subtracting outputs. Rows are taken through the JwlProducts join, so ledger rows
        /// without a matching TransId and RNo product row are not counted.
        /// </summary>
        public string JwlCurrentStockUpdationQuery(long transId)
        {
            // Creates #tempStockLedger under the same name as the backup script's table. Both
            // cannot be created in one session unless the other is dropped first. The bare SELECT
            // returns the staged rows to the caller as an extra result set before the loop runs.
            string storedProcedure = @" declare @transid bigint set @transid= "+ transId.ToString()+ @"
 select a.*,b.RackId into #tempStockLedger 
  from dbo.FStockLedger a
  join dbo.JwlProducts b on a.TransId = b.TransId and a.RNo = b.RNo where a.TransId =@transid 
  select * from dbo.#tempStockLedger
  if exists(select * from dbo.#tempStockLedger)
  begin
  select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO, 
  TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId,RackId  
  Into #tempInsert from #tempStockLedger  
  declare @InsertRowNo int  
  set @InsertRowNo = 1;  
  declare @InsertMaxRowNo int  
  set @InsertMaxRowNo = (select top(1) TempRNo from #tempInsert order by TempRNo desc)  
  while(@InsertRowNo <= @InsertMaxRowNo)  
  begin    
  declare @InsertRNo bigint set @InsertRNo = (select RNo from #tempInsert where TempRNo = @InsertRowNo)    
  declare @InsertBarcodeId bigint set @InsertBarcodeId = (select BarcodeId from #tempInsert where TempRNo = @InsertRowNo)    
  declare @InserttransId bigint set @InserttransId = (select TransId from #tempInsert where TempRNo = @InsertRowNo)    
  declare @InsertBinId bigint set @InsertBinId = (select BinId from #tempInsert where TempRNo = @InsertRowNo)    
  declare @InsertRackId bigint set @InsertRackId = (select RackId from #tempInsert where TempRNo = @InsertRowNo)    
  declare @InsertinputQty decimal(12,6) set @InsertinputQty = (select InputQty from #tempInsert where TempRNo = @InsertRowNo)    
  declare @InsertoutputQty decimal(12,6) set @InsertoutputQty = (select OutputQty from #tempInsert where TempRNo = @InsertRowNo)   
  declare @InsertfinalQty decimal(12,6) set @InsertfinalQty = @InsertinputQty + @InsertoutputQty;  
  if(@InsertoutputQty > 0)  
  Begin  
  set @InsertfinalQty = -@InsertfinalQty;   
  End  
  SElect Qty into #tempInsertCurrentStock from dbo.JwlCurrentStock Where BarcodeId =@InsertBarcodeId and BinId = @InsertBinId and RackId = @InsertRackId
  if exists(select * from #tempInsertCurrentStock)  
  begin  
  declare @InsertcurrentStockQty decimal(12,6)  
  set @InsertcurrentStockQty = (SElect Qty from #tempInsertCurrentStock)   
  update dbo.JwlCurrentStock set Qty = @InsertcurrentStockQty +  @InsertfinalQty  
  Where BarcodeId =@InsertBarcodeId and BinId = @InsertBinId and RackId = @InsertRackId
  set @InsertRowNo =@InsertRowNo+1;  
  drop table #tempInsertCurrentStock  
  end  
  else  
  begin   
  Insert into dbo.JwlCurrentStock (BarcodeId,Qty,BinId,RackId ) values (@InsertBarcodeId,@InsertfinalQty,@InsertBinId,@InsertRackId)   
  set @InsertRowNo =@InsertRowNo+1;  
  drop table #tempInsertCurrentStock  
  end    
  Begin  
  Delete From JwlCurrentStock  
  Where Qty = 0 and BinId = @InsertBinId and BarcodeId =@InsertBarcodeId and RackId = @InsertRackId
  End  
  end  
  end  
 ";
            // The caller must run this after the ledger and product rows are saved, since it reads
            // them back by TransId.
            return storedProcedure;
        }
        /// <summary>
        /// Reverses a transaction's effect on current stock before its rows are removed. It reads
        /// FStockLedger and JwlProducts by TransId, so running it after those rows are deleted
        /// finds nothing and changes nothing. Each row takes In + Out, negated when In &gt; 0. An
        /// input of 5 therefore removes 5, and an output of 2 restores 2.
        /// </summary>
        public string JwlUpdateFcurrentStockQueryInDelete(long transId)
        {
            // When the transaction has no rows, the maximum TempRNo is NULL. The WHILE condition
            // is then not true, the loop never runs, and only #temp is dropped.
            string storedProcedure_del = @"
 select ROW_NUMBER() over(order by a.EntityId) as TempRNo, dbo.VoucherSeriesNo(a.TransId) as VSNO, 
 a.TransId as TransId, a.RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId,b.RackId  
 Into #temp from dbo.FStockLedger a 
 join dbo.JwlProducts b on a.TransId = b.TransId and a.RNo = b.RNo     
 where  a.TransId = "+ transId.ToString() +@" 
 declare @deleteRowNo int 
 set @deleteRowNo = 1; 
 declare @deleteMaxRowNo int 
 set @deleteMaxRowNo = (select top(1) TempRNo from #temp order by TempRNo desc) 
 while(@deleteRowNo <= @deleteMaxRowNo) 
 begin 
 declare @BarcodeId bigint set @BarcodeId = (select BarcodeId from #temp where TempRNo = @deleteRowNo) 
 declare @transId bigint set @transId = (select TransId from #temp where TempRNo = @deleteRowNo) 
 declare @BinId bigint set @BinId = (select BinId from #temp where TempRNo = @deleteRowNo) 
  declare @RackId bigint set @RackId = (select RackId from #temp where TempRNo = @deleteRowNo) 
 declare @inputQty decimal(12,6) set @inputQty = (select InputQty from #temp where TempRNo = @deleteRowNo) 
 declare @outputQty decimal(12,6) set @outputQty = (select OutputQty from #temp where TempRNo = @deleteRowNo) 
 declare @finalQty decimal(12,6) set @finalQty = @inputQty + @outputQty; 
 if(@inputQty > 0) 
 Begin 
 set @finalQty = -@finalQty; 
 End 
 Select Qty into #tempCurrentStock from dbo.JwlCurrentStock Where BarcodeId =@BarcodeId and BinId = @BinId and RackId = @RackId
 if exists(select * from #tempCurrentStock) 
 begin 
 declare @currentStockQty decimal(12,6) 
 set @currentStockQty = (SElect  Qty from #tempCurrentStock) 
 update dbo.JwlCurrentStock set Qty = @currentStockQty +  @finalQty 
 Where BarcodeId =@BarcodeId and BinId = @BinId and RackId = @RackId
 set @deleteRowNo =@deleteRowNo+1; 
 drop table #tempCurrentStock 
 end 
 else 
 begin 
 Insert into dbo.JwlCurrentStock (BarcodeId,Qty,BinId,RackId) values (@BarcodeId,@finalQty,@BinId,@RackId) 
 set @deleteRowNo =@deleteRowNo+1; 
 drop table #tempCurrentStock 
 end 
 Begin 
 Delete From JwlCurrentStock 
 Where Qty = 0 and BinId = @BinId and BarcodeId =@BarcodeId and RackId = @RackId
 End 
 end 
 drop table #temp";
            // Running this twice for the same transaction reverses the stock twice, because
            // nothing records that it already ran.
            return storedProcedure_del;
        }
        #region StockTransfers

        /// <summary>
        /// Snapshot for editing a rack transfer. It is the same as JwlStockLedgerBackupBeforeEdit,
        /// but also copies JwlRackTransfers, because the incoming leg's rack comes from NewRackId.
        /// It must run in the same session before the edited rows are saved.
        /// </summary>
        public string JwlStockLedgerBackupBeforeEditForStockTransfers(long transId)
        {
            // The three SELECT INTO targets must not already exist in the session. Declares
            // @EditTransid for the edit script.
            string storedProcedure = @" declare @EditTransid bigint set @EditTransid= " + transId.ToString() + "\r\n" + @" select * into #tempStockLedger from dbo.FStockLedger where TransId =@EditTransid " + "\r\n"
               + " select * into #tempJwlProducts from dbo.JwlProducts where TransId =@EditTransid " +"\r\n" 
               + "  select * into #tempJwlRackTransfers from dbo.JwlRackTransfers where TransId =@EditTransid ";
            // Keep this in the same batch as JwlCurrentStockUpdationQueryInEditForStockTransfers
            // so @EditTransid stays in scope.
            return storedProcedure;
        }
        /// <summary>
        /// Transfer version of the edit script. Each ledger row is split by direction. Rows with
        /// OutputQty &gt; 0 take the rack from JwlProducts.RackId, the rack the stock leaves. Rows
        /// with InputQty &gt; 0 take JwlRackTransfers.NewRackId, the rack it enters. A row with
        /// both quantities at 0 falls in neither branch and is ignored.
        /// </summary>
        public string JwlCurrentStockUpdationQueryInEditForStockTransfers(long transId)
        {
            // The sign rules and section order match the non-transfer edit script. Reversal
            // negates when In > 0, application negates when Out > 0, and the existing-row
            // difference is negated when the old Out > 0. For example, changing a transfer from 3
            // to 5 takes 2 more off the source rack and adds 2 to the target rack. The script
            // drops all three snapshot tables at the end, so the backup script must be run again
            // before any later edit pass in the same session.
            string storedProcedure = @"
    Begin -----Stock Updation in current stock table for Deleted Rows -------- 
    select a.*,b.RackId into #tempDeleteRowData from #tempStockLedger a 
   join dbo.#tempJwlProducts b on a.TransId = b.TransId and a.RNo = b.RNo where a.RNo not in (select RNo from dbo.FStockLedger where TransId = @EditTransid)
   and a.OutputQty >0 
   Union all 
   select a.*,b.NewRackId as RackId from dbo.#tempStockLedger a 
   join dbo.#tempJwlRackTransfers b on a.TransId = b.TransId and a.RNo = b.RNo where a.RNo not in (select RNo from dbo.FStockLedger where TransId = @EditTransid)
   and a.InputQty >0
   if exists(select * from dbo.#tempDeleteRowData) 
   begin 
   select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO, 
   TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId,RackId 
   Into #temp from #tempDeleteRowData 
   declare @deleteRowNo int 
   set @deleteRowNo = 1; 
   declare @deleteMaxRowNo int 
   set @deleteMaxRowNo = (select top(1) TempRNo from #temp order by TempRNo desc) 
   while(@deleteRowNo <= @deleteMaxRowNo) 
   begin 
   declare @RNo bigint set @RNo = (select RNo from #temp where TempRNo = @deleteRowNo) 
   declare @PRNo bigint set @PRNo = (select PRNo from #temp where TempRNo = @deleteRowNo) 
   declare @BarcodeId bigint set @BarcodeId = (select BarcodeId from #temp where TempRNo = @deleteRowNo) 
   declare @transId bigint set @transId = (select TransId from #temp where TempRNo = @deleteRowNo) 
   declare @BinId bigint set @BinId = (select BinId from #temp where TempRNo = @deleteRowNo) 
   declare @RackId bigint set @RackId = (select RackId from #temp where TempRNo = @deleteRowNo) 
   declare @inputQty decimal(12,6) set @inputQty = (select InputQty from #temp where TempRNo = @deleteRowNo) 
   declare @outputQty decimal(12,6) set @outputQty = (select OutputQty from #temp where TempRNo = @deleteRowNo) 
   declare @finalQty decimal(12,6) set @finalQty = @inputQty + @outputQty; 
   if(@inputQty > 0) 
   Begin 
   set @finalQty = -@finalQty; 
   End 
   SElect Qty into #tempCurrentStock from dbo.JwlCurrentStock Where BarcodeId =@BarcodeId and BinId = @BinId and RackId = @RackId 
   if exists(select * from #tempCurrentStock) 
   begin 
   declare @currentStockQty decimal(12,6) 
   set @currentStockQty = (SElect  Qty from #tempCurrentStock) 
   update dbo.JwlCurrentStock set Qty = @currentStockQty +  @finalQty 
   Where BarcodeId =@BarcodeId and RackId = @RackId and BinId = @BinId 
   set @deleteRowNo =@deleteRowNo+1; 
   drop table #tempCurrentStock 
   end 
   else 
   begin 
   Insert into dbo.JwlCurrentStock (BarcodeId,Qty,BinId,RackId) values (@BarcodeId,@finalQty,@BinId,@RackId) 
   set @deleteRowNo =@deleteRowNo+1; 
   drop table #tempCurrentStock 
   end 
   Begin 
   Delete From JwlCurrentStock 
   Where Qty = 0 and BinId = @BinId and BarcodeId =@BarcodeId and RackId = @RackId
   End 
   end 
   end 
   else 
   begin 
   drop table #tempDeleteRowData 
   end 
   End 
   Begin-------Stock Updation in current stock table for newly Inserted Rows --------  
   select a.*,b.RackId into #tempInsertRowData from dbo.FStockLedger a 
   join dbo.JwlProducts b on a.TransId = b.TransId and a.RNo = b.RNo where a.TransId =@EditTransid and a.RNo not in (select RNo from #tempStockLedger)
   and a.OutputQty >0 
   Union all 
   select a.*,b.NewRackId as RackId from dbo.FStockLedger a 
   join dbo.JwlRackTransfers b on a.TransId = b.TransId and a.RNo = b.RNo where a.TransId =@EditTransid and a.RNo not in (select RNo from #tempStockLedger)
   and a.InputQty >0 
   if exists(select * from dbo.#tempInsertRowData) 
   begin 
   select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO, 
   TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId,RackId 
   Into #tempInsert from #tempInsertRowData 
   declare @InsertRowNo int 
   set @InsertRowNo = 1; 
   declare @InsertMaxRowNo int 
   set @InsertMaxRowNo = (select top(1) TempRNo from #tempInsert order by TempRNo desc) 
   while(@InsertRowNo <= @InsertMaxRowNo) 
   begin 
   declare @InsertRNo bigint set @InsertRNo = (select RNo from #tempInsert where TempRNo = @InsertRowNo) 
   declare @InsertPRNo bigint set @InsertPRNo = (select PRNo from #tempInsert where TempRNo = @InsertRowNo) 
   declare @InsertBarcodeId bigint set @InsertBarcodeId = (select BarcodeId from #tempInsert where TempRNo = @InsertRowNo) 
   declare @InserttransId bigint set @InserttransId = (select TransId from #tempInsert where TempRNo = @InsertRowNo) 
   declare @InsertBinId bigint set @InsertBinId = (select BinId from #tempInsert where TempRNo = @InsertRowNo) 
   declare @InsertRackId bigint set @InsertRackId = (select RackId from #tempInsert where TempRNo = @InsertRowNo) 
   declare @InsertinputQty decimal(12,6) set @InsertinputQty = (select InputQty from #tempInsert where TempRNo = @InsertRowNo) 
   declare @InsertoutputQty decimal(12,6) set @InsertoutputQty = (select OutputQty from #tempInsert where TempRNo = @InsertRowNo) 
   declare @InsertfinalQty decimal(12,6) set @InsertfinalQty = @InsertinputQty + @InsertoutputQty; 
   if(@InsertoutputQty > 0) 
   Begin 
   set @InsertfinalQty = -@InsertfinalQty; 
   End 
   SElect Qty into #tempInsertCurrentStock from dbo.JwlCurrentStock Where BarcodeId =@InsertBarcodeId and BinId = @InsertBinId  and RackId = @InsertRackId 
   if exists(select * from #tempInsertCurrentStock) 
   begin 
   declare @InsertcurrentStockQty decimal(12,6) 
   set @InsertcurrentStockQty = (SElect  Qty from #tempInsertCurrentStock) 
   update dbo.JwlCurrentStock set Qty = @InsertcurrentStockQty +  @InsertfinalQty 
   Where BarcodeId =@InsertBarcodeId and BinId = @InsertBinId  and RackId = @InsertRackId 
   set @InsertRowNo =@InsertRowNo+1; 
   drop table #tempInsertCurrentStock 
   end 
   else 
   begin 
   Insert into dbo.JwlCurrentStock (BarcodeId, Qty,BinId,RackId) values (@InsertBarcodeId,@InsertfinalQty,@InsertBinId,@InsertRackId) 
   set @InsertRowNo =@InsertRowNo+1; 
   drop table #tempInsertCurrentStock 
   end 
   Begin 
   Delete From JwlCurrentStock 
   Where Qty = 0 and BinId = @InsertBinId and BarcodeId =@InsertBarcodeId and RackId = @InsertRackId 
   End 
   end 
   end 
   else 
   begin 
   drop table #tempInsertRowData 
   end 
   End 
   Begin-------- Existed rows normal product update qty in Jwlcurrentstock-------------  
     select a.*,b.RackId as RackId into #temp1 from dbo.FStockLedger a 
     join dbo.JwlProducts b on a.TransId = b.TransId and a.RNo = b.RNo  where a.TransId =@EditTransid and a.RNo in (select RNo from #tempStockLedger where TransId = @EditTransid) 
     and a.PRNo in(select PRNo from #tempStockLedger where TransId = @EditTransid) and a.OutputQty > 0
     union all 
     select a.*,b.NewRackId as RackId from dbo.FStockLedger a 
     join dbo.JwlRackTransfers b on a.TransId = b.TransId and a.RNo = b.RNo  where a.TransId =@EditTransid and a.RNo in (select RNo from #tempStockLedger where TransId = @EditTransid) 
     and a.PRNo in(select PRNo from #tempStockLedger where TransId = @EditTransid) and a.InputQty > 0
     select a.*,b.RackId as RackId,0 as NewRow into #temp5 from dbo.#tempStockLedger a 
     join dbo.#tempJwlProducts b on a.TransId = b.TransId and a.RNo = b.RNo  where a.RNo in (select RNo from dbo.FStockLedger where TransId = @EditTransid) 
     and PRNo in(select PRNo from dbo.FStockLedger where TransId = @EditTransid) and a.OutputQty > 0
     union all 
     select a.*,b.NewRackId as RackId,0 as NewRow from dbo.#tempStockLedger a 
     join dbo.#tempJwlRackTransfers b on a.TransId = b.TransId and a.RNo = b.RNo  where a.RNo in (select RNo from dbo.FStockLedger where TransId = @EditTransid) 
     and PRNo in(select PRNo from dbo.FStockLedger where TransId = @EditTransid) and a.InputQty > 0
     union all   
     select t.*,1 as NewRow from dbo.#temp1 t where t.BinId not in (select c.BinId from dbo.#tempStockLedger c where c.RNo = t.RNo and c.PRNo = t.PRNo) 
     select * into #tempUpdateDPRowData from #temp5 where NewRow = 0  
     if exists(select * from #tempUpdateDPRowData)   
     begin   
     select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO,    
     TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId,RackId 
     Into #UDPtemp from #tempUpdateDPRowData     
     declare @UDPdeleteRowNo int     
     set @UDPdeleteRowNo = 1;     
     declare @UDPdeleteMaxRowNo int     
     set @UDPdeleteMaxRowNo = (select top(1) TempRNo from #UDPtemp order by TempRNo desc)     
     while(@UDPdeleteRowNo <= @UDPdeleteMaxRowNo)     
     begin    
     declare @UDRNo bigint set @UDRNo = (select RNo from #UDPtemp where TempRNo = @UDPdeleteRowNo)    
     declare @UDPPRNo bigint set @UDPPRNo = (select PRNo from #UDPtemp where TempRNo = @UDPdeleteRowNo)    
     declare @UDPBarcodeId bigint set @UDPBarcodeId = (select BarcodeId from #UDPtemp where TempRNo = @UDPdeleteRowNo)    
     declare @UDPtransId bigint set @UDPtransId = (select TransId from #UDPtemp where TempRNo = @UDPdeleteRowNo)    
     declare @UDPBinId bigint set @UDPBinId = (select BinId from #UDPtemp where TempRNo = @UDPdeleteRowNo)     
     declare @UDPRackId bigint set @UDPRackId = (select RackId from #UDPtemp where TempRNo = @UDPdeleteRowNo)     
     declare @UDPinputQty decimal(12,6) set @UDPinputQty = (select InputQty from #UDPtemp where TempRNo = @UDPdeleteRowNo)    
     declare @UDPoutputQty decimal(12,6) set @UDPoutputQty = (select OutputQty from #UDPtemp where TempRNo = @UDPdeleteRowNo)     
     declare @UDPNewinputQty decimal(12,6) set @UDPNewinputQty =ISNULL( (select InputQty from dbo.FStockLedger where TransId = @EditTransid    
     and BarcodeId = @UDPBarcodeId and RNo = @UDRNo and PRNo = @UDPPRNo and BinId = @UDPBinId),0)    
     declare @UDPNewoutputQty decimal(12,6) set @UDPNewoutputQty = ISNULL((select OutputQty from dbo.FStockLedger where TransId = @EditTransid   
     and BarcodeId = @UDPBarcodeId and RNo = @UDRNo and PRNo = @UDPPRNo and BinId = @UDPBinId),0)    
     SElect Qty into #tempUDPCurrentStock from dbo.JwlCurrentStock Where BarcodeId =@UDPBarcodeId and BinId = @UDPBinId and RackId = @UDPRackId   
     if exists(select * from #tempUDPCurrentStock)    
     begin      
     Declare @isSerialNoProduct int    
     set @isSerialNoProduct = ISNULL((select  IsSerialNoProduct from dbo.FBarcodeMst a   
     join dbo.MstBaseUnit b on a.ProductId = b.MstId   
     where BarcodeId = @UDPBarcodeId and IsNonInventory = 0),0)   
     declare @UDPfinalQty decimal(12,6) set @UDPfinalQty = (@UDPNewinputQty + @UDPNewoutputQty) -(@UDPinputQty + @UDPoutputQty);    
     if(@UDPoutputQty > 0)    
     Begin    
     set @UDPfinalQty = -@UDPfinalQty;     
     End    
     if exists(select * from #tempUDPCurrentStock)    
     begin    
     declare @UDPcurrentStockQty decimal(12,6)    
     set @UDPcurrentStockQty = (SElect  Qty from #tempUDPCurrentStock)      
     begin   
     update dbo.JwlCurrentStock set Qty  = @UDPcurrentStockQty+ @UDPfinalQty 
     Where BarcodeId =@UDPBarcodeId and BinId =  @UDPBinId and RackId = @UDPRackId
    end   
    Begin     
    Delete From JwlCurrentStock    
    Where Qty = 0 and BinId = @UDPBinId and BarcodeId =@UDPBarcodeId  and  RackId =  @UDPRackId
    End  
    end  
    end    
    else 
    begin 
    declare @UDPfinalQty5 decimal(12,6) set @UDPfinalQty5 = (@UDPNewinputQty + @UDPNewoutputQty) -(@UDPinputQty + @UDPoutputQty);
    if(@UDPoutputQty > 0)
    Begin
    set @UDPfinalQty5 = -@UDPfinalQty5;
    End
    if(@UDPfinalQty5 != 0)
    Begin
    insert into dbo.JwlCurrentStock (BarcodeId,BinId,Qty,RackId) values (@UDPBarcodeId,@UDPBinId,@UDPfinalQty5,@UDPRackId)
    end
    End
    set @UDPdeleteRowNo =@UDPdeleteRowNo+1;    
    drop table #tempUDPCurrentStock    
    end   
    end   
    else 
    begin	   
    drop table #tempUpdateDPRowData   
    end    
    select * into #tempUpdateDPRowData1 from #temp5 where NewRow = 1 
    if exists(select * from #tempUpdateDPRowData1)   
    begin   
    select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO,    
    TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId,RackId 
    Into #UDPtemp1 from #tempUpdateDPRowData1     
    declare @UDPdeleteRowNo1 int     
    set @UDPdeleteRowNo1 = 1;     
    declare @UDPdeleteMaxRowNo1 int     
    set @UDPdeleteMaxRowNo1 = (select top(1) TempRNo from #UDPtemp1 order by TempRNo desc)     
    while(@UDPdeleteRowNo1 <= @UDPdeleteMaxRowNo1)     
    begin    
    declare @UDRNo1 bigint set @UDRNo1 = (select RNo from #UDPtemp1 where TempRNo = @UDPdeleteRowNo1)    
    declare @UDPPRNo1 bigint set @UDPPRNo1 = (select PRNo from #UDPtemp1 where TempRNo = @UDPdeleteRowNo1)    
    declare @UDPBarcodeId1 bigint set @UDPBarcodeId1 = (select BarcodeId from #UDPtemp1 where TempRNo = @UDPdeleteRowNo1)    
    declare @UDPtransId1 bigint set @UDPtransId1 = (select TransId from #UDPtemp1 where TempRNo = @UDPdeleteRowNo1)    
    declare @UDPBinId1 bigint set @UDPBinId1 = (select BinId from #UDPtemp1 where TempRNo = @UDPdeleteRowNo1)    
    declare @UDPRackId1 bigint set @UDPRackId1 = (select RackId from #UDPtemp1 where TempRNo = @UDPdeleteRowNo1)     
    declare @UDPinputQty1 decimal(12,6) set @UDPinputQty1 = (select InputQty from #UDPtemp1 where TempRNo = @UDPdeleteRowNo1)   
    declare @UDPoutputQty1 decimal(12,6) set @UDPoutputQty1 = (select OutputQty from #UDPtemp1 where TempRNo = @UDPdeleteRowNo1)    
    declare @UDPNewinputQty1 decimal(12,6) set @UDPNewinputQty1 = ISNULL((select InputQty from dbo.FStockLedger where TransId = @EditTransid   
    and BarcodeId = @UDPBarcodeId1 and RNo = @UDRNo1 and PRNo = @UDPPRNo1 and BinId = @UDPBinId1),0)   
    declare @UDPNewoutputQty1 decimal(12,6) set @UDPNewoutputQty1 = ISNULL((select OutputQty from dbo.FStockLedger where TransId = @EditTransid  
    and BarcodeId = @UDPBarcodeId1 and RNo = @UDRNo1 and PRNo = @UDPPRNo1 and BinId = @UDPBinId1) ,0)  
    if not exists( SElect Qty from dbo.JwlCurrentStock Where BarcodeId =@UDPBarcodeId1 and BinId = @UDPBinId1 and RackId = @UDPRackId1)  
    begin 
    insert into dbo.JwlCurrentStock (BarcodeId,BinId,RackId) values	(@UDPBarcodeId1,@UDPBinId1,@UDPRackId1)  
    end  
    SElect Qty into #tempUDPCurrentStock1 from dbo.JwlCurrentStock Where BarcodeId =@UDPBarcodeId1 and BinId = @UDPBinId1 and RackId = @UDPRackId1  
    if exists(select * from #tempUDPCurrentStock1) 
    begin     
    Declare @isSerialNoProduct1 int   
    set @isSerialNoProduct1 = ISNULL((select  IsSerialNoProduct from dbo.FBarcodeMst a 
    join dbo.MstBaseUnit b on a.ProductId = b.MstId 
    where BarcodeId = @UDPBarcodeId1 and IsNonInventory = 0),0) 
    declare @UDPfinalQty1 decimal(12,6) set @UDPfinalQty1 = (@UDPNewinputQty1 + @UDPNewoutputQty1) -(@UDPinputQty1 + @UDPoutputQty1);   
    if( @UDPfinalQty1 =0) 
    begin 
    if(@UDPoutputQty1 > 0) 
    begin 
    set @UDPfinalQty1 = -@UDPoutputQty1; 
    end  
    else  
    begin  
    set @UDPfinalQty1 = @UDPinputQty1; 
    end  
    end  
    else  
    begin  
    if(@UDPoutputQty1 > 0)   
    Begin   
    set @UDPfinalQty1 = -@UDPfinalQty1;    
    End   
    end  
    if exists(select * from #tempUDPCurrentStock1)   
    begin   
    declare @UDPcurrentStockQty1 decimal(12,6)   
    set @UDPcurrentStockQty1 = (SElect  Qty from #tempUDPCurrentStock1)     
    begin  
    update dbo.JwlCurrentStock set Qty  = @UDPcurrentStockQty1+ @UDPfinalQty1   
    Where BarcodeId =@UDPBarcodeId1 and BinId =  @UDPBinId1 and RackId = @UDPRackId1  
    end  
    Begin 
    Delete From JwlCurrentStock 
    Where Qty = 0 and BinId = @UDPBinId1 and BarcodeId =@UDPBarcodeId1  and RackId = @UDPRackId1
    End 
    end 
    end 
    set @UDPdeleteRowNo1 =@UDPdeleteRowNo1+1; 
    drop table #tempUDPCurrentStock1 
    end 
    end 
    else 
    begin	  
    drop table #tempUpdateDPRowData1  
    end   
    drop table #tempStockLedger,#tempJwlProducts,#tempJwlRackTransfers
    End 
";
            // Returns the text only. The caller owns execution and transaction handling.
            return storedProcedure;
        }
        /// <summary>
        /// Applies a newly saved rack transfer. Output rows debit the JwlProducts rack, and input
        /// rows credit the JwlRackTransfers NewRackId. For example, moving 3 from rack A to rack B
        /// gives A -3 and B +3 in the same bin that the ledger row names.
        /// </summary>
        public string JwlCurrentStockUpdationQueryForStockTransfers(long transId)
        {
            // The bare SELECT returns the staged rows as a result set before the loop.
            // #tempStockLedger is not dropped here, so a later script in the same session cannot
            // create it again without dropping it first.
            string storedProcedure = @"  declare @transid bigint set @transid= "+ transId.ToString()+ @"
  select a.*,b.RackId as RackId into #tempStockLedger from dbo.FStockLedger a 
  join dbo.JwlProducts b on a.TransId = b.TransId and a.RNo = b.RNo where a.TransId =@transid 
   and a.OutputQty  > 0 
   Union all 
   select a.*,b.NewRackId as RackId from dbo.FStockLedger a 
   join dbo.JwlRackTransfers b on a.TransId = b.TransId and a.RNo = b.RNo where a.TransId =@transid 
   and a.InputQty > 0    
   select * from dbo.#tempStockLedger  
   if exists(select * from dbo.#tempStockLedger)  
   begin  
   select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO,   
   TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId,RackId
   Into #tempInsert from #tempStockLedger    
   declare @InsertRowNo int    
   set @InsertRowNo = 1;    
   declare @InsertMaxRowNo int    
   set @InsertMaxRowNo = (select top(1) TempRNo from #tempInsert order by TempRNo desc)    
   while(@InsertRowNo <= @InsertMaxRowNo)    
   begin   
   declare @InsertRNo bigint set @InsertRNo = (select RNo from #tempInsert where TempRNo = @InsertRowNo)   
   declare @InsertBarcodeId bigint set @InsertBarcodeId = (select BarcodeId from #tempInsert where TempRNo = @InsertRowNo)   
   declare @InserttransId bigint set @InserttransId = (select TransId from #tempInsert where TempRNo = @InsertRowNo)   
   declare @InsertBinId bigint set @InsertBinId = (select BinId from #tempInsert where TempRNo = @InsertRowNo)   
   declare @InsertRackId bigint set @InsertRackId = (select RackId from #tempInsert where TempRNo = @InsertRowNo)   
   declare @InsertinputQty decimal(12,6) set @InsertinputQty = (select InputQty from #tempInsert where TempRNo = @InsertRowNo)   
   declare @InsertoutputQty decimal(12,6) set @InsertoutputQty = (select OutputQty from #tempInsert where TempRNo = @InsertRowNo)     
   declare @InsertfinalQty decimal(12,6) set @InsertfinalQty = @InsertinputQty + @InsertoutputQty;   
   if(@InsertoutputQty > 0)   
   Begin   
   set @InsertfinalQty = -@InsertfinalQty;    
   End   
   SElect Qty into #tempInsertCurrentStock from dbo.JwlCurrentStock Where BarcodeId =@InsertBarcodeId and BinId = @InsertBinId and RackId = @InsertRackId   
   if exists(select * from #tempInsertCurrentStock)   
   begin   
   declare @InsertcurrentStockQty decimal(12,6)   
   set @InsertcurrentStockQty = (SElect  Qty from #tempInsertCurrentStock)     
   update dbo.JwlCurrentStock set Qty = @InsertcurrentStockQty +  @InsertfinalQty   
   Where BarcodeId =@InsertBarcodeId and BinId = @InsertBinId and RackId = @InsertRackId
   set @InsertRowNo =@InsertRowNo+1;   
   drop table #tempInsertCurrentStock   
   end   
   else   
   begin    
   Insert into dbo.JwlCurrentStock (BarcodeId,Qty,BinId,RackId) values (@InsertBarcodeId,@InsertfinalQty,@InsertBinId,@InsertRackId)     
   set @InsertRowNo =@InsertRowNo+1;   
   drop table #tempInsertCurrentStock   
   end      
   Begin    
   Delete From JwlCurrentStock   
   Where Qty = 0 and BinId = @InsertBinId and BarcodeId =@InsertBarcodeId
   End    
   end   
   end";
            // The caller must run this after the transfer's ledger, product and rack-transfer rows
            // are saved.
            return storedProcedure;
        }
        /// <summary>
        /// Reverses a rack transfer before its rows are deleted, with the same rack rule as the
        /// transfer apply script. Input rows use NewRackId and lose their quantity; output rows use
        /// the product rack and get it back. Moving 3 from A to B is therefore undone as B -3 and A
        /// +3.
        /// </summary>
        public string JwlUpdateFcurrentStockQueryInDeleteForStockTransfers(long transId)
        {
            // TransId is concatenated into both halves of the UNION, so both legs are read for the
            // same transaction. ROW_NUMBER is applied after the union, giving one continuous 1..n
            // sequence across both legs for the loop.
            string storedProcedure_del = @"
    select dbo.VoucherSeriesNo(a.TransId) as VSNO, 
    a.EntityId,a.TransId as TransId,a.RNo as RNo,PRNo as PRNo,BarcodeId,InputQty,OutputQty,BinId,b.RackId as RackId
    Into #temp from dbo.FStockLedger  a 
    join dbo.JwlProducts b on a.TransId = b.TransId and a.RNo = b.RNo  where  a.TransId = "+ transId.ToString()+ @" 
    and a.OutputQty > 0 
    union all 
    select dbo.VoucherSeriesNo(a.TransId) as VSNO, 
    a.EntityId,a.TransId as TransId,a.RNo as RNo,PRNo as PRNo,BarcodeId,InputQty,OutputQty,BinId,b.NewRackId as RackId
    from dbo.FStockLedger  a 
    join dbo.JwlRackTransfers b on a.TransId = b.TransId and a.RNo = b.RNo where a.TransId = " + transId.ToString() + @" 
    and a.InputQty > 0 
    select ROW_NUMBER() over(order by EntityId) as TempRNo,* into #tempdel from #temp
    declare @deleteRowNo int 
    set @deleteRowNo = 1; 
    declare @deleteMaxRowNo int 
    set @deleteMaxRowNo = (select top(1) TempRNo from #tempdel order by TempRNo desc) 
    while(@deleteRowNo <= @deleteMaxRowNo) 
    begin 
    declare @BarcodeId bigint set @BarcodeId = (select BarcodeId from #tempdel where TempRNo = @deleteRowNo) 
    declare @transId bigint set @transId = (select TransId from #tempdel where TempRNo = @deleteRowNo) 
    declare @BinId bigint set @BinId = (select BinId from #tempdel where TempRNo = @deleteRowNo) 
    declare @RackId bigint set @RackId = (select RackId from #tempdel where TempRNo = @deleteRowNo) 
    declare @inputQty decimal(12,6) set @inputQty = (select InputQty from #tempdel where TempRNo = @deleteRowNo) 
    declare @outputQty decimal(12,6) set @outputQty = (select OutputQty from #tempdel where TempRNo = @deleteRowNo) 
    declare @finalQty decimal(12,6) set @finalQty = @inputQty + @outputQty; 
    if(@inputQty > 0) 
    Begin 
    set @finalQty = -@finalQty; 
    End 
    SElect Qty into #tempCurrentStock from dbo.JwlCurrentStock Where BarcodeId =@BarcodeId and BinId = @BinId  and RackId = @RackId 
    if exists(select * from #tempCurrentStock) 
    begin 
    declare @currentStockQty decimal(12,6) 
    set @currentStockQty = (SElect  Qty from #tempCurrentStock) 
    update dbo.JwlCurrentStock set Qty = @currentStockQty +  @finalQty 
    Where BarcodeId =@BarcodeId and BinId = @BinId  and RackId = @RackId 
    set @deleteRowNo =@deleteRowNo+1; 
    drop table #tempCurrentStock 
    end 
    else 
    begin 
    Insert into dbo.JwlCurrentStock (BarcodeId,Qty,BinId,RackId) values (@BarcodeId,@finalQty,@BinId,@RackId) 
    set @deleteRowNo =@deleteRowNo+1;   
    drop table #tempCurrentStock 
    end      
    Begin    
    Delete From JwlCurrentStock 
    Where Qty = 0 and BinId = @BinId and BarcodeId =@BarcodeId  and RackId = @RackId 
    End    
    end   
    drop table #temp,#tempdel";
            // With no matching rows, the maximum TempRNo is NULL and the loop is skipped. Both
            // temp tables are still dropped.
            return storedProcedure_del;
        }
        #endregion
    }
}
