using System;
using System.Collections.Generic;
using System.Linq;

namespace ZendaVan.BriroRen
{
    /// <summary>
    /// Builds T-SQL scripts that keep dbo.FCurrentStock (one Qty per BarcodeId and BinId) in step
    /// with dbo.FStockLedger and dbo.CYRARELHoldStock. Each method only returns script text, and the
    /// caller runs it. Adding a row uses in + out, negated when OutputQty &gt; 0: in 5, out 0 gives
    /// +5, and in 0, out 3 gives -3. Removing a row uses in + out, negated when InputQty &gt; 0: in
    /// 5 gives -5, and out 3 gives +3. After each adjustment, the FCurrentStock row for that
    /// barcode and bin is deleted if its Qty has reached 0.
    /// </summary>
    public class CYRARELCurrentStockHelper
    {
        public string CYRARELStockLedgerBackupBeforeEdit(long transId) 
        {
            // transId is a long, so ToString yields only digits and an optional minus sign in the
            // SQL text.
            string query = " declare @EditTransid bigint set @EditTransid= " + transId.ToString() + System.Environment.NewLine +
                           " select * into #tempStockLedger from dbo.FStockLedger where TransId =@EditTransid ";
            // @EditTransid is a T-SQL variable and only lives for one batch. So this text and the
            // edit script that reads it must be joined and sent as a single batch.
            // #tempStockLedger lives for the session.
            return query;
        }

