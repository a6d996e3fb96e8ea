/*
 * Builds T-SQL text that keeps a per-barcode, per-bin quantity table in step with the ledger or
 * held-stock rows of one transaction, and fills the placeholders of one stored query. Saving or
 * holding adds each row's signed amount. The delete methods apply the reverse sign and must run
 * while their source rows still exist. Editing follows a fixed order: the backup text snapshots
 * the ledger into #tempStockLedger and declares @EditTransid, the caller rewrites the ledger, and
 * the edit text then diffs the two in that same batch and drops the snapshot. The class holds no
 * state, and every call returns a new string.
 */
using System;
using System.Linq;

namespace ZendaVan.BriroRen
{
    /// <summary>
    /// Builds T-SQL batches that keep dbo.FCurrentStock (one Qty per BarcodeId and BinId) in line
    /// with the ledger rows of one transaction. Every method only returns text. The caller decides
    /// when and in which batch it runs.
    /// </summary>
    public class SMCurrentStockHelper
    {        

        public string SMStockLedgerBackupBeforeEdit(long transId)
        {
            // The id is written into the SQL as a number. A long's ToString output holds only
            // digits and a minus sign.
            string query = " declare @EditTransid bigint set @EditTransid= "+transId.ToString()+ Environment.NewLine
                + " select * into #tempStockLedger from dbo.FStockLedger where TransId =@EditTransid ";
                
            // The text ends without a trailing newline. The edit text begins with a -- comment
            // that stops at its own newline, so plain concatenation of the two keeps the SELECT
            // INTO whole. The first real statement of the edit text then starts on a new line.
            return query;
        }
        /// <summary>
        /// Compares the snapshot in #tempStockLedger with the rewritten dbo.FStockLedger and
        /// applies only the differences to FCurrentStock. It does this in five passes: rows
        /// deleted, rows added, barcodes added to existing rows, barcodes removed from existing
        /// rows, and changed quantities on matched rows. RNo identifies a row and PRNo a barcode
        /// line within it. Each pass loops TempRNo from 1 to the highest number given by
        /// ROW_NUMBER, and pulls one row per turn. After each adjustment, any FCurrentStock row
        /// left at Qty 0 for that barcode and bin is deleted, so zero stock never stays stored.
        /// Each per-row temp table is dropped inside the loop so SELECT INTO can create it again on
        /// the next turn. The loop counter goes up in both the update and the insert branch,
        /// because a missing increment would never end the WHILE.
        /// </summary>
        public string SMCurrentStockUpdationQueryInEdit(long transId)
        {
            // Rows found only in the snapshot (deleted rows or barcodes) are reversed with the
            // delete sign rule, which negates when InputQty is positive. Rows found only in the
            // ledger use the save rule, which negates when OutputQty is positive. Matched rows
            // apply new minus old, so an output changed from 4 to 6 gives 6 - 4 = 2, negated to
            // -2. A bin change is split in two. The old bin finds no new row and ISNULL gives 0,
            // so an input of 8 yields 0 - 8 = -8 there. The NewRow = 1 pass gets a zero
            // difference, replaces it with the input and applies +8 to the new bin.
            string query = " -----Stock Updation in current stock table for Deleted Rows -------- "+Environment.NewLine+
                " select * into #tempDeleteRowData from #tempStockLedger where RNo not in (select RNo from dbo.FStockLedger where TransId = @EditTransid) "+Environment.NewLine+
                " if exists(select * from dbo.#tempDeleteRowData) "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO, "+Environment.NewLine+
                " TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId "+Environment.NewLine+
                " Into #temp from #tempDeleteRowData   "+Environment.NewLine+
                " declare @deleteRowNo int "+Environment.NewLine+
                " set @deleteRowNo = 1; "+Environment.NewLine+
                " declare @deleteMaxRowNo int "+Environment.NewLine+
                " set @deleteMaxRowNo = (select top(1) TempRNo from #temp order by TempRNo desc) "+Environment.NewLine+
                " while(@deleteRowNo <= @deleteMaxRowNo) "+Environment.NewLine+
                " begin  "+Environment.NewLine+
                " declare @RNo bigint set @RNo = (select RNo from #temp where TempRNo = @deleteRowNo) "+Environment.NewLine+
                " declare @PRNo bigint set @PRNo = (select PRNo from #temp where TempRNo = @deleteRowNo) "+Environment.NewLine+
                " declare @BarcodeId bigint set @BarcodeId = (select BarcodeId from #temp where TempRNo = @deleteRowNo) "+Environment.NewLine+
                " declare @transId bigint set @transId = (select TransId from #temp where TempRNo = @deleteRowNo) "+Environment.NewLine+
                " declare @BinId bigint set @BinId = (select BinId from #temp where TempRNo = @deleteRowNo)  "+Environment.NewLine+
                " declare @inputQty decimal(12,6) set @inputQty = (select InputQty from #temp where TempRNo = @deleteRowNo) "+Environment.NewLine+
                " declare @outputQty decimal(12,6) set @outputQty = (select OutputQty from #temp where TempRNo = @deleteRowNo)  "+Environment.NewLine+
                " declare @finalQty decimal(12,6) set @finalQty = @inputQty + @outputQty; "+Environment.NewLine+
                " if(@inputQty > 0) "+Environment.NewLine+
                " Begin "+Environment.NewLine+
                " set @finalQty = -@finalQty;  "+Environment.NewLine+
                " End  "+Environment.NewLine+
                " SElect Qty into #tempCurrentStock from dbo.FCurrentStock Where BarcodeId =@BarcodeId and BinId = @BinId "+Environment.NewLine+
                " if exists(select * from #tempCurrentStock) "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " declare @currentStockQty decimal(12,6) "+Environment.NewLine+
                " set @currentStockQty = (SElect  Qty from #tempCurrentStock) "+Environment.NewLine+
                " update dbo.FCurrentStock set Qty = @currentStockQty +  @finalQty "+Environment.NewLine+
                " Where BarcodeId =@BarcodeId and BinId = @BinId "+Environment.NewLine+
                " set @deleteRowNo =@deleteRowNo+1; "+Environment.NewLine+
                " drop table #tempCurrentStock "+Environment.NewLine+
                " end "+Environment.NewLine+
                " else "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " Insert into dbo.FCurrentStock (BarcodeId, Qty,BinId ) values (@BarcodeId,@finalQty,@BinId) "+Environment.NewLine+
                " set @deleteRowNo =@deleteRowNo+1; "+Environment.NewLine+
                " drop table #tempCurrentStock "+Environment.NewLine+
                " end "+Environment.NewLine+
                " Begin "+Environment.NewLine+
                " Delete From FCurrentStock "+Environment.NewLine+
                " Where Qty = 0 and BinId = @BinId and BarcodeId =@BarcodeId "+Environment.NewLine+
                " End "+Environment.NewLine+
                " end "+Environment.NewLine+
                " end "+Environment.NewLine+
                " else "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " drop table #tempDeleteRowData "+Environment.NewLine+
                " end "+Environment.NewLine+
                " -------Stock Updation in current stock table for newly Inserted Rows -------- "+Environment.NewLine+
                " select * into #tempInsertRowData from dbo.FStockLedger where TransId =@EditTransid and  RNo not in (select RNo from #tempStockLedger) "+Environment.NewLine+
                " if exists(select * from dbo.#tempInsertRowData) "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO, "+Environment.NewLine+
                " TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId "+Environment.NewLine+
                " Into #tempInsert from #tempInsertRowData "+Environment.NewLine+
                " declare @InsertRowNo int "+Environment.NewLine+
                " set @InsertRowNo = 1; "+Environment.NewLine+
                " declare @InsertMaxRowNo int "+Environment.NewLine+
                " set @InsertMaxRowNo = (select top(1) TempRNo from #tempInsert order by TempRNo desc) "+Environment.NewLine+
                " while(@InsertRowNo <= @InsertMaxRowNo) "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " declare @InsertRNo bigint set @InsertRNo = (select RNo from #tempInsert where TempRNo = @InsertRowNo) "+Environment.NewLine+
                " declare @InsertPRNo bigint set @InsertPRNo = (select PRNo from #tempInsert where TempRNo = @InsertRowNo) "+Environment.NewLine+
                " declare @InsertBarcodeId bigint set @InsertBarcodeId = (select BarcodeId from #tempInsert where TempRNo = @InsertRowNo) "+Environment.NewLine+
                " declare @InserttransId bigint set @InserttransId = (select TransId from #tempInsert where TempRNo = @InsertRowNo) "+Environment.NewLine+
                " declare @InsertBinId bigint set @InsertBinId = (select BinId from #tempInsert where TempRNo = @InsertRowNo) "+Environment.NewLine+
                " declare @InsertinputQty decimal(12,6) set @InsertinputQty = (select InputQty from #tempInsert where TempRNo = @InsertRowNo) "+Environment.NewLine+
                " declare @InsertoutputQty decimal(12,6) set @InsertoutputQty = (select OutputQty from #tempInsert where TempRNo = @InsertRowNo) "+Environment.NewLine+
                " declare @InsertfinalQty decimal(12,6) set @InsertfinalQty = @InsertinputQty + @InsertoutputQty; "+Environment.NewLine+
                " if(@InsertoutputQty > 0) "+Environment.NewLine+
                " Begin "+Environment.NewLine+
                " set @InsertfinalQty = -@InsertfinalQty; "+Environment.NewLine+
                " End "+Environment.NewLine+
                " SElect Qty into #tempInsertCurrentStock from dbo.FCurrentStock Where BarcodeId =@InsertBarcodeId and BinId = @InsertBinId "+Environment.NewLine+
                " if exists(select * from #tempInsertCurrentStock) "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " declare @InsertcurrentStockQty decimal(12,6) "+Environment.NewLine+
                " set @InsertcurrentStockQty = (SElect  Qty from #tempInsertCurrentStock) "+Environment.NewLine+
                " update dbo.FCurrentStock set Qty = @InsertcurrentStockQty +  @InsertfinalQty "+Environment.NewLine+
                " Where BarcodeId =@InsertBarcodeId and BinId = @InsertBinId "+Environment.NewLine+
                " set @InsertRowNo =@InsertRowNo+1; "+Environment.NewLine+
                " drop table #tempInsertCurrentStock "+Environment.NewLine+
                " end "+Environment.NewLine+
                " else "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " Insert into dbo.FCurrentStock (BarcodeId, Qty,BinId ) values (@InsertBarcodeId,@InsertfinalQty,@InsertBinId) "+Environment.NewLine+
                " set @InsertRowNo =@InsertRowNo+1; "+Environment.NewLine+
                " drop table #tempInsertCurrentStock "+Environment.NewLine+
                " end "+Environment.NewLine+
                " Begin "+Environment.NewLine+
                " Delete From FCurrentStock "+Environment.NewLine+
                " Where Qty = 0 and BinId = @InsertBinId and BarcodeId =@InsertBarcodeId "+Environment.NewLine+
                " End "+Environment.NewLine+
                " end "+Environment.NewLine+
                " end "+Environment.NewLine+
                " else "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " drop table #tempInsertRowData "+Environment.NewLine+
                " end "+Environment.NewLine+
                " ----- insert new barcode in existed row "+Environment.NewLine+
                " select * into #tempUpdateBarcodesData from dbo.FStockLedger a where a.TransId =@EditTransid and  a.RNo in (select RNo from #tempStockLedger) "+Environment.NewLine+
                " and a.PRNo not in (select PRNo from #tempStockLedger b where a.RNo = b.RNo) "+Environment.NewLine+
                " -- select * from #tempUpdateBarcodesData "+Environment.NewLine+
                " if exists(select * from dbo.#tempUpdateBarcodesData) "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO, "+Environment.NewLine+
                " TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId "+Environment.NewLine+
                " Into #tempUpdateInsert from #tempUpdateBarcodesData "+Environment.NewLine+
                " declare @UInsertRowNo int "+Environment.NewLine+
                " set @UInsertRowNo = 1; "+Environment.NewLine+
                " declare @UInsertMaxRowNo int "+Environment.NewLine+
                " set @UInsertMaxRowNo = (select top(1) TempRNo from #tempUpdateInsert order by TempRNo desc) "+Environment.NewLine+
                " while(@UInsertRowNo <= @UInsertMaxRowNo) "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " declare @UInsertRNo bigint set @UInsertRNo = (select RNo from #tempUpdateInsert where TempRNo = @UInsertRowNo) "+Environment.NewLine+
                " declare @UInsertPRNo bigint set @UInsertPRNo = (select PRNo from #tempUpdateInsert where TempRNo = @UInsertRowNo) "+Environment.NewLine+
                " declare @UInsertBarcodeId bigint set @UInsertBarcodeId = (select BarcodeId from #tempUpdateInsert where TempRNo = @UInsertRowNo) "+Environment.NewLine+
                " declare @UInserttransId bigint set @UInserttransId = (select TransId from #tempUpdateInsert where TempRNo = @UInsertRowNo) "+Environment.NewLine+
                " declare @UInsertBinId bigint set @UInsertBinId = (select BinId from #tempUpdateInsert where TempRNo = @UInsertRowNo) "+Environment.NewLine+
                " declare @UInsertinputQty decimal(12,6) set @UInsertinputQty = (select InputQty from #tempUpdateInsert where TempRNo = @UInsertRowNo) "+Environment.NewLine+
                " declare @UInsertoutputQty decimal(12,6) set @UInsertoutputQty = (select OutputQty from #tempUpdateInsert where TempRNo = @UInsertRowNo) "+Environment.NewLine+
                " declare @UInsertfinalQty decimal(12,6) set @UInsertfinalQty = @UInsertinputQty + @UInsertoutputQty; "+Environment.NewLine+
                " if(@UInsertoutputQty > 0) "+Environment.NewLine+
                " Begin "+Environment.NewLine+
                " set @UInsertfinalQty = -@UInsertfinalQty; "+Environment.NewLine+
                " End "+Environment.NewLine+
                " SElect Qty into #tempUInsertCurrentStock from dbo.FCurrentStock Where BarcodeId =@UInsertBarcodeId and BinId = @UInsertBinId "+Environment.NewLine+
                " if exists(select * from #tempUInsertCurrentStock) "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " declare @UInsertcurrentStockQty decimal(12,6) "+Environment.NewLine+
                " set @InsertcurrentStockQty = (SElect  Qty from #tempUInsertCurrentStock) "+Environment.NewLine+
                " update dbo.FCurrentStock set Qty = @InsertcurrentStockQty +  @UInsertfinalQty "+Environment.NewLine+
                " Where BarcodeId =@UInsertBarcodeId and BinId = @UInsertBinId "+Environment.NewLine+
                " set @UInsertRowNo =@UInsertRowNo+1; "+Environment.NewLine+
                " drop table #tempUInsertCurrentStock "+Environment.NewLine+
                " end "+Environment.NewLine+
                " else "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " Insert into dbo.FCurrentStock (BarcodeId, Qty,BinId ) values (@UInsertBarcodeId,@UInsertfinalQty,@UInsertBinId) "+Environment.NewLine+
                " set @UInsertRowNo =@UInsertRowNo+1; "+Environment.NewLine+
                " drop table #tempUInsertCurrentStock "+Environment.NewLine+
                " end "+Environment.NewLine+
                " Begin "+Environment.NewLine+
                " Delete From FCurrentStock "+Environment.NewLine+
                " Where Qty = 0 and BinId = @UInsertBinId and BarcodeId =@UInsertBarcodeId "+Environment.NewLine+
                " End "+Environment.NewLine+
                " end "+Environment.NewLine+
                " end "+Environment.NewLine+
                " else "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " drop table #tempUpdateBarcodesData "+Environment.NewLine+
                " end "+Environment.NewLine+
                " -------Stock Updation in current stock table for Delete barcodes in existed rows-------- "+Environment.NewLine+
                " select * into #tempDelBarcodesInRowData from #tempStockLedger a where TransId = @EditTransid "+Environment.NewLine+
                " and RNo in (select RNo from dbo.FStockLedger b where a.TransId = b.TransId) "+Environment.NewLine+
                " and a.PRNo not in (select PRNo from dbo.FStockLedger c where a.RNo = c.RNo and a.TransId = c.TransId) "+Environment.NewLine+
                " if exists(select * from dbo.#tempDelBarcodesInRowData) "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO, "+Environment.NewLine+
                " TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId "+Environment.NewLine+
                " Into #DBtemp from #tempDelBarcodesInRowData "+Environment.NewLine+
                " declare @deleteBarRowNo int "+Environment.NewLine+
                " set @deleteBarRowNo = 1; "+Environment.NewLine+
                " declare @deleteBarMaxRowNo int "+Environment.NewLine+
                " set @deleteBarMaxRowNo = (select top(1) TempRNo from #DBtemp order by TempRNo desc) "+Environment.NewLine+
                " while(@deleteBarRowNo <= @deleteBarMaxRowNo) "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " declare @DBRNo bigint set @DBRNo = (select RNo from #DBtemp where TempRNo = @deleteBarRowNo) "+Environment.NewLine+
                " declare @DBPRNo bigint set @DBPRNo = (select PRNo from #DBtemp where TempRNo = @deleteBarRowNo) "+Environment.NewLine+
                " declare @DBBarcodeId bigint set @DBBarcodeId = (select BarcodeId from #DBtemp where TempRNo = @deleteBarRowNo) "+Environment.NewLine+
                " declare @DBtransId bigint set @DBtransId = (select TransId from #DBtemp where TempRNo = @deleteBarRowNo) "+Environment.NewLine+
                " declare @DBBinId bigint set @DBBinId = (select BinId from #DBtemp where TempRNo = @deleteBarRowNo) "+Environment.NewLine+
                " declare @DBinputQty decimal(12,6) set @DBinputQty = (select InputQty from #DBtemp where TempRNo = @deleteBarRowNo) "+Environment.NewLine+
                " declare @DBoutputQty decimal(12,6) set @DBoutputQty = (select OutputQty from #DBtemp where TempRNo = @deleteBarRowNo) "+Environment.NewLine+
                " declare @DBfinalQty decimal(12,6) set @DBfinalQty = @DBinputQty + @DBoutputQty; "+Environment.NewLine+
                " if(@DBinputQty > 0) "+Environment.NewLine+
                " Begin "+Environment.NewLine+
                " set @DBfinalQty = -@DBfinalQty; "+Environment.NewLine+
                " End  "+Environment.NewLine+
                " SElect Qty into #DBtempCurrentStock from dbo.FCurrentStock Where BarcodeId =@DBBarcodeId and BinId = @DBBinId "+Environment.NewLine+
                " if exists(select * from #DBtempCurrentStock) "+Environment.NewLine+
                " begin  "+Environment.NewLine+
                " declare @DBcurrentStockQty decimal(12,6) "+Environment.NewLine+
                " set @DBcurrentStockQty = (SElect  Qty from #DBtempCurrentStock) "+Environment.NewLine+
                " update dbo.FCurrentStock set Qty = @DBcurrentStockQty +  @DBfinalQty "+Environment.NewLine+
                " Where BarcodeId =@DBBarcodeId and BinId = @DBBinId "+Environment.NewLine+
                " set @deleteBarRowNo =@deleteBarRowNo +1; "+Environment.NewLine+
                " drop table #DBtempCurrentStock "+Environment.NewLine+
                " end "+Environment.NewLine+
                " else "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " Insert into dbo.FCurrentStock (BarcodeId, Qty,BinId ) values (@DBBarcodeId,@DBfinalQty,@DBBinId)"+Environment.NewLine+
                " set @deleteBarRowNo =@deleteBarRowNo + 1; "+Environment.NewLine+
                " drop table #DBtempCurrentStock "+Environment.NewLine+
                " end "+Environment.NewLine+
                " Begin "+Environment.NewLine+
                " Delete From FCurrentStock "+Environment.NewLine+
                " Where Qty = 0 and BinId = @DBBinId and BarcodeId =@DBBarcodeId "+Environment.NewLine+
                " End "+Environment.NewLine+
                " end "+Environment.NewLine+
                " end "+Environment.NewLine+
                " else "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " drop table #tempDelBarcodesInRowData "+Environment.NewLine+
                " end "+Environment.NewLine+
                " -------- Existed rows normal product update qty in fcurrentstock------------- "+Environment.NewLine+
                " select * into #temp1 from dbo.FStockLedger where TransId =@EditTransid and RNo in (select RNo from #tempStockLedger where TransId = @EditTransid) "+Environment.NewLine+
                " and PRNo in(select PRNo from #tempStockLedger where TransId = @EditTransid) "+Environment.NewLine+
                " select *,0 as NewRow into #temp5 from dbo.#tempStockLedger a where RNo in (select RNo from dbo.FStockLedger where TransId = @EditTransid) "+Environment.NewLine+
                " and PRNo in(select PRNo from dbo.FStockLedger c where c.TransId = @EditTransid and c.RNo = a.RNo) "+Environment.NewLine+
                " union all "+Environment.NewLine+
                " select t.*,1 as NewRow from dbo.#temp1 t where t.BinId not in (select c.BinId from dbo.#tempStockLedger c where c.RNo = t.RNo and c.PRNo = t.PRNo) and exists(select * from dbo.#tempStockLedger c where c.RNo = t.RNo and c.PRNo = t.PRNo) "+Environment.NewLine+
                " select * into #tempUpdateDPRowData from #temp5 where NewRow = 0 "+Environment.NewLine+
                " if exists(select * from #tempUpdateDPRowData) "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO, "+Environment.NewLine+
                " TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId "+Environment.NewLine+
                " Into #UDPtemp from #tempUpdateDPRowData "+Environment.NewLine+
                " declare @UDPdeleteRowNo int "+Environment.NewLine+
                " set @UDPdeleteRowNo = 1; "+Environment.NewLine+
                " declare @UDPdeleteMaxRowNo int "+Environment.NewLine+
                " set @UDPdeleteMaxRowNo = (select top(1) TempRNo from #UDPtemp order by TempRNo desc) "+Environment.NewLine+
                " while(@UDPdeleteRowNo <= @UDPdeleteMaxRowNo) "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " declare @UDRNo bigint set @UDRNo = (select RNo from #UDPtemp where TempRNo = @UDPdeleteRowNo) "+Environment.NewLine+
                " declare @UDPPRNo bigint set @UDPPRNo = (select PRNo from #UDPtemp where TempRNo = @UDPdeleteRowNo) "+Environment.NewLine+
                " declare @UDPBarcodeId bigint set @UDPBarcodeId = (select BarcodeId from #UDPtemp where TempRNo = @UDPdeleteRowNo) "+Environment.NewLine+
                " declare @UDPtransId bigint set @UDPtransId = (select TransId from #UDPtemp where TempRNo = @UDPdeleteRowNo) "+Environment.NewLine+
                " declare @UDPBinId bigint set @UDPBinId = (select BinId from #UDPtemp where TempRNo = @UDPdeleteRowNo) "+Environment.NewLine+
                " declare @UDPinputQty decimal(12,6) set @UDPinputQty = (select InputQty from #UDPtemp where TempRNo = @UDPdeleteRowNo) "+Environment.NewLine+
                " declare @UDPoutputQty decimal(12,6) set @UDPoutputQty = (select OutputQty from #UDPtemp where TempRNo = @UDPdeleteRowNo) "+Environment.NewLine+
                " declare @UDPNewinputQty decimal(12,6) set @UDPNewinputQty =ISNULL( (select InputQty from dbo.FStockLedger where TransId = @EditTransid "+Environment.NewLine+
                " and BarcodeId = @UDPBarcodeId and RNo = @UDRNo and PRNo = @UDPPRNo and BinId = @UDPBinId),0) "+Environment.NewLine+
                " declare @UDPNewoutputQty decimal(12,6) set @UDPNewoutputQty = ISNULL((select OutputQty from dbo.FStockLedger where TransId = @EditTransid "+Environment.NewLine+
                " and BarcodeId = @UDPBarcodeId and RNo = @UDRNo and PRNo = @UDPPRNo and BinId = @UDPBinId),0) "+Environment.NewLine+
                " SElect Qty into #tempUDPCurrentStock from dbo.FCurrentStock Where BarcodeId =@UDPBarcodeId and BinId = @UDPBinId "+Environment.NewLine+
                " if exists(select * from #tempUDPCurrentStock) "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " Declare @isSerialNoProduct int "+Environment.NewLine+
                " set @isSerialNoProduct = ISNULL((select  IsSerialNoProduct from dbo.FBarcodeMst a "+Environment.NewLine+
                " join dbo.MstBaseUnit b on a.ProductId = b.MstId "+Environment.NewLine+
                " where BarcodeId = @UDPBarcodeId and IsNonInventory = 0),0) "+Environment.NewLine+
                " declare @UDPfinalQty decimal(12,6) set @UDPfinalQty = (@UDPNewinputQty + @UDPNewoutputQty) -(@UDPinputQty + @UDPoutputQty); "+Environment.NewLine+
                " if(@UDPoutputQty > 0) "+Environment.NewLine+
                " Begin "+Environment.NewLine+
                " set @UDPfinalQty = -@UDPfinalQty; "+Environment.NewLine+
                " End "+Environment.NewLine+
                " if exists(select * from #tempUDPCurrentStock)   "+Environment.NewLine+
                " begin   "+Environment.NewLine+
                " declare @UDPcurrentStockQty decimal(12,6) "+Environment.NewLine+
                " set @UDPcurrentStockQty = (SElect  Qty from #tempUDPCurrentStock) "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " update dbo.FCurrentStock set Qty  = @UDPcurrentStockQty+ @UDPfinalQty "+Environment.NewLine+
                " Where BarcodeId =@UDPBarcodeId and BinId =  @UDPBinId   "+Environment.NewLine+
                " end  "+Environment.NewLine+
                " Begin    "+Environment.NewLine+
                " Delete From FCurrentStock   "+Environment.NewLine+
                " Where Qty = 0 and BinId = @UDPBinId and BarcodeId =@UDPBarcodeId "+Environment.NewLine+
                " End "+Environment.NewLine+
                " end "+Environment.NewLine+
                " end "+Environment.NewLine+
                " else "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " declare @UDPfinalQty5 decimal(12,6) set @UDPfinalQty5 = (@UDPNewinputQty + @UDPNewoutputQty) -(@UDPinputQty + @UDPoutputQty); "+Environment.NewLine+
                " if(@UDPoutputQty > 0) "+Environment.NewLine+
                " Begin "+Environment.NewLine+
                " set @UDPfinalQty5 = -@UDPfinalQty5; "+Environment.NewLine+
                " end "+Environment.NewLine+
                " if(@UDPfinalQty5 != 0) "+Environment.NewLine+
                " Begin "+Environment.NewLine+
                " insert into dbo.FCurrentStock (BarcodeId,BinId,Qty) values (@UDPBarcodeId,@UDPBinId,@UDPfinalQty5) "+Environment.NewLine+
                " end "+Environment.NewLine+
                " end "+Environment.NewLine+
                " set @UDPdeleteRowNo =@UDPdeleteRowNo+1;   "+Environment.NewLine+
                " drop table #tempUDPCurrentStock   "+Environment.NewLine+
                " end "+Environment.NewLine+
                " end "+Environment.NewLine+
                " else "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " drop table #tempUpdateDPRowData "+Environment.NewLine+
                " end "+Environment.NewLine+
                " select * into #tempUpdateDPRowData1 from #temp5 where NewRow = 1 "+Environment.NewLine+
                " if exists(select * from #tempUpdateDPRowData1)  "+Environment.NewLine+
                " begin  "+Environment.NewLine+
                " select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO, "+Environment.NewLine+
                " TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId "+Environment.NewLine+
                " Into #UDPtemp1 from #tempUpdateDPRowData1 "+Environment.NewLine+
                " declare @UDPdeleteRowNo1 int "+Environment.NewLine+
                " set @UDPdeleteRowNo1 = 1; "+Environment.NewLine+
                " declare @UDPdeleteMaxRowNo1 int "+Environment.NewLine+
                " set @UDPdeleteMaxRowNo1 = (select top(1) TempRNo from #UDPtemp1 order by TempRNo desc) "+Environment.NewLine+
                " while(@UDPdeleteRowNo1 <= @UDPdeleteMaxRowNo1) "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " declare @UDRNo1 bigint set @UDRNo1 = (select RNo from #UDPtemp1 where TempRNo = @UDPdeleteRowNo1) "+Environment.NewLine+
                " declare @UDPPRNo1 bigint set @UDPPRNo1 = (select PRNo from #UDPtemp1 where TempRNo = @UDPdeleteRowNo1) "+Environment.NewLine+
                " declare @UDPBarcodeId1 bigint set @UDPBarcodeId1 = (select BarcodeId from #UDPtemp1 where TempRNo = @UDPdeleteRowNo1) "+Environment.NewLine+
                " declare @UDPtransId1 bigint set @UDPtransId1 = (select TransId from #UDPtemp1 where TempRNo = @UDPdeleteRowNo1) "+Environment.NewLine+
                " declare @UDPBinId1 bigint set @UDPBinId1 = (select BinId from #UDPtemp1 where TempRNo = @UDPdeleteRowNo1) "+Environment.NewLine+
                " declare @UDPinputQty1 decimal(12,6) set @UDPinputQty1 = (select InputQty from #UDPtemp1 where TempRNo = @UDPdeleteRowNo1) "+Environment.NewLine+
                " declare @UDPoutputQty1 decimal(12,6) set @UDPoutputQty1 = (select OutputQty from #UDPtemp1 where TempRNo = @UDPdeleteRowNo1) "+Environment.NewLine+
                " declare @UDPNewinputQty1 decimal(12,6) set @UDPNewinputQty1 = ISNULL((select InputQty from dbo.FStockLedger where TransId = @EditTransid "+Environment.NewLine+
                " and BarcodeId = @UDPBarcodeId1 and RNo = @UDRNo1 and PRNo = @UDPPRNo1 and BinId = @UDPBinId1),0) "+Environment.NewLine+
                " declare @UDPNewoutputQty1 decimal(12,6) set @UDPNewoutputQty1 = ISNULL((select OutputQty from dbo.FStockLedger where TransId = @EditTransid "+Environment.NewLine+
                " and BarcodeId = @UDPBarcodeId1 and RNo = @UDRNo1 and PRNo = @UDPPRNo1 and BinId = @UDPBinId1) ,0) "+Environment.NewLine+
                " if not exists( SElect Qty from dbo.FCurrentStock Where BarcodeId =@UDPBarcodeId1 and BinId = @UDPBinId1) "+Environment.NewLine+
                " begin"+Environment.NewLine+
                " insert into dbo.FCurrentStock (BarcodeId,BinId) values\t(@UDPBarcodeId1,@UDPBinId1) "+Environment.NewLine+
                " end "+Environment.NewLine+
                " SElect Qty into #tempUDPCurrentStock1 from dbo.FCurrentStock Where BarcodeId =@UDPBarcodeId1 and BinId = @UDPBinId1 "+Environment.NewLine+
                " if exists(select * from #tempUDPCurrentStock1) "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " Declare @isSerialNoProduct1 int "+Environment.NewLine+
                " set @isSerialNoProduct1 = ISNULL((select  IsSerialNoProduct from dbo.FBarcodeMst a "+Environment.NewLine+
                " join dbo.MstBaseUnit b on a.ProductId = b.MstId "+Environment.NewLine+
                " where BarcodeId = @UDPBarcodeId1 and IsNonInventory = 0),0) "+Environment.NewLine+
                " declare @UDPfinalQty1 decimal(12,6) set @UDPfinalQty1 = (@UDPNewinputQty1 + @UDPNewoutputQty1) -(@UDPinputQty1 + @UDPoutputQty1); "+Environment.NewLine+
                " if( @UDPfinalQty1 =0) "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " if(@UDPoutputQty1 > 0) "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " set @UDPfinalQty1 = -@UDPoutputQty1; "+Environment.NewLine+
                " end "+Environment.NewLine+
                " else "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " set @UDPfinalQty1 = @UDPinputQty1; "+Environment.NewLine+
                " end "+Environment.NewLine+
                " end "+Environment.NewLine+
                " else "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " if(@UDPoutputQty1 > 0)  "+Environment.NewLine+
                " Begin  "+Environment.NewLine+
                " set @UDPfinalQty1 = -@UDPfinalQty1; "+Environment.NewLine+
                " End "+Environment.NewLine+
                " end "+Environment.NewLine+
                " if exists(select * from #tempUDPCurrentStock1) "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " declare @UDPcurrentStockQty1 decimal(12,6) "+Environment.NewLine+
                " set @UDPcurrentStockQty1 = (SElect  Qty from #tempUDPCurrentStock1) "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " update dbo.FCurrentStock set Qty  = @UDPcurrentStockQty1+ @UDPfinalQty1 "+Environment.NewLine+
                " Where BarcodeId =@UDPBarcodeId1 and BinId =  @UDPBinId1 "+Environment.NewLine+
                " end "+Environment.NewLine+
                " Begin "+Environment.NewLine+
                " Delete From FCurrentStock  "+Environment.NewLine+
                " Where Qty = 0 and BinId = @UDPBinId1 and BarcodeId =@UDPBarcodeId1  "+Environment.NewLine+
                " End "+Environment.NewLine+
                " end "+Environment.NewLine+
                " end "+Environment.NewLine+
                " set @UDPdeleteRowNo1 =@UDPdeleteRowNo1+1; "+Environment.NewLine+
                " drop table #tempUDPCurrentStock1 "+Environment.NewLine+
                " end "+Environment.NewLine+
                " end "+Environment.NewLine+
                " else "+Environment.NewLine+
                " begin "+Environment.NewLine+
                " drop table #tempUpdateDPRowData1 "+Environment.NewLine+
                " end " +
                " drop table #tempStockLedger ";

        

            // The script runs as one string, so any part of it that fails stops the temp-table
            // steps that follow.
            return query;
        }
        /// <summary>
        /// Adds the effect of every ledger row of a newly saved transaction to FCurrentStock. The
        /// amount is InputQty + OutputQty, negated when OutputQty is positive. For example, an
        /// input of 10 adds 10, and an output of 4 subtracts 4. A missing barcode and bin pair is
        /// inserted with that signed amount, so an issue into an empty bin gives a negative Qty. A
        /// pair that ends at 0 is deleted.
        /// </summary>
        public string SMFCurrentStockUpdationQuery(long transId)
        {
            // The first SELECT returns the ledger rows as a result set before any update runs. A
            // caller that reads results gets that set first. #tempStockLedger is left in place at
            // the end of this script.
            string query = " declare @transid bigint set @transid= " + transId.ToString() + Environment.NewLine
                + " select * into #tempStockLedger from dbo.FStockLedger where TransId =@transid "+Environment.NewLine
                +" select * from dbo.#tempStockLedger"+Environment.NewLine
                +" if exists(select * from dbo.#tempStockLedger)"+Environment.NewLine
                +" begin"+Environment.NewLine
                +" select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO, "+Environment.NewLine
                +" TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId  "+Environment.NewLine
                +" Into #tempInsert from #tempStockLedger  "+Environment.NewLine
                +" declare @InsertRowNo int  "+Environment.NewLine
                +" set @InsertRowNo = 1;  "+Environment.NewLine
                +" declare @InsertMaxRowNo int  "+Environment.NewLine
                +" set @InsertMaxRowNo = (select top(1) TempRNo from #tempInsert order by TempRNo desc)  "+Environment.NewLine
                +" while(@InsertRowNo <= @InsertMaxRowNo)  "+Environment.NewLine
                +" begin "+Environment.NewLine
                +" declare @InsertRNo bigint set @InsertRNo = (select RNo from #tempInsert where TempRNo = @InsertRowNo) "+Environment.NewLine
                +" declare @InsertBarcodeId bigint set @InsertBarcodeId = (select BarcodeId from #tempInsert where TempRNo = @InsertRowNo) "+Environment.NewLine
                +" declare @InserttransId bigint set @InserttransId = (select TransId from #tempInsert where TempRNo = @InsertRowNo) "+Environment.NewLine
                +" declare @InsertBinId bigint set @InsertBinId = (select BinId from #tempInsert where TempRNo = @InsertRowNo) "+Environment.NewLine
                +" declare @InsertinputQty decimal(12,6) set @InsertinputQty = (select InputQty from #tempInsert where TempRNo = @InsertRowNo) "+Environment.NewLine
                +" declare @InsertoutputQty decimal(12,6) set @InsertoutputQty = (select OutputQty from #tempInsert where TempRNo = @InsertRowNo)   "+Environment.NewLine
                +" declare @InsertfinalQty decimal(12,6) set @InsertfinalQty = @InsertinputQty + @InsertoutputQty; "+Environment.NewLine
                +" if(@InsertoutputQty > 0) "+Environment.NewLine
                +" Begin "+Environment.NewLine
                +" set @InsertfinalQty = -@InsertfinalQty;  "+Environment.NewLine
                +" End "+Environment.NewLine
                +" SElect Qty into #tempInsertCurrentStock from dbo.FCurrentStock Where BarcodeId =@InsertBarcodeId and BinId = @InsertBinId "+Environment.NewLine
                +" if exists(select * from #tempInsertCurrentStock) "+Environment.NewLine
                +" begin "+Environment.NewLine
                +" declare @InsertcurrentStockQty decimal(12,6) "+Environment.NewLine
                +" set @InsertcurrentStockQty = (SElect  Qty from #tempInsertCurrentStock)   "+Environment.NewLine
                +" update dbo.FCurrentStock set Qty = @InsertcurrentStockQty +  @InsertfinalQty "+Environment.NewLine
                +" Where BarcodeId =@InsertBarcodeId and BinId = @InsertBinId "+Environment.NewLine
                +" set @InsertRowNo =@InsertRowNo+1; "+Environment.NewLine
                +" drop table #tempInsertCurrentStock "+Environment.NewLine
                +" end "+Environment.NewLine
                +" else "+Environment.NewLine
                +" begin  "+Environment.NewLine
                +" Insert into dbo.FCurrentStock (BarcodeId, Qty,BinId ) values (@InsertBarcodeId,@InsertfinalQty,@InsertBinId)   "+Environment.NewLine
                +" set @InsertRowNo =@InsertRowNo+1; "+Environment.NewLine
                +" drop table #tempInsertCurrentStock "+Environment.NewLine
                +" end    "+Environment.NewLine
                +" Begin  "+Environment.NewLine
                +" Delete From FCurrentStock "+Environment.NewLine
                +" Where Qty = 0 and BinId = @InsertBinId and BarcodeId =@InsertBarcodeId "+Environment.NewLine
                +" End  "+Environment.NewLine
                +" end "+Environment.NewLine
                + " end";


            // When the transaction has no ledger rows, the EXISTS guard skips all the work.
            return query;
        }