        /// <summary>
        /// Edit script, to be appended to the backup text in the same batch. It runs six stages in
        /// a fixed order: bin moves, whole RNo removed, whole RNo added, PRNo added inside a kept
        /// RNo, PRNo removed inside a kept RNo, and kept rows. The first two split stages compare
        /// on RNo alone, so a line number that exists on both sides reaches only the later stages.
        /// For example, if the backup holds RNo 2 with PRNo 1, and the new ledger holds RNo 2 with
        /// PRNo 1 and PRNo 2, then PRNo 2 is handled by the added-barcode stage with the adding
        /// rule. PRNo 1 is handled in the kept-row stage.
        /// </summary>
        public string CYRARELCurrentStockUpdationQueryInEdit(long transId)
        {
            // Bin move: a ledger row whose BinId is not in the backup has its FCurrentStock row
            // re-keyed from the old bin to the new one, matched through EntityId. The quantity is
            // left as it is. In the removed-row stage, a row with in 5, out 0 gives a final
            // quantity of -5, taken back off that bin. In the added-row stage, a row with in 0,
            // out 3 gives -3. In the kept-row stage, the delta is (new in + new out) - (old in +
            // old out), negated when the old OutputQty > 0. For example, an old out of 3 changed
            // to 5 gives a delta of 2, applied as -2. Kept-row quantities only change when a
            // FCurrentStock row already exists and the product's IsSerialNoProduct is 0 or 6.
            // ISNULL makes an unmatched barcode count as 0.
            string query = " ------- Bin updation in fcurrentstock table-----------" + System.Environment.NewLine +
                           " select * into #tempBinRowData from dbo.FStockLedger where TransId = @EditTransid " + System.Environment.NewLine +
                           " and BinId not IN(select BinId from #tempStockLedger)" + System.Environment.NewLine +
                           " if exists(select * from #tempBinRowData)" + System.Environment.NewLine +
                           " begin" + System.Environment.NewLine +
                           " select ROW_NUMBER() over(order by EntityId) as TempRNo, EntityId as EntityId, dbo.VoucherSeriesNo(TransId) as VSNO, " + System.Environment.NewLine +
                           " TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId  " + System.Environment.NewLine +
                           " Into #Bintemp from #tempBinRowData  " + System.Environment.NewLine +
                           " declare @BindeleteRowNo int  " + System.Environment.NewLine +
                           " set @BindeleteRowNo = 1;  " + System.Environment.NewLine +
                           " declare @BindeleteMaxRowNo int  " + System.Environment.NewLine +
                           " set @BindeleteMaxRowNo = (select top(1) TempRNo from #Bintemp order by TempRNo desc)" + System.Environment.NewLine +
                           " while(@BindeleteRowNo <= @BindeleteMaxRowNo)  " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " declare @BinEntityId bigint set @BinEntityId = (select EntityId from #Bintemp where TempRNo = @BindeleteRowNo)  " + System.Environment.NewLine +
                           " declare @BinRNo bigint set @BinRNo = (select RNo from #Bintemp where TempRNo = @BindeleteRowNo)  " + System.Environment.NewLine +
                           " declare @BinPRNo bigint set @BinPRNo = (select PRNo from #Bintemp where TempRNo = @BindeleteRowNo)  " + System.Environment.NewLine +
                           " declare @BinBarcodeId bigint set @BinBarcodeId = (select BarcodeId from #Bintemp where TempRNo = @BindeleteRowNo)  " + System.Environment.NewLine +
                           " declare @BintransId bigint set @BintransId = (select TransId from #Bintemp where TempRNo = @BindeleteRowNo)  " + System.Environment.NewLine +
                           " declare @BinBinId bigint set @BinBinId = (select BinId from #Bintemp where TempRNo = @BindeleteRowNo)  " + System.Environment.NewLine +
                           " declare @BinoldBinId bigint set @BinoldBinId = (select BinId from #tempStockLedger where EntityId = @BinEntityId) " + System.Environment.NewLine +
                           " SElect Qty into #tempBinCurrentStock from dbo.FCurrentStock Where BarcodeId =@BinBarcodeId and BinId = @BinoldBinId  " + System.Environment.NewLine +
                           " if exists(select * from #tempBinCurrentStock)  " + System.Environment.NewLine +
                           " begin    " + System.Environment.NewLine +
                           " update dbo.FCurrentStock set BinId = @BinBinId " + System.Environment.NewLine +
                           " Where BarcodeId =@BinBarcodeId and BinId = @BinoldBinId  " + System.Environment.NewLine +
                           " end  " + System.Environment.NewLine +
                           " set @BindeleteRowNo =@BindeleteRowNo+1;  " + System.Environment.NewLine +
                           " drop table #tempBinCurrentStock  " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " else " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " drop table #tempBinRowData " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " -----Stock Updation in current stock table for Deleted Rows -------- " + System.Environment.NewLine +
                           " select * into #tempDeleteRowData from #tempStockLedger where RNo not in (select RNo from dbo.FStockLedger where TransId = @EditTransid)  " + System.Environment.NewLine +
                           " if exists(select * from dbo.#tempDeleteRowData) " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO,  " + System.Environment.NewLine +
                           " TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId   " + System.Environment.NewLine +
                           " Into #temp from #tempDeleteRowData   " + System.Environment.NewLine +
                           " declare @deleteRowNo int   " + System.Environment.NewLine +
                           " set @deleteRowNo = 1;   " + System.Environment.NewLine +
                           " declare @deleteMaxRowNo int   " + System.Environment.NewLine +
                           " set @deleteMaxRowNo = (select top(1) TempRNo from #temp order by TempRNo desc)   " + System.Environment.NewLine +
                           " while(@deleteRowNo <= @deleteMaxRowNo)   " + System.Environment.NewLine +
                           " begin  " + System.Environment.NewLine +
                           " declare @RNo bigint set @RNo = (select RNo from #temp where TempRNo = @deleteRowNo)  " + System.Environment.NewLine +
                           " declare @PRNo bigint set @PRNo = (select PRNo from #temp where TempRNo = @deleteRowNo)  " + System.Environment.NewLine +
                           " declare @BarcodeId bigint set @BarcodeId = (select BarcodeId from #temp where TempRNo = @deleteRowNo)  " + System.Environment.NewLine +
                           " declare @transId bigint set @transId = (select TransId from #temp where TempRNo = @deleteRowNo)  " + System.Environment.NewLine +
                           " declare @BinId bigint set @BinId = (select BinId from #temp where TempRNo = @deleteRowNo)  " + System.Environment.NewLine +
                           " declare @inputQty decimal(12,6) set @inputQty = (select InputQty from #temp where TempRNo = @deleteRowNo)  " + System.Environment.NewLine +
                           " declare @outputQty decimal(12,6) set @outputQty = (select OutputQty from #temp where TempRNo = @deleteRowNo)    " + System.Environment.NewLine +
                           " declare @finalQty decimal(12,6) set @finalQty = @inputQty + @outputQty;  " + System.Environment.NewLine +
                           " if(@inputQty > 0)  " + System.Environment.NewLine +
                           " Begin  " + System.Environment.NewLine +
                           " set @finalQty = -@finalQty;   " + System.Environment.NewLine +
                           " End  " + System.Environment.NewLine +
                           " SElect Qty into #tempCurrentStock from dbo.FCurrentStock Where BarcodeId =@BarcodeId and BinId = @BinId  " + System.Environment.NewLine +
                           " if exists(select * from #tempCurrentStock)  " + System.Environment.NewLine +
                           " begin  " + System.Environment.NewLine +
                           " declare @currentStockQty decimal(12,6)  " + System.Environment.NewLine +
                           " set @currentStockQty = (SElect  Qty from #tempCurrentStock)    " + System.Environment.NewLine +
                           " update dbo.FCurrentStock set Qty = @currentStockQty +  @finalQty  " + System.Environment.NewLine +
                           " Where BarcodeId =@BarcodeId and BinId = @BinId  " + System.Environment.NewLine +
                           " set @deleteRowNo =@deleteRowNo+1;  " + System.Environment.NewLine +
                           " drop table #tempCurrentStock  " + System.Environment.NewLine +
                           " end  " + System.Environment.NewLine +
                           " else " + System.Environment.NewLine +
                           " begin   " + System.Environment.NewLine +
                           " Insert into dbo.FCurrentStock (BarcodeId, Qty,BinId ) values (@BarcodeId,@finalQty,@BinId)    " + System.Environment.NewLine +
                           " set @deleteRowNo =@deleteRowNo+1;  " + System.Environment.NewLine +
                           " drop table #tempCurrentStock  " + System.Environment.NewLine +
                           " end     " + System.Environment.NewLine +
                           " Begin   " + System.Environment.NewLine +
                           " Delete From FCurrentStock  " + System.Environment.NewLine +
                           " Where Qty = 0 and BinId = @BinId and BarcodeId =@BarcodeId  " + System.Environment.NewLine +
                           " End   " + System.Environment.NewLine +
                           " end  " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " else " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " drop table #tempDeleteRowData  " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " -------Stock Updation in current stock table for newly Inserted Rows -------- " + System.Environment.NewLine +
                           " select * into #tempInsertRowData from dbo.FStockLedger where TransId =@EditTransid and  RNo not in (select RNo from #tempStockLedger)    " + System.Environment.NewLine +
                           " if exists(select * from dbo.#tempInsertRowData) " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO,  " + System.Environment.NewLine +
                           " TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId   " + System.Environment.NewLine +
                           " Into #tempInsert from #tempInsertRowData   " + System.Environment.NewLine +
                           " declare @InsertRowNo int   " + System.Environment.NewLine +
                           " set @InsertRowNo = 1;   " + System.Environment.NewLine +
                           " declare @InsertMaxRowNo int   " + System.Environment.NewLine +
                           " set @InsertMaxRowNo = (select top(1) TempRNo from #tempInsert order by TempRNo desc)   " + System.Environment.NewLine +
                           " while(@InsertRowNo <= @InsertMaxRowNo)   " + System.Environment.NewLine +
                           " begin  " + System.Environment.NewLine +
                           " declare @InsertRNo bigint set @InsertRNo = (select RNo from #tempInsert where TempRNo = @InsertRowNo)  " + System.Environment.NewLine +
                           " declare @InsertPRNo bigint set @InsertPRNo = (select PRNo from #tempInsert where TempRNo = @InsertRowNo)  " + System.Environment.NewLine +
                           " declare @InsertBarcodeId bigint set @InsertBarcodeId = (select BarcodeId from #tempInsert where TempRNo = @InsertRowNo)  " + System.Environment.NewLine +
                           " declare @InserttransId bigint set @InserttransId = (select TransId from #tempInsert where TempRNo = @InsertRowNo)  " + System.Environment.NewLine +
                           " declare @InsertBinId bigint set @InsertBinId = (select BinId from #tempInsert where TempRNo = @InsertRowNo)   " + System.Environment.NewLine +
                           " declare @InsertinputQty decimal(12,6) set @InsertinputQty = (select InputQty from #tempInsert where TempRNo = @InsertRowNo)  " + System.Environment.NewLine +
                           " declare @InsertoutputQty decimal(12,6) set @InsertoutputQty = (select OutputQty from #tempInsert where TempRNo = @InsertRowNo)    " + System.Environment.NewLine +
                           " declare @InsertfinalQty decimal(12,6) set @InsertfinalQty = @InsertinputQty + @InsertoutputQty;  " + System.Environment.NewLine +
                           " if(@InsertoutputQty > 0)  " + System.Environment.NewLine +
                           " Begin  " + System.Environment.NewLine +
                           " set @InsertfinalQty = -@InsertfinalQty;   " + System.Environment.NewLine +
                           " End  " + System.Environment.NewLine +
                           " SElect Qty into #tempInsertCurrentStock from dbo.FCurrentStock Where BarcodeId =@InsertBarcodeId and BinId = @InsertBinId  " + System.Environment.NewLine +
                           " if exists(select * from #tempInsertCurrentStock)  " + System.Environment.NewLine +
                           " begin  " + System.Environment.NewLine +
                           " declare @InsertcurrentStockQty decimal(12,6)  " + System.Environment.NewLine +
                           " set @InsertcurrentStockQty = (SElect  Qty from #tempInsertCurrentStock)    " + System.Environment.NewLine +
                           " update dbo.FCurrentStock set Qty = @InsertcurrentStockQty +  @InsertfinalQty  " + System.Environment.NewLine +
                           " Where BarcodeId =@InsertBarcodeId and BinId = @InsertBinId  " + System.Environment.NewLine +
                           " set @InsertRowNo =@InsertRowNo+1;  " + System.Environment.NewLine +
                           " drop table #tempInsertCurrentStock  " + System.Environment.NewLine +
                           " end  " + System.Environment.NewLine +
                           " else  " + System.Environment.NewLine +
                           " begin   " + System.Environment.NewLine +
                           " Insert into dbo.FCurrentStock (BarcodeId, Qty,BinId ) values (@InsertBarcodeId,@InsertfinalQty,@InsertBinId)    " + System.Environment.NewLine +
                           " set @InsertRowNo =@InsertRowNo+1;  " + System.Environment.NewLine +
                           " drop table #tempInsertCurrentStock  " + System.Environment.NewLine +
                           " end     " + System.Environment.NewLine +
                           " Begin   " + System.Environment.NewLine +
                           " Delete From FCurrentStock  " + System.Environment.NewLine +
                           " Where Qty = 0 and BinId = @InsertBinId and BarcodeId =@InsertBarcodeId  " + System.Environment.NewLine +
                           " End   " + System.Environment.NewLine +
                           " end  " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " else " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " drop table #tempInsertRowData " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " ----- insert new barcode in existed row  " + System.Environment.NewLine +
                           " select * into #tempUpdateBarcodesData from dbo.FStockLedger a where a.TransId =@EditTransid and  a.RNo in (select RNo from #tempStockLedger)    " + System.Environment.NewLine +
                           " and a.PRNo not in (select PRNo from #tempStockLedger b where a.RNo = b.RNo)    " + System.Environment.NewLine +
                           " -- select * from #tempUpdateBarcodesData " + System.Environment.NewLine +
                           " if exists(select * from dbo.#tempUpdateBarcodesData)    " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO,  " + System.Environment.NewLine +
                           " TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId   " + System.Environment.NewLine +
                           " Into #tempUpdateInsert from #tempUpdateBarcodesData   " + System.Environment.NewLine +
                           " declare @UInsertRowNo int   " + System.Environment.NewLine +
                           " set @UInsertRowNo = 1;   " + System.Environment.NewLine +
                           " declare @UInsertMaxRowNo int   " + System.Environment.NewLine +
                           " set @UInsertMaxRowNo = (select top(1) TempRNo from #tempUpdateInsert order by TempRNo desc) " + System.Environment.NewLine +
                           " while(@UInsertRowNo <= @UInsertMaxRowNo)   " + System.Environment.NewLine +
                           " begin  " + System.Environment.NewLine +
                           " declare @UInsertRNo bigint set @UInsertRNo = (select RNo from #tempUpdateInsert where TempRNo = @UInsertRowNo)  " + System.Environment.NewLine +
                           " declare @UInsertPRNo bigint set @UInsertPRNo = (select PRNo from #tempUpdateInsert where TempRNo = @UInsertRowNo)   " + System.Environment.NewLine +
                           " declare @UInsertBarcodeId bigint set @UInsertBarcodeId = (select BarcodeId from #tempUpdateInsert where TempRNo = @UInsertRowNo)  " + System.Environment.NewLine +
                           " declare @UInserttransId bigint set @UInserttransId = (select TransId from #tempUpdateInsert where TempRNo = @UInsertRowNo)  " + System.Environment.NewLine +
                           " declare @UInsertBinId bigint set @UInsertBinId = (select BinId from #tempUpdateInsert where TempRNo = @UInsertRowNo)  " + System.Environment.NewLine +
                           " declare @UInsertinputQty decimal(12,6) set @UInsertinputQty = (select InputQty from #tempUpdateInsert where TempRNo = @UInsertRowNo)  " + System.Environment.NewLine +
                           " declare @UInsertoutputQty decimal(12,6) set @UInsertoutputQty = (select OutputQty from #tempUpdateInsert where TempRNo = @UInsertRowNo)    " + System.Environment.NewLine +
                           " declare @UInsertfinalQty decimal(12,6) set @UInsertfinalQty = @UInsertinputQty + @UInsertoutputQty;  " + System.Environment.NewLine +
                           " if(@UInsertoutputQty > 0)  " + System.Environment.NewLine +
                           " Begin  " + System.Environment.NewLine +
                           " set @UInsertfinalQty = -@UInsertfinalQty;   " + System.Environment.NewLine +
                           " End  " + System.Environment.NewLine +
                           " SElect Qty into #tempUInsertCurrentStock from dbo.FCurrentStock Where BarcodeId =@UInsertBarcodeId and BinId = @UInsertBinId  " + System.Environment.NewLine +
                           " if exists(select * from #tempUInsertCurrentStock)  " + System.Environment.NewLine +
                           " begin  " + System.Environment.NewLine +
                           " declare @UInsertcurrentStockQty decimal(12,6)  " + System.Environment.NewLine +
                           " set @InsertcurrentStockQty = (SElect  Qty from #tempUInsertCurrentStock)    " + System.Environment.NewLine +
                           " update dbo.FCurrentStock set Qty = @InsertcurrentStockQty +  @UInsertfinalQty  " + System.Environment.NewLine +
                           " Where BarcodeId =@UInsertBarcodeId and BinId = @UInsertBinId  " + System.Environment.NewLine +
                           " set @UInsertRowNo =@UInsertRowNo+1;  " + System.Environment.NewLine +
                           " drop table #tempUInsertCurrentStock  " + System.Environment.NewLine +
                           " end  " + System.Environment.NewLine +
                           " else  " + System.Environment.NewLine +
                           " begin   " + System.Environment.NewLine +
                           " Insert into dbo.FCurrentStock (BarcodeId, Qty,BinId ) values (@UInsertBarcodeId,@UInsertfinalQty,@UInsertBinId)    " + System.Environment.NewLine +
                           " set @UInsertRowNo =@UInsertRowNo+1;  " + System.Environment.NewLine +
                           " drop table #tempUInsertCurrentStock  " + System.Environment.NewLine +
                           " end     " + System.Environment.NewLine +
                           " Begin   " + System.Environment.NewLine +
                           " Delete From FCurrentStock  " + System.Environment.NewLine +
                           " Where Qty = 0 and BinId = @UInsertBinId and BarcodeId =@UInsertBarcodeId  " + System.Environment.NewLine +
                           " End   " + System.Environment.NewLine +
                           " end  " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " else " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " drop table #tempUpdateBarcodesData " + System.Environment.NewLine +
                           " end  " + System.Environment.NewLine +
                           " -------Stock Updation in current stock table for Delete barcodes in existed rows-------- " + System.Environment.NewLine +
                           " select * into #tempDelBarcodesInRowData from #tempStockLedger a where TransId = @EditTransid  " + System.Environment.NewLine +
                           " and RNo in (select RNo from dbo.FStockLedger b where a.TransId = b.TransId)   " + System.Environment.NewLine +
                           " and a.PRNo not in (select PRNo from dbo.FStockLedger c where a.RNo = c.RNo and a.TransId = c.TransId)  " + System.Environment.NewLine +
                           " if exists(select * from dbo.#tempDelBarcodesInRowData) " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO,  " + System.Environment.NewLine +
                           " TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId   " + System.Environment.NewLine +
                           " Into #DBtemp from #tempDelBarcodesInRowData   " + System.Environment.NewLine +
                           " declare @deleteBarRowNo int   " + System.Environment.NewLine +
                           " set @deleteBarRowNo = 1;   " + System.Environment.NewLine +
                           " declare @deleteBarMaxRowNo int   " + System.Environment.NewLine +
                           " set @deleteBarMaxRowNo = (select top(1) TempRNo from #DBtemp order by TempRNo desc)   " + System.Environment.NewLine +
                           " while(@deleteBarRowNo <= @deleteBarMaxRowNo)   " + System.Environment.NewLine +
                           " begin  " + System.Environment.NewLine +
                           " declare @DBRNo bigint set @DBRNo = (select RNo from #DBtemp where TempRNo = @deleteBarRowNo)  " + System.Environment.NewLine +
                           " declare @DBPRNo bigint set @DBPRNo = (select PRNo from #DBtemp where TempRNo = @deleteBarRowNo)  " + System.Environment.NewLine +
                           " declare @DBBarcodeId bigint set @DBBarcodeId = (select BarcodeId from #DBtemp where TempRNo = @deleteBarRowNo)  " + System.Environment.NewLine +
                           " declare @DBtransId bigint set @DBtransId = (select TransId from #DBtemp where TempRNo = @deleteBarRowNo)  " + System.Environment.NewLine +
                           " declare @DBBinId bigint set @DBBinId = (select BinId from #DBtemp where TempRNo = @deleteBarRowNo)  " + System.Environment.NewLine +
                           " declare @DBinputQty decimal(12,6) set @DBinputQty = (select InputQty from #DBtemp where TempRNo = @deleteBarRowNo)  " + System.Environment.NewLine +
                           " declare @DBoutputQty decimal(12,6) set @DBoutputQty = (select OutputQty from #DBtemp where TempRNo = @deleteBarRowNo)    " + System.Environment.NewLine +
                           " declare @DBfinalQty decimal(12,6) set @DBfinalQty = @DBinputQty + @DBoutputQty;  " + System.Environment.NewLine +
                           " if(@DBinputQty > 0)  " + System.Environment.NewLine +
                           " Begin  " + System.Environment.NewLine +
                           " set @DBfinalQty = -@DBfinalQty;   " + System.Environment.NewLine +
                           " End  " + System.Environment.NewLine +
                           " SElect Qty into #DBtempCurrentStock from dbo.FCurrentStock Where BarcodeId =@DBBarcodeId and BinId = @DBBinId  " + System.Environment.NewLine +
                           " if exists(select * from #DBtempCurrentStock)  " + System.Environment.NewLine +
                           " begin  " + System.Environment.NewLine +
                           " declare @DBcurrentStockQty decimal(12,6)  " + System.Environment.NewLine +
                           " set @DBcurrentStockQty = (SElect  Qty from #DBtempCurrentStock)    " + System.Environment.NewLine +
                           " update dbo.FCurrentStock set Qty = @DBcurrentStockQty +  @DBfinalQty  " + System.Environment.NewLine +
                           " Where BarcodeId =@DBBarcodeId and BinId = @DBBinId  " + System.Environment.NewLine +
                           " set @deleteBarRowNo =@deleteBarRowNo +1;  " + System.Environment.NewLine +
                           " drop table #DBtempCurrentStock  " + System.Environment.NewLine +
                           " end  " + System.Environment.NewLine +
                           " else  " + System.Environment.NewLine +
                           " begin   " + System.Environment.NewLine +
                           " Insert into dbo.FCurrentStock (BarcodeId, Qty,BinId ) values (@DBBarcodeId,@DBfinalQty,@DBBinId)    " + System.Environment.NewLine +
                           " set @deleteBarRowNo =@deleteBarRowNo + 1;  " + System.Environment.NewLine +
                           " drop table #DBtempCurrentStock  " + System.Environment.NewLine +
                           " end     " + System.Environment.NewLine +
                           " Begin   " + System.Environment.NewLine +
                           " Delete From FCurrentStock  " + System.Environment.NewLine +
                           " Where Qty = 0 and BinId = @DBBinId and BarcodeId =@DBBarcodeId  " + System.Environment.NewLine +
                           " End   " + System.Environment.NewLine +
                           " end  " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " else " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " drop table #tempDelBarcodesInRowData  " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " -------- Existed rows normal product update qty in fcurrentstock------------- " + System.Environment.NewLine +
                           " select * into #tempUpdateDPRowData from #tempStockLedger where RNo in (select RNo from dbo.FStockLedger where TransId = @EditTransid)  " + System.Environment.NewLine +
                           " if exists(select * from #tempUpdateDPRowData) " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO,  " + System.Environment.NewLine +
                           " TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId   " + System.Environment.NewLine +
                           " Into #UDPtemp from #tempUpdateDPRowData   " + System.Environment.NewLine +
                           "  " + System.Environment.NewLine +
                           " declare @UDPdeleteRowNo int   " + System.Environment.NewLine +
                           " set @UDPdeleteRowNo = 1;   " + System.Environment.NewLine +
                           " declare @UDPdeleteMaxRowNo int   " + System.Environment.NewLine +
                           " set @UDPdeleteMaxRowNo = (select top(1) TempRNo from #UDPtemp order by TempRNo desc)   " + System.Environment.NewLine +
                           " while(@UDPdeleteRowNo <= @UDPdeleteMaxRowNo)   " + System.Environment.NewLine +
                           " begin  " + System.Environment.NewLine +
                           " declare @UDRNo bigint set @UDRNo = (select RNo from #UDPtemp where TempRNo = @UDPdeleteRowNo)  " + System.Environment.NewLine +
                           " declare @UDPPRNo bigint set @UDPPRNo = (select PRNo from #UDPtemp where TempRNo = @UDPdeleteRowNo)  " + System.Environment.NewLine +
                           " declare @UDPBarcodeId bigint set @UDPBarcodeId = (select BarcodeId from #UDPtemp where TempRNo = @UDPdeleteRowNo)  " + System.Environment.NewLine +
                           " declare @UDPtransId bigint set @UDPtransId = (select TransId from #UDPtemp where TempRNo = @UDPdeleteRowNo)  " + System.Environment.NewLine +
                           " declare @UDPBinId bigint set @UDPBinId = (select BinId from #UDPtemp where TempRNo = @UDPdeleteRowNo)   " + System.Environment.NewLine +
                           " declare @UDPinputQty decimal(12,6) set @UDPinputQty = (select InputQty from #UDPtemp where TempRNo = @UDPdeleteRowNo)  " + System.Environment.NewLine +
                           " declare @UDPoutputQty decimal(12,6) set @UDPoutputQty = (select OutputQty from #UDPtemp where TempRNo = @UDPdeleteRowNo)   " + System.Environment.NewLine +
                           " declare @UDPNewinputQty decimal(12,6) set @UDPNewinputQty = ISNULL((select InputQty from dbo.FStockLedger where TransId = @EditTransid  " + System.Environment.NewLine +
                           " and BarcodeId = @UDPBarcodeId and RNo = @UDRNo and PRNo = @UDPPRNo and BinId = @UDPBinId),@UDPinputQty)  " + System.Environment.NewLine +
                           " declare @UDPNewoutputQty decimal(12,6) set @UDPNewoutputQty = ISNULL((select OutputQty from dbo.FStockLedger where TransId = @EditTransid " + System.Environment.NewLine +
                           " and BarcodeId = @UDPBarcodeId and RNo = @UDRNo and PRNo = @UDPPRNo and BinId = @UDPBinId),@UDPoutputQty)  " + System.Environment.NewLine +
                           " SElect Qty into #tempUDPCurrentStock from dbo.FCurrentStock Where BarcodeId =@UDPBarcodeId and BinId = @UDPBinId  " + System.Environment.NewLine +
                           " if exists(select * from #tempUDPCurrentStock)  " + System.Environment.NewLine +
                           " begin    " + System.Environment.NewLine +
                           " Declare @isSerialNoProduct int  " + System.Environment.NewLine +
                           " set @isSerialNoProduct = ISNULL((select  IsSerialNoProduct from dbo.FBarcodeMst a " + System.Environment.NewLine +
                           " join dbo.MstBaseUnit b on a.ProductId = b.MstId " + System.Environment.NewLine +
                           " where BarcodeId = @UDPBarcodeId and IsNonInventory = 0),0) " + System.Environment.NewLine +
                           " declare @UDPfinalQty decimal(12,6) set @UDPfinalQty = (@UDPNewinputQty + @UDPNewoutputQty) -(@UDPinputQty + @UDPoutputQty);  " + System.Environment.NewLine +
                           " if(@UDPoutputQty > 0)  " + System.Environment.NewLine +
                           " Begin  " + System.Environment.NewLine +
                           " set @UDPfinalQty = -@UDPfinalQty;   " + System.Environment.NewLine +
                           " End  " + System.Environment.NewLine +
                           " if exists(select * from #tempUDPCurrentStock)  " + System.Environment.NewLine +
                           " begin  " + System.Environment.NewLine +
                           " declare @UDPcurrentStockQty decimal(12,6)  " + System.Environment.NewLine +
                           " set @UDPcurrentStockQty = (SElect  Qty from #tempUDPCurrentStock)    " + System.Environment.NewLine +
                           " if(@isSerialNoProduct=0 or @isSerialNoProduct=6) " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " update dbo.FCurrentStock set Qty  = @UDPcurrentStockQty+ @UDPfinalQty  " + System.Environment.NewLine +
                           " Where BarcodeId =@UDPBarcodeId and BinId =  @UDPBinId  " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " Begin   " + System.Environment.NewLine +
                           " Delete From FCurrentStock  " + System.Environment.NewLine +
                           " Where Qty = 0 and BinId = @UDPBinId and BarcodeId =@UDPBarcodeId  " + System.Environment.NewLine +
                           " End   " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " end  " + System.Environment.NewLine +
                           " set @UDPdeleteRowNo =@UDPdeleteRowNo+1;  " + System.Environment.NewLine +
                           " drop table #tempUDPCurrentStock  " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " else " + System.Environment.NewLine +
                           " begin	 " + System.Environment.NewLine +
                           " drop table #tempUpdateDPRowData " + System.Environment.NewLine +
                           " end  " + System.Environment.NewLine +
                           " drop table #tempStockLedger ";
            // The returned text drops #tempStockLedger, so no later script in the same session can
            // rely on the backup.
            return query;
        }