        /// <summary>
        /// Reverses a transaction's effect on FCurrentStock. It must run while the ledger rows
        /// still exist, so before they are deleted. The sign rule is the reverse of saving: the sum
        /// is negated when InputQty is positive. For example, an input of 6 subtracts 6, and an
        /// output of 2 adds 2 back.
        /// </summary>
        public string SMUpdateFcurrentStockQueryInDelete(long transId)
        {
            // With no matching rows, @deleteMaxRowNo stays NULL. The WHILE test is then not true,
            // so the loop never runs and only the drop happens.
            string query = " select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO, "+Environment.NewLine
                +" TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId  "+Environment.NewLine
                +" Into #temp from dbo.FStockLedger "+Environment.NewLine
                + " where  TransId =" + transId.ToString() + "  "+Environment.NewLine
                +" declare @deleteRowNo int  "+Environment.NewLine
                +" set @deleteRowNo = 1;  "+Environment.NewLine
                +" declare @deleteMaxRowNo int  "+Environment.NewLine
                +" set @deleteMaxRowNo = (select top(1) TempRNo from #temp order by TempRNo desc)  "+Environment.NewLine
                +" while(@deleteRowNo <= @deleteMaxRowNo)  "+Environment.NewLine
                +" begin "+Environment.NewLine
                +" declare @BarcodeId bigint set @BarcodeId = (select BarcodeId from #temp where TempRNo = @deleteRowNo) "+Environment.NewLine
                +" declare @transId bigint set @transId = (select TransId from #temp where TempRNo = @deleteRowNo) "+Environment.NewLine
                +" declare @BinId bigint set @BinId = (select BinId from #temp where TempRNo = @deleteRowNo) "+Environment.NewLine
                +" declare @inputQty decimal(12,6) set @inputQty = (select InputQty from #temp where TempRNo = @deleteRowNo) "+Environment.NewLine
                +" declare @outputQty decimal(12,6) set @outputQty = (select OutputQty from #temp where TempRNo = @deleteRowNo) "+Environment.NewLine
                +" declare @finalQty decimal(12,6) set @finalQty = @inputQty + @outputQty; "+Environment.NewLine
                +" if(@inputQty > 0) "+Environment.NewLine
                +" Begin "+Environment.NewLine
                +" set @finalQty = -@finalQty;  "+Environment.NewLine
                +" End "+Environment.NewLine
                +" SElect Qty into #tempCurrentStock from dbo.FCurrentStock Where BarcodeId =@BarcodeId and BinId = @BinId "+Environment.NewLine
                +" if exists(select * from #tempCurrentStock) "+Environment.NewLine
                +" begin "+Environment.NewLine
                +" declare @currentStockQty decimal(12,6) "+Environment.NewLine
                +" set @currentStockQty = (SElect  Qty from #tempCurrentStock)   "+Environment.NewLine
                +" update dbo.FCurrentStock set Qty = @currentStockQty +  @finalQty "+Environment.NewLine
                +" Where BarcodeId =@BarcodeId and BinId = @BinId "+Environment.NewLine
                +" set @deleteRowNo =@deleteRowNo+1; "+Environment.NewLine
                +" drop table #tempCurrentStock "+Environment.NewLine
                +" end "+Environment.NewLine
                +" else "+Environment.NewLine
                +" begin  "+Environment.NewLine
                +" Insert into dbo.FCurrentStock (BarcodeId, Qty,BinId ) values (@BarcodeId,@finalQty,@BinId)   "+Environment.NewLine
                +" set @deleteRowNo =@deleteRowNo+1; "+Environment.NewLine
                +" drop table #tempCurrentStock  "+Environment.NewLine
                +" end    "+Environment.NewLine
                +" Begin  "+Environment.NewLine
                +" Delete From FCurrentStock "+Environment.NewLine
                +" Where Qty = 0 and BinId = @BinId and BarcodeId =@BarcodeId "+Environment.NewLine
                +" End  "+Environment.NewLine
                +" end "+Environment.NewLine
                +" drop table #temp";
            // Dropping #temp at the end lets another script that creates #temp, such as the
            // RNo-limited one, run later in the same session. The variable names declared here,
            // @deleteRowNo and @BarcodeId among them, are also declared by the RNo-limited script
            // and by the first pass of the edit script. None of these can share one batch with
            // this text. A pair with no stock row is inserted with the reversed amount, so
            // reversing an input of 6 there stores Qty -6.
            return query;
        }

        /// <summary>
        /// Same reversal as SMUpdateFcurrentStockQueryInDelete, limited to the ledger rows whose
        /// RNo is in the comma-separated list. This is what lets a subset of rows be recalculated
        /// again.
        /// </summary>
        public string SMFCurrentStockUpdationQueryWithRNo(long transId, string rno)
        {
            // Only pieces that parse as a long are kept. They are trimmed and joined with commas,
            // so " 1, 2,x" becomes "1,2". A null list is treated as an empty string.
            string safeRno = string.Join(",", (rno ?? string.Empty).Split(',').Select(r => r.Trim()).Where(r => { long n; return long.TryParse(r, out n); }));
            // The cleaned list is placed directly inside IN( ), so only numeric text reaches the
            // SQL from this argument.
            string query = " select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO, " + Environment.NewLine
            + " TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId  " + Environment.NewLine
            + " Into #temp from dbo.FStockLedger " + Environment.NewLine
            + " where  TransId =" + transId.ToString() + " and RNo IN( " + safeRno + " ) " + Environment.NewLine
            + " declare @deleteRowNo int  " + Environment.NewLine
            + " set @deleteRowNo = 1;  " + Environment.NewLine
            + " declare @deleteMaxRowNo int  " + Environment.NewLine
            + " set @deleteMaxRowNo = (select top(1) TempRNo from #temp order by TempRNo desc)  " + Environment.NewLine
            + " while(@deleteRowNo <= @deleteMaxRowNo)  " + Environment.NewLine
            + " begin " + Environment.NewLine
            + " declare @BarcodeId bigint set @BarcodeId = (select BarcodeId from #temp where TempRNo = @deleteRowNo) " + Environment.NewLine
            + " declare @transId bigint set @transId = (select TransId from #temp where TempRNo = @deleteRowNo) " + Environment.NewLine
            + " declare @BinId bigint set @BinId = (select BinId from #temp where TempRNo = @deleteRowNo) " + Environment.NewLine
            + " declare @inputQty decimal(12,6) set @inputQty = (select InputQty from #temp where TempRNo = @deleteRowNo) " + Environment.NewLine
            + " declare @outputQty decimal(12,6) set @outputQty = (select OutputQty from #temp where TempRNo = @deleteRowNo) " + Environment.NewLine
            + " declare @finalQty decimal(12,6) set @finalQty = @inputQty + @outputQty; " + Environment.NewLine
            + " if(@inputQty > 0) " + Environment.NewLine
            + " Begin " + Environment.NewLine
            + " set @finalQty = -@finalQty;  " + Environment.NewLine
            + " End " + Environment.NewLine
            + " SElect Qty into #tempCurrentStock from dbo.FCurrentStock Where BarcodeId =@BarcodeId and BinId = @BinId " + Environment.NewLine
            + " if exists(select * from #tempCurrentStock) " + Environment.NewLine
            + " begin " + Environment.NewLine
            + " declare @currentStockQty decimal(12,6) " + Environment.NewLine
            + " set @currentStockQty = (SElect  Qty from #tempCurrentStock)   " + Environment.NewLine
            + " update dbo.FCurrentStock set Qty = @currentStockQty +  @finalQty " + Environment.NewLine
            + " Where BarcodeId =@BarcodeId and BinId = @BinId " + Environment.NewLine
            + " set @deleteRowNo =@deleteRowNo+1; " + Environment.NewLine
            + " drop table #tempCurrentStock " + Environment.NewLine
            + " end " + Environment.NewLine
            + " else " + Environment.NewLine
            + " begin  " + Environment.NewLine
            + " Insert into dbo.FCurrentStock (BarcodeId, Qty,BinId ) values (@BarcodeId,@finalQty,@BinId)   " + Environment.NewLine
            + " set @deleteRowNo =@deleteRowNo+1; " + Environment.NewLine
            + " drop table #tempCurrentStock  " + Environment.NewLine
            + " end    " + Environment.NewLine
            + " Begin  " + Environment.NewLine
            + " Delete From FCurrentStock " + Environment.NewLine
            + " Where Qty = 0 and BinId = @BinId and BarcodeId =@BarcodeId " + Environment.NewLine
            + " End  " + Environment.NewLine
            + " end " + Environment.NewLine
            + " drop table #temp";
            // Given rno "3,5" and ledger rows with RNo 3, 5 and 7, only rows 3 and 5 are reversed,
            // and row 7 keeps its effect. A piece such as "-1" passes the filter because negative
            // numbers parse as longs. When no piece parses, the text holds RNo IN(  ), which SQL
            // Server does not accept, so the caller must pass at least one number. Repeated
            // numbers in the list do not repeat rows, because IN matches each ledger row once.
            return query;
        }