        /// <summary>
        /// Edit script with the same pre-conditions and the same first five stages as
        /// CYRARELCurrentStockUpdationQueryInEdit, but with no bin-move stage. Bin changes are handled
        /// in the last stage instead. It drops #tempStockLedger at the end.
        /// </summary>
        public string CYRARELCurrentStockUpdationQueryInEditNew(long transId)
        {
            // #temp1 holds the new ledger rows whose RNo and PRNo are both in the backup. #temp5
            // combines two sets. The first is the backup rows still present, with NewRow = 0. The
            // second is the new rows whose BinId differs from their backup row, with NewRow = 1. For NewRow
            // = 0, the new quantities default to 0 through ISNULL when the row is gone. The delta
            // rule is the same as in the kept-row stage. When the bin has no FCurrentStock row, a
            // nonzero delta is inserted as a new row. For NewRow = 1, an empty FCurrentStock row
            // is inserted first when the barcode and bin has none, so the update that follows has
            // a row to add to. If the delta is 0, which is what happens when the same row is read
            // from the new ledger on both sides, the row's own quantity is used. For example, in 4
            // moved to a new bin adds +4 there, and out 2 adds -2. This version has no
            // IsSerialNoProduct condition on the update.
            string query = " -----Stock Updation in current stock table for Deleted Rows -------- " + System.Environment.NewLine +
                           " select * into #tempDeleteRowData from #tempStockLedger where RNo not in (select RNo from dbo.FStockLedger where TransId = @EditTransid)  " + System.Environment.NewLine +
                           " if exists(select * from dbo.#tempDeleteRowData) " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO,  " + System.Environment.NewLine +
                           " TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId   " + System.Environment.NewLine +
                           " Into #temp from #tempDeleteRowData   " + System.Environment.NewLine +
                           " declare @deleteRowNo int   " + System.Environment.NewLine +
                           " set @deleteRowNo = 1;   " + System.Environment.NewLine +
                           " declare @deleteMaxRowNo int   " + System.Environment.NewLine +
                           " set @deleteMaxRowNo = (select top(1) TempRNo from #temp order by TempRNo desc)   " + System.Environment.NewLine +
                           " while(@deleteRowNo <= @deleteMaxRowNo)   " + System.Environment.NewLine +
                           " begin  " + System.Environment.NewLine +
                           " declare @RNo bigint set @RNo = (select RNo from #temp where TempRNo = @deleteRowNo)  " + System.Environment.NewLine +
                           " declare @PRNo bigint set @PRNo = (select PRNo from #temp where TempRNo = @deleteRowNo)  " + System.Environment.NewLine +
                           " declare @BarcodeId bigint set @BarcodeId = (select BarcodeId from #temp where TempRNo = @deleteRowNo)  " + System.Environment.NewLine +
                           " declare @transId bigint set @transId = (select TransId from #temp where TempRNo = @deleteRowNo)  " + System.Environment.NewLine +
                           " declare @BinId bigint set @BinId = (select BinId from #temp where TempRNo = @deleteRowNo)  " + System.Environment.NewLine +
                           " declare @inputQty decimal(12,6) set @inputQty = (select InputQty from #temp where TempRNo = @deleteRowNo)  " + System.Environment.NewLine +
                           " declare @outputQty decimal(12,6) set @outputQty = (select OutputQty from #temp where TempRNo = @deleteRowNo)    " + System.Environment.NewLine +
                           " declare @finalQty decimal(12,6) set @finalQty = @inputQty + @outputQty;  " + System.Environment.NewLine +
                           " if(@inputQty > 0)  " + System.Environment.NewLine +
                           " Begin  " + System.Environment.NewLine +
                           " set @finalQty = -@finalQty;   " + System.Environment.NewLine +
                           " End  " + System.Environment.NewLine +
                           " SElect Qty into #tempCurrentStock from dbo.FCurrentStock Where BarcodeId =@BarcodeId and BinId = @BinId  " + System.Environment.NewLine +
                           " if exists(select * from #tempCurrentStock)" + System.Environment.NewLine +
                           " begin  " + System.Environment.NewLine +
                           " declare @currentStockQty decimal(12,6)  " + System.Environment.NewLine +
                           " set @currentStockQty = (SElect  Qty from #tempCurrentStock)    " + System.Environment.NewLine +
                           " update dbo.FCurrentStock set Qty = @currentStockQty +  @finalQty  " + System.Environment.NewLine +
                           " Where BarcodeId =@BarcodeId and BinId = @BinId  " + System.Environment.NewLine +
                           " set @deleteRowNo =@deleteRowNo+1;  " + System.Environment.NewLine +
                           " drop table #tempCurrentStock  " + System.Environment.NewLine +
                           " end  " + System.Environment.NewLine +
                           " else " + System.Environment.NewLine +
                           " begin   " + System.Environment.NewLine +
                           " Insert into dbo.FCurrentStock (BarcodeId, Qty,BinId ) values (@BarcodeId,@finalQty,@BinId)  " + System.Environment.NewLine +
                           " set @deleteRowNo =@deleteRowNo+1;  " + System.Environment.NewLine +
                           " drop table #tempCurrentStock  " + System.Environment.NewLine +
                           " end     " + System.Environment.NewLine +
                           " Begin   " + System.Environment.NewLine +
                           " Delete From FCurrentStock  " + System.Environment.NewLine +
                           " Where Qty = 0 and BinId = @BinId and BarcodeId =@BarcodeId  " + System.Environment.NewLine +
                           " End   " + System.Environment.NewLine +
                           " end  " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " else " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " drop table #tempDeleteRowData  " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " -------Stock Updation in current stock table for newly Inserted Rows -------- " + System.Environment.NewLine +
                           " select * into #tempInsertRowData from dbo.FStockLedger where TransId =@EditTransid and  RNo not in (select RNo from #tempStockLedger)    " + System.Environment.NewLine +
                           " if exists(select * from dbo.#tempInsertRowData) " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO,  " + System.Environment.NewLine +
                           " TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId   " + System.Environment.NewLine +
                           " Into #tempInsert from #tempInsertRowData   " + System.Environment.NewLine +
                           " declare @InsertRowNo int   " + System.Environment.NewLine +
                           " set @InsertRowNo = 1;   " + System.Environment.NewLine +
                           " declare @InsertMaxRowNo int   " + System.Environment.NewLine +
                           " set @InsertMaxRowNo = (select top(1) TempRNo from #tempInsert order by TempRNo desc)   " + System.Environment.NewLine +
                           " while(@InsertRowNo <= @InsertMaxRowNo)   " + System.Environment.NewLine +
                           " begin  " + System.Environment.NewLine +
                           " declare @InsertRNo bigint set @InsertRNo = (select RNo from #tempInsert where TempRNo = @InsertRowNo)  " + System.Environment.NewLine +
                           " declare @InsertPRNo bigint set @InsertPRNo = (select PRNo from #tempInsert where TempRNo = @InsertRowNo)  " + System.Environment.NewLine +
                           " declare @InsertBarcodeId bigint set @InsertBarcodeId = (select BarcodeId from #tempInsert where TempRNo = @InsertRowNo)  " + System.Environment.NewLine +
                           " declare @InserttransId bigint set @InserttransId = (select TransId from #tempInsert where TempRNo = @InsertRowNo)  " + System.Environment.NewLine +
                           " declare @InsertBinId bigint set @InsertBinId = (select BinId from #tempInsert where TempRNo = @InsertRowNo)   " + System.Environment.NewLine +
                           " declare @InsertinputQty decimal(12,6) set @InsertinputQty = (select InputQty from #tempInsert where TempRNo = @InsertRowNo)  " + System.Environment.NewLine +
                           " declare @InsertoutputQty decimal(12,6) set @InsertoutputQty = (select OutputQty from #tempInsert where TempRNo = @InsertRowNo)    " + System.Environment.NewLine +
                           " declare @InsertfinalQty decimal(12,6) set @InsertfinalQty = @InsertinputQty + @InsertoutputQty;  " + System.Environment.NewLine +
                           " if(@InsertoutputQty > 0)  " + System.Environment.NewLine +
                           " Begin  " + System.Environment.NewLine +
                           " set @InsertfinalQty = -@InsertfinalQty;   " + System.Environment.NewLine +
                           " End  " + System.Environment.NewLine +
                           " SElect Qty into #tempInsertCurrentStock from dbo.FCurrentStock Where BarcodeId =@InsertBarcodeId and BinId = @InsertBinId  " + System.Environment.NewLine +
                           " if exists(select * from #tempInsertCurrentStock)  " + System.Environment.NewLine +
                           " begin  " + System.Environment.NewLine +
                           " declare @InsertcurrentStockQty decimal(12,6)  " + System.Environment.NewLine +
                           " set @InsertcurrentStockQty = (SElect  Qty from #tempInsertCurrentStock)    " + System.Environment.NewLine +
                           " update dbo.FCurrentStock set Qty = @InsertcurrentStockQty +  @InsertfinalQty  " + System.Environment.NewLine +
                           " Where BarcodeId =@InsertBarcodeId and BinId = @InsertBinId  " + System.Environment.NewLine +
                           " set @InsertRowNo =@InsertRowNo+1;  " + System.Environment.NewLine +
                           " drop table #tempInsertCurrentStock  " + System.Environment.NewLine +
                           " end  " + System.Environment.NewLine +
                           " else  " + System.Environment.NewLine +
                           " begin   " + System.Environment.NewLine +
                           " Insert into dbo.FCurrentStock (BarcodeId, Qty,BinId ) values (@InsertBarcodeId,@InsertfinalQty,@InsertBinId)    " + System.Environment.NewLine +
                           " set @InsertRowNo =@InsertRowNo+1;  " + System.Environment.NewLine +
                           " drop table #tempInsertCurrentStock  " + System.Environment.NewLine +
                           " end     " + System.Environment.NewLine +
                           " Begin   " + System.Environment.NewLine +
                           " Delete From FCurrentStock  " + System.Environment.NewLine +
                           " Where Qty = 0 and BinId = @InsertBinId and BarcodeId =@InsertBarcodeId  " + System.Environment.NewLine +
                           " End   " + System.Environment.NewLine +
                           " end  " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " else " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " drop table #tempInsertRowData " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " ----- insert new barcode in existed row  " + System.Environment.NewLine +
                           " select * into #tempUpdateBarcodesData from dbo.FStockLedger a where a.TransId =@EditTransid and  a.RNo in (select RNo from #tempStockLedger)    " + System.Environment.NewLine +
                           " and a.PRNo not in (select PRNo from #tempStockLedger b where a.RNo = b.RNo)    " + System.Environment.NewLine +
                           " -- select * from #tempUpdateBarcodesData " + System.Environment.NewLine +
                           " if exists(select * from dbo.#tempUpdateBarcodesData)    " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO,  " + System.Environment.NewLine +
                           " TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId   " + System.Environment.NewLine +
                           " Into #tempUpdateInsert from #tempUpdateBarcodesData   " + System.Environment.NewLine +
                           " declare @UInsertRowNo int   " + System.Environment.NewLine +
                           " set @UInsertRowNo = 1;   " + System.Environment.NewLine +
                           " declare @UInsertMaxRowNo int   " + System.Environment.NewLine +
                           " set @UInsertMaxRowNo = (select top(1) TempRNo from #tempUpdateInsert order by TempRNo desc) " + System.Environment.NewLine +
                           " while(@UInsertRowNo <= @UInsertMaxRowNo)   " + System.Environment.NewLine +
                           " begin  " + System.Environment.NewLine +
                           " declare @UInsertRNo bigint set @UInsertRNo = (select RNo from #tempUpdateInsert where TempRNo = @UInsertRowNo)  " + System.Environment.NewLine +
                           " declare @UInsertPRNo bigint set @UInsertPRNo = (select PRNo from #tempUpdateInsert where TempRNo = @UInsertRowNo)   " + System.Environment.NewLine +
                           " declare @UInsertBarcodeId bigint set @UInsertBarcodeId = (select BarcodeId from #tempUpdateInsert where TempRNo = @UInsertRowNo)  " + System.Environment.NewLine +
                           " declare @UInserttransId bigint set @UInserttransId = (select TransId from #tempUpdateInsert where TempRNo = @UInsertRowNo)  " + System.Environment.NewLine +
                           " declare @UInsertBinId bigint set @UInsertBinId = (select BinId from #tempUpdateInsert where TempRNo = @UInsertRowNo)  " + System.Environment.NewLine +
                           " declare @UInsertinputQty decimal(12,6) set @UInsertinputQty = (select InputQty from #tempUpdateInsert where TempRNo = @UInsertRowNo)  " + System.Environment.NewLine +
                           " declare @UInsertoutputQty decimal(12,6) set @UInsertoutputQty = (select OutputQty from #tempUpdateInsert where TempRNo = @UInsertRowNo)    " + System.Environment.NewLine +
                           " declare @UInsertfinalQty decimal(12,6) set @UInsertfinalQty = @UInsertinputQty + @UInsertoutputQty;  " + System.Environment.NewLine +
                           " if(@UInsertoutputQty > 0)  " + System.Environment.NewLine +
                           " Begin  " + System.Environment.NewLine +
                           " set @UInsertfinalQty = -@UInsertfinalQty;   " + System.Environment.NewLine +
                           " End  " + System.Environment.NewLine +
                           " SElect Qty into #tempUInsertCurrentStock from dbo.FCurrentStock Where BarcodeId =@UInsertBarcodeId and BinId = @UInsertBinId  " + System.Environment.NewLine +
                           " if exists(select * from #tempUInsertCurrentStock)  " + System.Environment.NewLine +
                           " begin  " + System.Environment.NewLine +
                           " declare @UInsertcurrentStockQty decimal(12,6)  " + System.Environment.NewLine +
                           " set @InsertcurrentStockQty = (SElect  Qty from #tempUInsertCurrentStock)    " + System.Environment.NewLine +
                           " update dbo.FCurrentStock set Qty = @InsertcurrentStockQty +  @UInsertfinalQty  " + System.Environment.NewLine +
                           " Where BarcodeId =@UInsertBarcodeId and BinId = @UInsertBinId  " + System.Environment.NewLine +
                           " set @UInsertRowNo =@UInsertRowNo+1;  " + System.Environment.NewLine +
                           " drop table #tempUInsertCurrentStock  " + System.Environment.NewLine +
                           " end  " + System.Environment.NewLine +
                           " else  " + System.Environment.NewLine +
                           " begin   " + System.Environment.NewLine +
                           " Insert into dbo.FCurrentStock (BarcodeId, Qty,BinId ) values (@UInsertBarcodeId,@UInsertfinalQty,@UInsertBinId)    " + System.Environment.NewLine +
                           " set @UInsertRowNo =@UInsertRowNo+1;  " + System.Environment.NewLine +
                           " drop table #tempUInsertCurrentStock  " + System.Environment.NewLine +
                           " end     " + System.Environment.NewLine +
                           " Begin   " + System.Environment.NewLine +
                           " Delete From FCurrentStock  " + System.Environment.NewLine +
                           " Where Qty = 0 and BinId = @UInsertBinId and BarcodeId =@UInsertBarcodeId  " + System.Environment.NewLine +
                           " End   " + System.Environment.NewLine +
                           " end  " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " else " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " drop table #tempUpdateBarcodesData " + System.Environment.NewLine +
                           " end  " + System.Environment.NewLine +
                           " -------Stock Updation in current stock table for Delete barcodes in existed rows-------- " + System.Environment.NewLine +
                           " select * into #tempDelBarcodesInRowData from #tempStockLedger a where TransId = @EditTransid  " + System.Environment.NewLine +
                           " and RNo in (select RNo from dbo.FStockLedger b where a.TransId = b.TransId)   " + System.Environment.NewLine +
                           " and a.PRNo not in (select PRNo from dbo.FStockLedger c where a.RNo = c.RNo and a.TransId = c.TransId)  " + System.Environment.NewLine +
                           " if exists(select * from dbo.#tempDelBarcodesInRowData) " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO,  " + System.Environment.NewLine +
                           " TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId   " + System.Environment.NewLine +
                           " Into #DBtemp from #tempDelBarcodesInRowData   " + System.Environment.NewLine +
                           " declare @deleteBarRowNo int   " + System.Environment.NewLine +
                           " set @deleteBarRowNo = 1;   " + System.Environment.NewLine +
                           " declare @deleteBarMaxRowNo int   " + System.Environment.NewLine +
                           " set @deleteBarMaxRowNo = (select top(1) TempRNo from #DBtemp order by TempRNo desc)   " + System.Environment.NewLine +
                           " while(@deleteBarRowNo <= @deleteBarMaxRowNo)   " + System.Environment.NewLine +
                           " begin  " + System.Environment.NewLine +
                           " declare @DBRNo bigint set @DBRNo = (select RNo from #DBtemp where TempRNo = @deleteBarRowNo)  " + System.Environment.NewLine +
                           " declare @DBPRNo bigint set @DBPRNo = (select PRNo from #DBtemp where TempRNo = @deleteBarRowNo)  " + System.Environment.NewLine +
                           " declare @DBBarcodeId bigint set @DBBarcodeId = (select BarcodeId from #DBtemp where TempRNo = @deleteBarRowNo)  " + System.Environment.NewLine +
                           " declare @DBtransId bigint set @DBtransId = (select TransId from #DBtemp where TempRNo = @deleteBarRowNo)  " + System.Environment.NewLine +
                           " declare @DBBinId bigint set @DBBinId = (select BinId from #DBtemp where TempRNo = @deleteBarRowNo)  " + System.Environment.NewLine +
                           " declare @DBinputQty decimal(12,6) set @DBinputQty = (select InputQty from #DBtemp where TempRNo = @deleteBarRowNo)  " + System.Environment.NewLine +
                           " declare @DBoutputQty decimal(12,6) set @DBoutputQty = (select OutputQty from #DBtemp where TempRNo = @deleteBarRowNo)    " + System.Environment.NewLine +
                           " declare @DBfinalQty decimal(12,6) set @DBfinalQty = @DBinputQty + @DBoutputQty;  " + System.Environment.NewLine +
                           " if(@DBinputQty > 0)  " + System.Environment.NewLine +
                           " Begin  " + System.Environment.NewLine +
                           " set @DBfinalQty = -@DBfinalQty;   " + System.Environment.NewLine +
                           " End  " + System.Environment.NewLine +
                           " SElect Qty into #DBtempCurrentStock from dbo.FCurrentStock Where BarcodeId =@DBBarcodeId and BinId = @DBBinId  " + System.Environment.NewLine +
                           " if exists(select * from #DBtempCurrentStock)  " + System.Environment.NewLine +
                           " begin  " + System.Environment.NewLine +
                           " declare @DBcurrentStockQty decimal(12,6)  " + System.Environment.NewLine +
                           " set @DBcurrentStockQty = (SElect  Qty from #DBtempCurrentStock)    " + System.Environment.NewLine +
                           " update dbo.FCurrentStock set Qty = @DBcurrentStockQty +  @DBfinalQty  " + System.Environment.NewLine +
                           " Where BarcodeId =@DBBarcodeId and BinId = @DBBinId  " + System.Environment.NewLine +
                           " set @deleteBarRowNo =@deleteBarRowNo +1;  " + System.Environment.NewLine +
                           " drop table #DBtempCurrentStock  " + System.Environment.NewLine +
                           " end  " + System.Environment.NewLine +
                           " else  " + System.Environment.NewLine +
                           " begin   " + System.Environment.NewLine +
                           " Insert into dbo.FCurrentStock (BarcodeId, Qty,BinId ) values (@DBBarcodeId,@DBfinalQty,@DBBinId)" + System.Environment.NewLine +
                           " set @deleteBarRowNo =@deleteBarRowNo + 1;  " + System.Environment.NewLine +
                           " drop table #DBtempCurrentStock  " + System.Environment.NewLine +
                           " end     " + System.Environment.NewLine +
                           " Begin   " + System.Environment.NewLine +
                           " Delete From FCurrentStock  " + System.Environment.NewLine +
                           " Where Qty = 0 and BinId = @DBBinId and BarcodeId =@DBBarcodeId  " + System.Environment.NewLine +
                           " End   "+ System.Environment.NewLine +
                           " end  "+ System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " else " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " drop table #tempDelBarcodesInRowData  " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " -------- Existed rows normal product update qty in fcurrentstock------------- " + System.Environment.NewLine +
                           " select * into #temp1 from dbo.FStockLedger where TransId =@EditTransid and RNo in (select RNo from #tempStockLedger where TransId = @EditTransid) "+ System.Environment.NewLine +
                           " and PRNo in(select PRNo from #tempStockLedger where TransId = @EditTransid) " + System.Environment.NewLine +
                           " select *,0 as NewRow into #temp5 from dbo.#tempStockLedger a "+
                           " where RNo in (select RNo from dbo.FStockLedger where TransId = @EditTransid) "+ System.Environment.NewLine +
                           " and PRNo in(select PRNo from dbo.FStockLedger c where c.TransId = @EditTransid and c.RNo = a.RNo) " + System.Environment.NewLine +

                           " union all  " + System.Environment.NewLine +
                           " select *,1 as NewRow from dbo.#temp1 t where BinId not in (select BinId from dbo.#tempStockLedger b where b.RNo = t.RNo and b.PRNo = t.PRNo) and exists(select * from dbo.#tempStockLedger b where b.RNo = t.RNo and b.PRNo = t.PRNo) "+ System.Environment.NewLine +
                           " select * into #tempUpdateDPRowData from #temp5 where NewRow = 0 "+System.Environment.NewLine+

                           " if exists(select * from #tempUpdateDPRowData)  "+ System.Environment.NewLine +
                           " begin  " + System.Environment.NewLine +
                           " select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO,   " + System.Environment.NewLine +
                           " TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId    " + System.Environment.NewLine +
                           " Into #UDPtemp from #tempUpdateDPRowData    " + System.Environment.NewLine +
                           " declare @UDPdeleteRowNo int    " + System.Environment.NewLine +
                           " set @UDPdeleteRowNo = 1;    " + System.Environment.NewLine +
                           " declare @UDPdeleteMaxRowNo int    " + System.Environment.NewLine +
                           " set @UDPdeleteMaxRowNo = (select top(1) TempRNo from #UDPtemp order by TempRNo desc)    " + System.Environment.NewLine +
                           " while(@UDPdeleteRowNo <= @UDPdeleteMaxRowNo)    " + System.Environment.NewLine +
                           " begin   " + System.Environment.NewLine +
                           " declare @UDRNo bigint set @UDRNo = (select RNo from #UDPtemp where TempRNo = @UDPdeleteRowNo)   " + System.Environment.NewLine +
                           " declare @UDPPRNo bigint set @UDPPRNo = (select PRNo from #UDPtemp where TempRNo = @UDPdeleteRowNo)   " + System.Environment.NewLine +
                           " declare @UDPBarcodeId bigint set @UDPBarcodeId = (select BarcodeId from #UDPtemp where TempRNo = @UDPdeleteRowNo)   " + System.Environment.NewLine +
                           " declare @UDPtransId bigint set @UDPtransId = (select TransId from #UDPtemp where TempRNo = @UDPdeleteRowNo)   " + System.Environment.NewLine +
                           " declare @UDPBinId bigint set @UDPBinId = (select BinId from #UDPtemp where TempRNo = @UDPdeleteRowNo)    " + System.Environment.NewLine +
                           " declare @UDPinputQty decimal(12,6) set @UDPinputQty = (select InputQty from #UDPtemp where TempRNo = @UDPdeleteRowNo)   " + System.Environment.NewLine +
                           " declare @UDPoutputQty decimal(12,6) set @UDPoutputQty = (select OutputQty from #UDPtemp where TempRNo = @UDPdeleteRowNo)    " + System.Environment.NewLine +
                           " declare @UDPNewinputQty decimal(12,6) set @UDPNewinputQty =ISNULL( (select InputQty from dbo.FStockLedger where TransId = @EditTransid   " + System.Environment.NewLine +
                           " and BarcodeId = @UDPBarcodeId and RNo = @UDRNo and PRNo = @UDPPRNo and BinId = @UDPBinId),0)   " + System.Environment.NewLine +
                           " declare @UDPNewoutputQty decimal(12,6) set @UDPNewoutputQty = ISNULL((select OutputQty from dbo.FStockLedger where TransId = @EditTransid  " + System.Environment.NewLine +
                           " and BarcodeId = @UDPBarcodeId and RNo = @UDRNo and PRNo = @UDPPRNo and BinId = @UDPBinId),0)   " + System.Environment.NewLine +
                           " SElect Qty into #tempUDPCurrentStock from dbo.FCurrentStock Where BarcodeId =@UDPBarcodeId and BinId = @UDPBinId   " + System.Environment.NewLine +
                           " if exists(select * from #tempUDPCurrentStock)   " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " Declare @isSerialNoProduct int   " + System.Environment.NewLine +
                           " set @isSerialNoProduct = ISNULL((select  IsSerialNoProduct from dbo.FBarcodeMst a  " + System.Environment.NewLine +
                           " join dbo.MstBaseUnit b on a.ProductId = b.MstId  " + System.Environment.NewLine +
                           " where BarcodeId = @UDPBarcodeId and IsNonInventory = 0),0)  " + System.Environment.NewLine +
                           " declare @UDPfinalQty decimal(12,6) set @UDPfinalQty = (@UDPNewinputQty + @UDPNewoutputQty) -(@UDPinputQty + @UDPoutputQty);   " + System.Environment.NewLine +
                           " if(@UDPoutputQty > 0)   " + System.Environment.NewLine +
                           " Begin   " + System.Environment.NewLine +
                           " set @UDPfinalQty = -@UDPfinalQty;    " + System.Environment.NewLine +
                           " End   " + System.Environment.NewLine +
                           " if exists(select * from #tempUDPCurrentStock)   " + System.Environment.NewLine +
                           " begin   " + System.Environment.NewLine +
                           " declare @UDPcurrentStockQty decimal(12,6)   " + System.Environment.NewLine +
                           " set @UDPcurrentStockQty = (SElect  Qty from #tempUDPCurrentStock)     " + System.Environment.NewLine +
                           " begin  " + System.Environment.NewLine +
                           " update dbo.FCurrentStock set Qty  = @UDPcurrentStockQty+ @UDPfinalQty   " + System.Environment.NewLine +
                           " Where BarcodeId =@UDPBarcodeId and BinId =  @UDPBinId   " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " Begin " + System.Environment.NewLine +
                           " Delete From FCurrentStock   " + System.Environment.NewLine +
                           " Where Qty = 0 and BinId = @UDPBinId and BarcodeId =@UDPBarcodeId   " + System.Environment.NewLine +
                           " End " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " else " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " declare @UDPfinalQty5 decimal(12,6) set @UDPfinalQty5 = (@UDPNewinputQty + @UDPNewoutputQty) -(@UDPinputQty + @UDPoutputQty);  " + System.Environment.NewLine +
                           " if(@UDPoutputQty > 0)  " + System.Environment.NewLine +
                           " Begin  " + System.Environment.NewLine +
                           " set @UDPfinalQty5 = -@UDPfinalQty5;  " + System.Environment.NewLine +
                           " End  " + System.Environment.NewLine +
                           " if(@UDPfinalQty5 != 0) " + System.Environment.NewLine +
                           " Begin " + System.Environment.NewLine +
                           " insert into dbo.FCurrentStock (BarcodeId,BinId,Qty) values (@UDPBarcodeId,@UDPBinId,@UDPfinalQty5) " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " set @UDPdeleteRowNo =@UDPdeleteRowNo+1;   " + System.Environment.NewLine +
                           " drop table #tempUDPCurrentStock   " + System.Environment.NewLine +
                           " end   " + System.Environment.NewLine +
                           " end  " + System.Environment.NewLine +
                           " else  " + System.Environment.NewLine +
                           " begin	  " + System.Environment.NewLine +
                           " drop table #tempUpdateDPRowData  " + System.Environment.NewLine +
                           " end   " + System.Environment.NewLine +
                           " select * into #tempUpdateDPRowData1 from #temp5 where NewRow = 1 " + System.Environment.NewLine +
                           " if exists(select * from #tempUpdateDPRowData1)  " + System.Environment.NewLine +
                           " begin  " + System.Environment.NewLine +
                           " select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO,   " + System.Environment.NewLine +
                           " TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId    " + System.Environment.NewLine +
                           " Into #UDPtemp1 from #tempUpdateDPRowData1    " + System.Environment.NewLine +
                           " declare @UDPdeleteRowNo1 int    " + System.Environment.NewLine +
                           " set @UDPdeleteRowNo1 = 1;    " + System.Environment.NewLine +
                           " declare @UDPdeleteMaxRowNo1 int    " + System.Environment.NewLine +
                           " set @UDPdeleteMaxRowNo1 = (select top(1) TempRNo from #UDPtemp1 order by TempRNo desc)    " + System.Environment.NewLine +
                           " while(@UDPdeleteRowNo1 <= @UDPdeleteMaxRowNo1)    " + System.Environment.NewLine +
                           " begin   " + System.Environment.NewLine +
                           " declare @UDRNo1 bigint set @UDRNo1 = (select RNo from #UDPtemp1 where TempRNo = @UDPdeleteRowNo1)   " + System.Environment.NewLine +
                           " declare @UDPPRNo1 bigint set @UDPPRNo1 = (select PRNo from #UDPtemp1 where TempRNo = @UDPdeleteRowNo1)   " + System.Environment.NewLine +
                           " declare @UDPBarcodeId1 bigint set @UDPBarcodeId1 = (select BarcodeId from #UDPtemp1 where TempRNo = @UDPdeleteRowNo1)   " + System.Environment.NewLine +
                           " declare @UDPtransId1 bigint set @UDPtransId1 = (select TransId from #UDPtemp1 where TempRNo = @UDPdeleteRowNo1)   " + System.Environment.NewLine +
                           " declare @UDPBinId1 bigint set @UDPBinId1 = (select BinId from #UDPtemp1 where TempRNo = @UDPdeleteRowNo1)   " + System.Environment.NewLine +
                           " declare @UDPinputQty1 decimal(12,6) set @UDPinputQty1 = (select InputQty from #UDPtemp1 where TempRNo = @UDPdeleteRowNo1)  " + System.Environment.NewLine +
                           " declare @UDPoutputQty1 decimal(12,6) set @UDPoutputQty1 = (select OutputQty from #UDPtemp1 where TempRNo = @UDPdeleteRowNo1)   " + System.Environment.NewLine +
                           " declare @UDPNewinputQty1 decimal(12,6) set @UDPNewinputQty1 = ISNULL((select InputQty from dbo.FStockLedger where TransId = @EditTransid  " + System.Environment.NewLine +
                           " and BarcodeId = @UDPBarcodeId1 and RNo = @UDRNo1 and PRNo = @UDPPRNo1 and BinId = @UDPBinId1),0)  " + System.Environment.NewLine +
                           " declare @UDPNewoutputQty1 decimal(12,6) set @UDPNewoutputQty1 = ISNULL((select OutputQty from dbo.FStockLedger where TransId = @EditTransid " + System.Environment.NewLine +
                           " and BarcodeId = @UDPBarcodeId1 and RNo = @UDRNo1 and PRNo = @UDPPRNo1 and BinId = @UDPBinId1) ,0) " + System.Environment.NewLine +
                           " if not exists( SElect Qty from dbo.FCurrentStock Where BarcodeId =@UDPBarcodeId1 and BinId = @UDPBinId1) " + System.Environment.NewLine +
                           " begin" + System.Environment.NewLine +
                           " insert into dbo.FCurrentStock (BarcodeId,BinId) values	(@UDPBarcodeId1,@UDPBinId1) " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " SElect Qty into #tempUDPCurrentStock1 from dbo.FCurrentStock Where BarcodeId =@UDPBarcodeId1 and BinId = @UDPBinId1  " + System.Environment.NewLine +
                           " if exists(select * from #tempUDPCurrentStock1)  " + System.Environment.NewLine +
                           " begin    " + System.Environment.NewLine +
                           " Declare @isSerialNoProduct1 int  " + System.Environment.NewLine +
                           " set @isSerialNoProduct1 = ISNULL((select  IsSerialNoProduct from dbo.FBarcodeMst a " + System.Environment.NewLine +
                           " join dbo.MstBaseUnit b on a.ProductId = b.MstId " + System.Environment.NewLine +
                           " where BarcodeId = @UDPBarcodeId1 and IsNonInventory = 0),0) " + System.Environment.NewLine +
                           " declare @UDPfinalQty1 decimal(12,6) set @UDPfinalQty1 = (@UDPNewinputQty1 + @UDPNewoutputQty1) -(@UDPinputQty1 + @UDPoutputQty1);  " + System.Environment.NewLine +
                           " if( @UDPfinalQty1 =0) " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " if(@UDPoutputQty1 > 0)" + System.Environment.NewLine +
                           " begin" + System.Environment.NewLine +
                           " set @UDPfinalQty1 = -@UDPoutputQty1;" + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " else " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " set @UDPfinalQty1 = @UDPinputQty1;" + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " else " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " if(@UDPoutputQty1 > 0)  " + System.Environment.NewLine +
                           " Begin  " + System.Environment.NewLine +
                           " set @UDPfinalQty1 = -@UDPfinalQty1;   " + System.Environment.NewLine +
                           " End  " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " if exists(select * from #tempUDPCurrentStock1)  " + System.Environment.NewLine +
                           " begin  " + System.Environment.NewLine +
                           " declare @UDPcurrentStockQty1 decimal(12,6)  " + System.Environment.NewLine +
                           " set @UDPcurrentStockQty1 = (SElect  Qty from #tempUDPCurrentStock1)    " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " update dbo.FCurrentStock set Qty  = @UDPcurrentStockQty1+ @UDPfinalQty1  " + System.Environment.NewLine +
                           " Where BarcodeId =@UDPBarcodeId1 and BinId =  @UDPBinId1  " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " Begin   " + System.Environment.NewLine +
                           " Delete From FCurrentStock  " + System.Environment.NewLine +
                           " Where Qty = 0 and BinId = @UDPBinId1 and BarcodeId =@UDPBarcodeId1  " + System.Environment.NewLine +
                           " End   " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " end  " + System.Environment.NewLine +
                           " set @UDPdeleteRowNo1 =@UDPdeleteRowNo1+1;  " + System.Environment.NewLine +
                           " drop table #tempUDPCurrentStock1  " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " else " + System.Environment.NewLine +
                           " begin	 " + System.Environment.NewLine +
                           " drop table #tempUpdateDPRowData1 "+ System.Environment.NewLine +
                           " end   drop table #tempStockLedger ";
            // The returned text ends by dropping #tempStockLedger.
            return query;
        }