        /// <summary>
        /// Applies a held transaction's rows from dbo.SMHoldStock to FCurrentStock. It uses the
        /// same sign rule as saving: the amount is negated when OutputQty is positive. A held
        /// transaction therefore changes current stock just like a saved one.
        /// </summary>
        public string SMCurrentStockUpdationInHoldTransQuery(long transId)
        {
            // The first SELECT returns the held rows as a result set before any update runs.
            string query = " declare @transid bigint set @transid = " + transId.ToString() + Environment.NewLine
                + " select * into #tempStockLedger from dbo.SMHoldStock where TransId = @transid " + Environment.NewLine
                + " select * from dbo.#tempStockLedger" + Environment.NewLine
                + " if exists(select * from dbo.#tempStockLedger)" + Environment.NewLine
                + " begin" + Environment.NewLine
                + " select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO, " + Environment.NewLine
                + " TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId  " + Environment.NewLine
                + " Into #tempInsert from #tempStockLedger  " + Environment.NewLine
                + " declare @InsertRowNo int  " + Environment.NewLine
                + " set @InsertRowNo = 1;  " + Environment.NewLine
                + " declare @InsertMaxRowNo int  " + Environment.NewLine
                + " set @InsertMaxRowNo = (select top(1) TempRNo from #tempInsert order by TempRNo desc) " + Environment.NewLine
                + " while(@InsertRowNo <= @InsertMaxRowNo)  " + Environment.NewLine
                + " begin " + Environment.NewLine
                + " declare @InsertRNo bigint set @InsertRNo = (select RNo from #tempInsert where TempRNo = @InsertRowNo) " + Environment.NewLine
                + " declare @InsertBarcodeId bigint set @InsertBarcodeId = (select BarcodeId from #tempInsert where TempRNo = @InsertRowNo) " + Environment.NewLine
                + " declare @InserttransId bigint set @InserttransId = (select TransId from #tempInsert where TempRNo = @InsertRowNo) " + Environment.NewLine
                + " declare @InsertBinId bigint set @InsertBinId = (select BinId from #tempInsert where TempRNo = @InsertRowNo) " + Environment.NewLine
                + " declare @InsertinputQty decimal(12,6) set @InsertinputQty = (select InputQty from #tempInsert where TempRNo = @InsertRowNo) " + Environment.NewLine
                + " declare @InsertoutputQty decimal(12,6) set @InsertoutputQty = (select OutputQty from #tempInsert where TempRNo = @InsertRowNo)   " + Environment.NewLine
                + " declare @InsertfinalQty decimal(12,6) set @InsertfinalQty = @InsertinputQty + @InsertoutputQty; " + Environment.NewLine
                + " if(@InsertoutputQty > 0) " + Environment.NewLine
                + " Begin " + Environment.NewLine
                + " set @InsertfinalQty = -@InsertfinalQty;  " + Environment.NewLine
                + " End " + Environment.NewLine
                + " SElect Qty into #tempInsertCurrentStock from dbo.FCurrentStock Where BarcodeId = @InsertBarcodeId and BinId = @InsertBinId " + Environment.NewLine
                + " if exists(select * from #tempInsertCurrentStock) " + Environment.NewLine
                + " begin " + Environment.NewLine
                + " declare @InsertcurrentStockQty decimal(12,6) " + Environment.NewLine
                + " set @InsertcurrentStockQty = (SElect  Qty from #tempInsertCurrentStock)   " + Environment.NewLine
                + " update dbo.FCurrentStock set Qty = @InsertcurrentStockQty +  @InsertfinalQty " + Environment.NewLine
                + " Where BarcodeId =@InsertBarcodeId and BinId = @InsertBinId " + Environment.NewLine
                + " set @InsertRowNo =@InsertRowNo+1; " + Environment.NewLine
                + " drop table #tempInsertCurrentStock " + Environment.NewLine
                + " end " + Environment.NewLine
                + " else " + Environment.NewLine
                + " begin  " + Environment.NewLine
                + " Insert into dbo.FCurrentStock (BarcodeId, Qty,BinId ) values (@InsertBarcodeId,@InsertfinalQty,@InsertBinId)   " + Environment.NewLine
                + " set @InsertRowNo =@InsertRowNo+1; " + Environment.NewLine
                + " drop table #tempInsertCurrentStock " + Environment.NewLine
                + " end    " + Environment.NewLine
                + " Begin  " + Environment.NewLine
                + " Delete From FCurrentStock " + Environment.NewLine
                + " Where Qty = 0 and BinId = @InsertBinId and BarcodeId =@InsertBarcodeId " + Environment.NewLine
                + " End  " + Environment.NewLine
                + " end " + Environment.NewLine
                + " end";

            // #tempStockLedger stays in the session after this text runs. The save script and the
            // edit backup create the same name, so running one of them later in the same session
            // needs the table dropped first. For example, a held row with OutputQty 5 gives 5,
            // negated to -5, so a stock of 5 becomes 0 and the pair is deleted. With no held rows,
            // the EXISTS guard skips everything except the first SELECT, which then returns an
            // empty result set.
            return query;
        }