        /// <summary>
        /// Save script. It copies the transaction's ledger rows into #tempStockLedger and adds each
        /// one to FCurrentStock using the adding rule. It has to run after the ledger rows are
        /// written. It also returns the copied rows as a result set before the updates. It does not
        /// drop #tempStockLedger, so running it twice in one session fails when SELECT INTO tries
        /// to create the table again.
        /// </summary>
        public string RGFFCurrentStockUpdationQuery(long transId)
        {
            // @transid is declared here, so this script cannot share a batch with another script
            // that declares it.
            string query = " declare @transid bigint set @transid= " + transId.ToString() + System.Environment.NewLine +
                           " select * into #tempStockLedger from dbo.FStockLedger where TransId =@transid " + System.Environment.NewLine +
                           " select * from dbo.#tempStockLedger" + System.Environment.NewLine +
                           " if exists(select * from dbo.#tempStockLedger)" + System.Environment.NewLine +
                           " begin" + System.Environment.NewLine +
                           " select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO, " + System.Environment.NewLine +
                           " TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId  " + System.Environment.NewLine +
                           " Into #tempInsert from #tempStockLedger  " + System.Environment.NewLine +
                           " declare @InsertRowNo int  " + System.Environment.NewLine +
                           " set @InsertRowNo = 1;  " + System.Environment.NewLine +
                           " declare @InsertMaxRowNo int  " + System.Environment.NewLine +
                           " set @InsertMaxRowNo = (select top(1) TempRNo from #tempInsert order by TempRNo desc)  " + System.Environment.NewLine +
                           " while(@InsertRowNo <= @InsertMaxRowNo)  " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " declare @InsertRNo bigint set @InsertRNo = (select RNo from #tempInsert where TempRNo = @InsertRowNo) " + System.Environment.NewLine +
                           " declare @InsertBarcodeId bigint set @InsertBarcodeId = (select BarcodeId from #tempInsert where TempRNo = @InsertRowNo) " + System.Environment.NewLine +
                           " declare @InserttransId bigint set @InserttransId = (select TransId from #tempInsert where TempRNo = @InsertRowNo) " + System.Environment.NewLine +
                           " declare @InsertBinId bigint set @InsertBinId = (select BinId from #tempInsert where TempRNo = @InsertRowNo) " + System.Environment.NewLine +
                           " declare @InsertinputQty decimal(12,6) set @InsertinputQty = (select InputQty from #tempInsert where TempRNo = @InsertRowNo) " + System.Environment.NewLine +
                           " declare @InsertoutputQty decimal(12,6) set @InsertoutputQty = (select OutputQty from #tempInsert where TempRNo = @InsertRowNo)   " + System.Environment.NewLine +
                           " declare @InsertfinalQty decimal(12,6) set @InsertfinalQty = @InsertinputQty + @InsertoutputQty; " + System.Environment.NewLine +
                           " if(@InsertoutputQty > 0) " + System.Environment.NewLine +
                           " Begin " + System.Environment.NewLine +
                           " set @InsertfinalQty = -@InsertfinalQty;  " + System.Environment.NewLine +
                           " End " + System.Environment.NewLine +
                           " SElect Qty into #tempInsertCurrentStock from dbo.FCurrentStock Where BarcodeId =@InsertBarcodeId and BinId = @InsertBinId " + System.Environment.NewLine +
                           " if exists(select * from #tempInsertCurrentStock) " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " declare @InsertcurrentStockQty decimal(12,6) " + System.Environment.NewLine +
                           " set @InsertcurrentStockQty = (SElect  Qty from #tempInsertCurrentStock)   " + System.Environment.NewLine +
                           " update dbo.FCurrentStock set Qty = @InsertcurrentStockQty +  @InsertfinalQty " + System.Environment.NewLine +
                           " Where BarcodeId =@InsertBarcodeId and BinId = @InsertBinId " + System.Environment.NewLine +
                           " set @InsertRowNo =@InsertRowNo+1; " + System.Environment.NewLine +
                           " drop table #tempInsertCurrentStock " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " else " + System.Environment.NewLine +
                           " begin  " + System.Environment.NewLine +
                           " Insert into dbo.FCurrentStock (BarcodeId, Qty,BinId ) values (@InsertBarcodeId,@InsertfinalQty,@InsertBinId)   " + System.Environment.NewLine +
                           " set @InsertRowNo =@InsertRowNo+1; " + System.Environment.NewLine +
                           " drop table #tempInsertCurrentStock " + System.Environment.NewLine +
                           " end    " + System.Environment.NewLine +
                           " Begin  " + System.Environment.NewLine +
                           " Delete From FCurrentStock " + System.Environment.NewLine +
                           " Where Qty = 0 and BinId = @InsertBinId and BarcodeId =@InsertBarcodeId " + System.Environment.NewLine +
                           " End  " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " end";
            // When the transaction has no ledger rows, the IF skips everything and FCurrentStock
            // is left unchanged.
            return query;


        }