        /// <summary>
        /// Undoes a held transaction's effect using its rows in dbo.SMHoldStock. It must run before
        /// those rows are removed. The sum is negated when InputQty is positive, which is the
        /// reverse of SMCurrentStockUpdationInHoldTransQuery.
        /// </summary>
        public string SMUpdateFcurrentStockQueryInHoldTransDelete(long transId)
        {
            // Matches SMUpdateFcurrentStockQueryInDelete step for step but reads dbo.SMHoldStock
            // instead of FStockLedger. The id goes in as the digits from long.ToString. A held row
            // with InputQty 6 gives 6, negated to -6, and one with OutputQty 2 gives +2. For a row
            // that has only an input or only an output, applying and then reversing it therefore
            // returns the pair to its starting Qty. With no held rows, @deleteMaxRowNo is NULL,
            // the WHILE never runs, and only #temp is dropped.
            string query = " select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO, " + Environment.NewLine
                + " TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId  " + Environment.NewLine
                + " Into #temp from dbo.SMHoldStock " + Environment.NewLine
                + " where  TransId =" + transId.ToString() + "  " + Environment.NewLine
                + " declare @deleteRowNo int  " + Environment.NewLine
                + " set @deleteRowNo = 1;  " + Environment.NewLine
                + " declare @deleteMaxRowNo int  " + Environment.NewLine
                + " set @deleteMaxRowNo = (select top(1) TempRNo from #temp order by TempRNo desc)  " + Environment.NewLine
                + " while(@deleteRowNo <= @deleteMaxRowNo)  " + Environment.NewLine
                + " begin " + Environment.NewLine
                + " declare @BarcodeId bigint set @BarcodeId = (select BarcodeId from #temp where TempRNo = @deleteRowNo) " + Environment.NewLine
                + " declare @transId bigint set @transId = (select TransId from #temp where TempRNo = @deleteRowNo) " + Environment.NewLine
                + " declare @BinId bigint set @BinId = (select BinId from #temp where TempRNo = @deleteRowNo) " + Environment.NewLine
                + " declare @inputQty decimal(12,6) set @inputQty = (select InputQty from #temp where TempRNo = @deleteRowNo) " + Environment.NewLine
                + " declare @outputQty decimal(12,6) set @outputQty = (select OutputQty from #temp where TempRNo = @deleteRowNo) " + Environment.NewLine
                + " declare @finalQty decimal(12,6) set @finalQty = @inputQty + @outputQty; " + Environment.NewLine
                + " if(@inputQty > 0) " + Environment.NewLine
                + " Begin " + Environment.NewLine
                + " set @finalQty = -@finalQty;  " + Environment.NewLine
                + " End " + Environment.NewLine
                + " SElect Qty into #tempCurrentStock from dbo.FCurrentStock Where BarcodeId =@BarcodeId and BinId = @BinId " + Environment.NewLine
                + " if exists(select * from #tempCurrentStock) " + Environment.NewLine
                + " begin " + Environment.NewLine
                + " declare @currentStockQty decimal(12,6) " + Environment.NewLine
                + " set @currentStockQty = (SElect  Qty from #tempCurrentStock)   " + Environment.NewLine
                + " update dbo.FCurrentStock set Qty = @currentStockQty +  @finalQty " + Environment.NewLine
                + " Where BarcodeId =@BarcodeId and BinId = @BinId " + Environment.NewLine
                + " set @deleteRowNo =@deleteRowNo+1; " + Environment.NewLine
                + " drop table #tempCurrentStock " + Environment.NewLine
                + " end " + Environment.NewLine
                + " else " + Environment.NewLine
                + " begin  " + Environment.NewLine
                + " Insert into dbo.FCurrentStock (BarcodeId, Qty,BinId ) values (@BarcodeId,@finalQty,@BinId)   " + Environment.NewLine
                + " set @deleteRowNo =@deleteRowNo+1; " + Environment.NewLine
                + " drop table #tempCurrentStock  " + Environment.NewLine
                + " end    " + Environment.NewLine
                + " Begin  " + Environment.NewLine
                + " Delete From FCurrentStock " + Environment.NewLine
                + " Where Qty = 0 and BinId = @BinId and BarcodeId =@BarcodeId " + Environment.NewLine
                + " End  " + Environment.NewLine
                + " end " + Environment.NewLine
                + " drop table #temp";
            // A stock of 6 and a reversed amount of -6 update the pair to 0, and the DELETE then
            // removes it, so no zero row is left. #temp is dropped so the same session can build
            // it again.
            return query;
        }