        /// <summary>
        /// Delete script. It reverses every ledger row of the transaction using the removing rule.
        /// It reads dbo.FStockLedger, so it has to run before those rows are deleted. With no rows,
        /// the maximum row number is NULL and the loop does not run.
        /// </summary>
        public string CYRARELUpdateFcurrentStockQueryInDelete(long transId)
        {
            // Declares @deleteRowNo, @BarcodeId and other variables, so it cannot be joined into
            // one batch with a script that declares the same names.
            string query = " select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO, " + System.Environment.NewLine +
                           " TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId  " + System.Environment.NewLine +
                           " Into #temp from dbo.FStockLedger " + System.Environment.NewLine +
                           " where  TransId =" + transId.ToString() + "  " + System.Environment.NewLine +

                           " declare @deleteRowNo int  " + System.Environment.NewLine +
                           " set @deleteRowNo = 1;  " + System.Environment.NewLine +
                           " declare @deleteMaxRowNo int  " + System.Environment.NewLine +
                           " set @deleteMaxRowNo = (select top(1) TempRNo from #temp order by TempRNo desc)  " + System.Environment.NewLine +
                           " while(@deleteRowNo <= @deleteMaxRowNo)  " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " declare @BarcodeId bigint set @BarcodeId = (select BarcodeId from #temp where TempRNo = @deleteRowNo) " + System.Environment.NewLine +
                           " declare @transId bigint set @transId = (select TransId from #temp where TempRNo = @deleteRowNo) " + System.Environment.NewLine +
                           " declare @BinId bigint set @BinId = (select BinId from #temp where TempRNo = @deleteRowNo) " + System.Environment.NewLine +
                           " declare @inputQty decimal(12,6) set @inputQty = (select InputQty from #temp where TempRNo = @deleteRowNo) " + System.Environment.NewLine +
                           " declare @outputQty decimal(12,6) set @outputQty = (select OutputQty from #temp where TempRNo = @deleteRowNo) " + System.Environment.NewLine +
                           " declare @finalQty decimal(12,6) set @finalQty = @inputQty + @outputQty; " + System.Environment.NewLine +
                           " if(@inputQty > 0) " + System.Environment.NewLine +
                           " Begin " + System.Environment.NewLine +
                           " set @finalQty = -@finalQty;  " + System.Environment.NewLine +
                           " End " + System.Environment.NewLine +
                           " SElect Qty into #tempCurrentStock from dbo.FCurrentStock Where BarcodeId =@BarcodeId and BinId = @BinId " + System.Environment.NewLine +
                           " if exists(select * from #tempCurrentStock) " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " declare @currentStockQty decimal(12,6) " + System.Environment.NewLine +
                           " set @currentStockQty = (SElect  Qty from #tempCurrentStock)   " + System.Environment.NewLine +
                           " update dbo.FCurrentStock set Qty = @currentStockQty +  @finalQty " + System.Environment.NewLine +
                           " Where BarcodeId =@BarcodeId and BinId = @BinId " + System.Environment.NewLine +
                           " set @deleteRowNo =@deleteRowNo+1; " + System.Environment.NewLine +
                           " drop table #tempCurrentStock " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " else " + System.Environment.NewLine +
                           " begin  " + System.Environment.NewLine +
                           " Insert into dbo.FCurrentStock (BarcodeId, Qty,BinId ) values (@BarcodeId,@finalQty,@BinId)   " + System.Environment.NewLine +
                           " set @deleteRowNo =@deleteRowNo+1; " + System.Environment.NewLine +
                           " drop table #tempCurrentStock  " + System.Environment.NewLine +
                           " end    " + System.Environment.NewLine +
                           " Begin  " + System.Environment.NewLine +
                           " Delete From FCurrentStock " + System.Environment.NewLine +
                           " Where Qty = 0 and BinId = @BinId and BarcodeId =@BarcodeId " + System.Environment.NewLine +
                           " End  " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " drop table #temp"; 
            // Only #temp is dropped here, because the loop drops #tempCurrentStock on each pass.
            return query;
        }