        /// <summary>
        /// Loads the stored SMPurchaseRatesWisePLUUpdation query for this menu item and fills its
        /// @@#Name@@# placeholders. The returned text is the filled query and does not run here.
        /// </summary>
        public string PurchaseRatesWisePLUUpdationInPV(long transId,int menuItemId, long userId,GarlaRex.Rules.FTransDynamicData headerData)
        {
            // query holds the stored text with its markers. queryData holds the filled text, which
            // is empty when filling failed.
            string query, queryData;
            // The helper is created for this call only, and the class keeps no reference to it.
            var fq = new GetFusilQueiresHelper();
            // The enum member name is used as the lookup key, so renaming that member changes
            // which stored query is fetched.
            query = fq.GetLandevelQueriesData(TalleTor.LandevelEnums.CYRARELQueriesEnum.SMPurchaseRatesWisePLUUpdation.ToString(), menuItemId);
            // The same menuItemId picks the stored query and can also fill a @@#MenuItemId@@#
            // marker inside it. A null query makes Regex.Split throw ArgumentNullException, which
            // ReplaceValuesForQuery catches. The caller then gets an empty string and the user
            // sees a message box, and no exception is thrown.
            queryData = this.ReplaceValuesForQuery(query, transId, menuItemId, userId, headerData);
            // The filled text is handed back to run elsewhere. An empty result means either an
            // empty stored query or a failed fill, and the two cannot be told apart here.
            return queryData;
        }