        /// <summary>
        /// Same reversal as CYRARELUpdateFcurrentStockQueryInDelete, limited to the ledger rows whose
        /// RNo is in rno. rno is a comma-separated list, and it is cleaned by ToNumberList before
        /// it is placed in the IN list.
        /// </summary>
        public string RGFFCurrentStockUpdationQueryWithRNo(long transId , string rno)
        {
            // Only integers that survive ToNumberList reach the IN( ) text.
            string query = " select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO, " + System.Environment.NewLine +
                           " TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId  " + System.Environment.NewLine +
                           " Into #temp from dbo.FStockLedger " + System.Environment.NewLine +
                           " where  TransId =" + transId.ToString() + " and RNo IN( " + ToNumberList(rno) + " ) " + System.Environment.NewLine +

                           " declare @deleteRowNo int  " + System.Environment.NewLine +
                           " set @deleteRowNo = 1;  " + System.Environment.NewLine +
                           " declare @deleteMaxRowNo int  " + System.Environment.NewLine +
                           " set @deleteMaxRowNo = (select top(1) TempRNo from #temp order by TempRNo desc)  " + System.Environment.NewLine +
                           " while(@deleteRowNo <= @deleteMaxRowNo)  " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " declare @BarcodeId bigint set @BarcodeId = (select BarcodeId from #temp where TempRNo = @deleteRowNo) " + System.Environment.NewLine +
                           " declare @transId bigint set @transId = (select TransId from #temp where TempRNo = @deleteRowNo) " + System.Environment.NewLine +
                           " declare @BinId bigint set @BinId = (select BinId from #temp where TempRNo = @deleteRowNo) " + System.Environment.NewLine +
                           " declare @inputQty decimal(12,6) set @inputQty = (select InputQty from #temp where TempRNo = @deleteRowNo) " + System.Environment.NewLine +
                           " declare @outputQty decimal(12,6) set @outputQty = (select OutputQty from #temp where TempRNo = @deleteRowNo) " + System.Environment.NewLine +
                           " declare @finalQty decimal(12,6) set @finalQty = @inputQty + @outputQty; " + System.Environment.NewLine +
                           " if(@inputQty > 0) " + System.Environment.NewLine +
                           " Begin " + System.Environment.NewLine +
                           " set @finalQty = -@finalQty;  " + System.Environment.NewLine +
                           " End " + System.Environment.NewLine +
                           " SElect Qty into #tempCurrentStock from dbo.FCurrentStock Where BarcodeId =@BarcodeId and BinId = @BinId " + System.Environment.NewLine +
                           " if exists(select * from #tempCurrentStock) " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " declare @currentStockQty decimal(12,6) " + System.Environment.NewLine +
                           " set @currentStockQty = (SElect  Qty from #tempCurrentStock)   " + System.Environment.NewLine +
                           " update dbo.FCurrentStock set Qty = @currentStockQty +  @finalQty " + System.Environment.NewLine +
                           " Where BarcodeId =@BarcodeId and BinId = @BinId " + System.Environment.NewLine +
                           " set @deleteRowNo =@deleteRowNo+1; " + System.Environment.NewLine +
                           " drop table #tempCurrentStock " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " else " + System.Environment.NewLine +
                           " begin  " + System.Environment.NewLine +
                           " Insert into dbo.FCurrentStock (BarcodeId, Qty,BinId ) values (@BarcodeId,@finalQty,@BinId)   " + System.Environment.NewLine +
                           " set @deleteRowNo =@deleteRowNo+1; " + System.Environment.NewLine +
                           " drop table #tempCurrentStock  " + System.Environment.NewLine +
                           " end    " + System.Environment.NewLine +
                           " Begin  " + System.Environment.NewLine +
                           " Delete From FCurrentStock " + System.Environment.NewLine +
                           " Where Qty = 0 and BinId = @BinId and BarcodeId =@BarcodeId " + System.Environment.NewLine +
                           " End  " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " drop table #temp";
            // Only #temp is dropped here, because the loop drops #tempCurrentStock on each pass.
            return query;
        }

        /// <summary>
        /// Turns a comma-separated list into a comma-separated list of integers. Spaces and single
        /// quotes around each part are removed, and parts that do not parse as long are dropped.
        /// For example, "'12', 7 ,x" becomes "12,7".
        /// </summary>
        private static string ToNumberList(string list)
        {
            // A null or empty input is returned unchanged.
            if (string.IsNullOrEmpty(list))
            {
                // Reached for null or an empty string. Whatever is returned here is concatenated
                // straight into IN( ), so the query then has no values in its list. The same
                // happens with a non-empty input in which no part parses, such as "x,y", because
                // that gives an empty join. Callers therefore need to supply at least one numeric
                // RNo for the reversal script to be usable.
                return list;
            }
            // number only receives the TryParse output; its value is never read.
            long number;
            // Trimming runs as space, then quote, then space again, so " ' 5 ' " becomes "5".
            IEnumerable<string> numbers = list.Split(',')
                                              .Select(part => part.Trim().Trim('\'').Trim())
                                              .Where(part => long.TryParse(part, out number));
            // Order and duplicates are kept as they were in the input.
            return string.Join(",", numbers);
        }

        /// <summary>
        /// Hold-save script: the same adding pass as the save script, but it reads the held rows in
        /// dbo.CYRARELHoldStock instead of the ledger. It therefore has to run after those rows are
        /// written. It first returns the copied rows as a result set. It leaves #tempStockLedger
        /// and #tempInsert in place, under the same names the save and backup scripts create, so
        /// only one of them can run per session. Example: a held row with in 0 and out 2 on bin 7,
        /// where the stock row already has Qty 2, gives a delta of -2. Qty becomes 0, and that
        /// stock row is deleted.
        /// </summary>
        public string RGFFCurrentStockUpdationInHoldTransQuery(long transId)
        {
            // transId is a long, so only digits and an optional minus sign reach the SQL text.
            string query = " declare @transid bigint set @transid= " + transId.ToString() + System.Environment.NewLine +
                           " select * into #tempStockLedger from dbo.CYRARELHoldStock where TransId =@transid " + System.Environment.NewLine +
                           " select * from dbo.#tempStockLedger" + System.Environment.NewLine +
                           " if exists(select * from dbo.#tempStockLedger)" + System.Environment.NewLine +
                           " begin" + System.Environment.NewLine +
                           " select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO, " + System.Environment.NewLine +
                           " TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId  " + System.Environment.NewLine +
                           " Into #tempInsert from #tempStockLedger  " + System.Environment.NewLine +
                           " declare @InsertRowNo int  " + System.Environment.NewLine +
                           " set @InsertRowNo = 1;  " + System.Environment.NewLine +
                           " declare @InsertMaxRowNo int  " + System.Environment.NewLine +
                           " set @InsertMaxRowNo = (select top(1) TempRNo from #tempInsert order by TempRNo desc)  " + System.Environment.NewLine +
                           " while(@InsertRowNo <= @InsertMaxRowNo)  " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " declare @InsertRNo bigint set @InsertRNo = (select RNo from #tempInsert where TempRNo = @InsertRowNo) " + System.Environment.NewLine +
                           " declare @InsertBarcodeId bigint set @InsertBarcodeId = (select BarcodeId from #tempInsert where TempRNo = @InsertRowNo) " + System.Environment.NewLine +
                           " declare @InserttransId bigint set @InserttransId = (select TransId from #tempInsert where TempRNo = @InsertRowNo) " + System.Environment.NewLine +
                           " declare @InsertBinId bigint set @InsertBinId = (select BinId from #tempInsert where TempRNo = @InsertRowNo) " + System.Environment.NewLine +
                           " declare @InsertinputQty decimal(12,6) set @InsertinputQty = (select InputQty from #tempInsert where TempRNo = @InsertRowNo) " + System.Environment.NewLine +
                           " declare @InsertoutputQty decimal(12,6) set @InsertoutputQty = (select OutputQty from #tempInsert where TempRNo = @InsertRowNo)   " + System.Environment.NewLine +
                           " declare @InsertfinalQty decimal(12,6) set @InsertfinalQty = @InsertinputQty + @InsertoutputQty; " + System.Environment.NewLine +
                           " if(@InsertoutputQty > 0) " + System.Environment.NewLine +
                           " Begin " + System.Environment.NewLine +
                           " set @InsertfinalQty = -@InsertfinalQty;  " + System.Environment.NewLine +
                           " End " + System.Environment.NewLine +
                           " SElect Qty into #tempInsertCurrentStock from dbo.FCurrentStock Where BarcodeId =@InsertBarcodeId and BinId = @InsertBinId " + System.Environment.NewLine +
                           " if exists(select * from #tempInsertCurrentStock) " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " declare @InsertcurrentStockQty decimal(12,6) " + System.Environment.NewLine +
                           " set @InsertcurrentStockQty = (SElect  Qty from #tempInsertCurrentStock)   " + System.Environment.NewLine +
                           " update dbo.FCurrentStock set Qty = @InsertcurrentStockQty +  @InsertfinalQty " + System.Environment.NewLine +
                           " Where BarcodeId =@InsertBarcodeId and BinId = @InsertBinId " + System.Environment.NewLine +
                           " set @InsertRowNo =@InsertRowNo+1; " + System.Environment.NewLine +
                           " drop table #tempInsertCurrentStock " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " else " + System.Environment.NewLine +
                           " begin  " + System.Environment.NewLine +
                           " Insert into dbo.FCurrentStock (BarcodeId, Qty,BinId ) values (@InsertBarcodeId,@InsertfinalQty,@InsertBinId)   " + System.Environment.NewLine +
                           " set @InsertRowNo =@InsertRowNo+1; " + System.Environment.NewLine +
                           " drop table #tempInsertCurrentStock " + System.Environment.NewLine +
                           " end    " + System.Environment.NewLine +
                           " Begin  " + System.Environment.NewLine +
                           " Delete From FCurrentStock " + System.Environment.NewLine +
                           " Where Qty = 0 and BinId = @InsertBinId and BarcodeId =@InsertBarcodeId " + System.Environment.NewLine +
                           " End  " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " end";
            // When the transaction has no held rows, the IF skips everything.
            return query;
        }