        /// <summary>
        /// Replaces each @@#Name@@# placeholder in the query with a value. A value from headerData
        /// wins. Otherwise only TransId, MenuItemId and UserId are known. Any other name with no
        /// header value is replaced by an empty string. When no placeholder is present, the query
        /// comes back unchanged.
        /// </summary>
        private string ReplaceValuesForQuery(string query,long transId,int menuItemId,long userId,GarlaRex.Rules.FTransDynamicData headerData)
        {
            // Everything from the split to the last replacement sits inside this try. A failure at
            // any placeholder therefore throws away the replacements already made and ends in the
            // empty-string return.
            try
            {
                // "@@#" has no regex metacharacters, so this splits on the literal marker. For
                // example, "a @@#TransId@@# b" gives "a ", "TransId" and " b".
                string[] valuesMarkInQuery = System.Text.RegularExpressions.Regex.Split(query, "@@#");
                // Regex.Split returns the whole input as one element when no marker is present, so
                // this block is entered even for a query without placeholders. That single piece
                // is not wrapped in markers, so the loop changes nothing and the query comes back
                // as it was.
                if (valuesMarkInQuery != null && valuesMarkInQuery.Count() > 0)
                {
                    // Pieces alternate between SQL text and names when markers come in pairs.
                    // "x=@@#A@@# and y=@@#B@@#" splits into "x=", "A", " and y=", "B" and an empty
                    // last piece, and only "A" and "B" pass the wrapped check below.
                    for (int i = 0; i < valuesMarkInQuery.Count(); i++)
                    {
                        // Only pieces that appear wrapped in markers in the current text count as
                        // names. This skips the plain SQL between placeholders. It also skips
                        // names already replaced earlier in the loop, because Replace removes
                        // every occurrence at once.
                        if (query.Contains("@@#" + valuesMarkInQuery[i] + "@@#"))
                        {
                            // Starting empty means that a name known neither to headerData nor to
                            // the built-in list is dropped. "Id = @@#Foo@@#" becomes "Id =" once
                            // the replacement and Trim run.
                            string valueData = string.Empty;
                            // Stays null unless headerData holds a value for this name. While it
                            // is null, the built-in branch below is used.
                            TalleTor.LandevelDesigner.FTransValuesData tVData = null;
                            // When headerData is null, only TransId, MenuItemId and UserId can be
                            // filled, and every other name becomes empty.
                            if (headerData != null) tVData = headerData.GetValue(valuesMarkInQuery[i]);
                            // The header value takes priority. If headerData supplies TransId,
                            // that value is used and the transId argument is ignored for this
                            // marker.
                            if (tVData != null)
                            {
                                // A new formatting helper is created for each placeholder that
                                // headerData fills.
                                var helper = new GarlaRex.Helpers.FV2DesignerHelper();
                                // Header values are formatted by the designer helper according to
                                // their declared DataType before they go into the SQL.
                                valueData = helper.GetValueForFilling(tVData.DataType, tVData.TValue).ToString();
                                // Single quotes are doubled so a header value cannot end a quoted
                                // SQL literal.
                                if (valueData != null) valueData = valueData.Replace("'", "''");
                            }
                            else
                            {
                                // These built-in names are matched case-sensitively and only when
                                // headerData gives no value for them.
                                if (valuesMarkInQuery[i].Equals("TransId")) valueData = transId.ToString();
                                // Numbers go in unquoted, so the stored query must put
                                // @@#MenuItemId@@# where a numeric literal is expected. A
                                // menuItemId of 12 turns "= @@#MenuItemId@@#" into "= 12".
                                if (valuesMarkInQuery[i].Equals("MenuItemId")) valueData = menuItemId.ToString();
                                // The three checks are separate ifs, but a name can equal only one
                                // of them. With a userId of 42, "@@#UserId@@#" becomes "42".
                                if (valuesMarkInQuery[i].Equals("UserId")) valueData = userId.ToString();
                            }
                            // Replace swaps every occurrence. A name used twice, such as
                            // @@#TransId@@# in two WHERE clauses, is filled in both places when
                            // its first piece is reached, and its later piece no longer passes the
                            // Contains check.
                            if (valueData != null)
                            {
                                // Trim runs after each replacement, so leading and trailing
                                // whitespace of the whole query is removed as well.
                                query = query.Replace("@@#" + valuesMarkInQuery[i] + "@@#", valueData).Trim();
                            }
                        }
                    }
                    // Returns the filled query. When the query held no placeholder, this is the
                    // input unchanged and untrimmed, because Trim runs only after a replacement.
                    return query;
                }
            }
            catch (Exception ex)
            {
                // Any error is shown to the user in a message box instead of being thrown. The
                // caller then receives an empty string and must treat that as a failure.
                System.Windows.MessageBox.Show(ex.Message);
            }
            // Reached only after an exception, because a successful split always returns from
            // inside the block above.
            return string.Empty;
        }
       
    }
}