        /// <summary>
        /// Reverses the held rows of the transaction from dbo.CYRARELHoldStock using the removing rule.
        /// It has to run before those held rows are deleted.
        /// </summary>
        public string CYRARELUpdateFcurrentStockQueryInHoldTransDelete(long transId)
        {
            // With no held rows for transId, the loop's upper bound is NULL and nothing changes.
            string query = " select ROW_NUMBER() over(order by EntityId) as TempRNo, dbo.VoucherSeriesNo(TransId) as VSNO, " + System.Environment.NewLine +
                           " TransId as TransId, RNo as RNo, PRNo as PRNo, BarcodeId,InputQty,OutputQty,BinId  " + System.Environment.NewLine +
                           " Into #temp from dbo.CYRARELHoldStock " + System.Environment.NewLine +
                           " where  TransId =" + transId.ToString() + "  " + System.Environment.NewLine +

                           " declare @deleteRowNo int  " + System.Environment.NewLine +
                           " set @deleteRowNo = 1;  " + System.Environment.NewLine +
                           " declare @deleteMaxRowNo int  " + System.Environment.NewLine +
                           " set @deleteMaxRowNo = (select top(1) TempRNo from #temp order by TempRNo desc)  " + System.Environment.NewLine +
                           " while(@deleteRowNo <= @deleteMaxRowNo)  " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " declare @BarcodeId bigint set @BarcodeId = (select BarcodeId from #temp where TempRNo = @deleteRowNo) " + System.Environment.NewLine +
                           " declare @transId bigint set @transId = (select TransId from #temp where TempRNo = @deleteRowNo) " + System.Environment.NewLine +
                           " declare @BinId bigint set @BinId = (select BinId from #temp where TempRNo = @deleteRowNo) " + System.Environment.NewLine +
                           " declare @inputQty decimal(12,6) set @inputQty = (select InputQty from #temp where TempRNo = @deleteRowNo) " + System.Environment.NewLine +
                           " declare @outputQty decimal(12,6) set @outputQty = (select OutputQty from #temp where TempRNo = @deleteRowNo) " + System.Environment.NewLine +
                           " declare @finalQty decimal(12,6) set @finalQty = @inputQty + @outputQty; " + System.Environment.NewLine +
                           " if(@inputQty > 0) " + System.Environment.NewLine +
                           " Begin " + System.Environment.NewLine +
                           " set @finalQty = -@finalQty;  " + System.Environment.NewLine +
                           " End " + System.Environment.NewLine +
                           " SElect Qty into #tempCurrentStock from dbo.FCurrentStock Where BarcodeId =@BarcodeId and BinId = @BinId " + System.Environment.NewLine +
                           " if exists(select * from #tempCurrentStock) " + System.Environment.NewLine +
                           " begin " + System.Environment.NewLine +
                           " declare @currentStockQty decimal(12,6) " + System.Environment.NewLine +
                           " set @currentStockQty = (SElect  Qty from #tempCurrentStock)   " + System.Environment.NewLine +
                           " update dbo.FCurrentStock set Qty = @currentStockQty +  @finalQty " + System.Environment.NewLine +
                           " Where BarcodeId =@BarcodeId and BinId = @BinId " + System.Environment.NewLine +
                           " set @deleteRowNo =@deleteRowNo+1; " + System.Environment.NewLine +
                           " drop table #tempCurrentStock " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " else " + System.Environment.NewLine +
                           " begin  " + System.Environment.NewLine +
                           " Insert into dbo.FCurrentStock (BarcodeId, Qty,BinId ) values (@BarcodeId,@finalQty,@BinId)   " + System.Environment.NewLine +
                           " set @deleteRowNo =@deleteRowNo+1; " + System.Environment.NewLine +
                           " drop table #tempCurrentStock  " + System.Environment.NewLine +
                           " end    " + System.Environment.NewLine +
                           " Begin  " + System.Environment.NewLine +
                           " Delete From FCurrentStock " + System.Environment.NewLine +
                           " Where Qty = 0 and BinId = @BinId and BarcodeId =@BarcodeId " + System.Environment.NewLine +
                           " End  " + System.Environment.NewLine +
                           " end " + System.Environment.NewLine +
                           " drop table #temp";
            // Only #temp is dropped here, because the loop drops #tempCurrentStock on each pass.
            return query;
        }
    }
}
