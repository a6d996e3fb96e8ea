/*
 * Builds SQL text that brings stock ledger rows in line with the rows of a transaction body grid.
 * The preparation method walks each grid row and keeps those that pass the helper's condition
 * check and have a nonzero value under the ledger key. Kept rows without a row number get an
 * inventory entry, and rows that already have one get an UPDATE. A separate method emits a single
 * DELETE for deleted rows that carry no barcode. Results are newline-separated statements, or an
 * empty string when nothing qualifies.
 */
using GarlaRex.Helpers;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using GarlaRex.Rules;
using ZendaVan.BriroRen.TransHelper;

namespace ZendaVan.LandevelDesigner
{
    public struct FIAccountingStockLederQuery
    {
        /// <summary>
        /// Helpers for per-row lookups (bin, barcode, quantities, tab id) and for building query
        /// text.
        /// </summary>
        private LandevelQueryHelper _fqh;
        private PrepareQueryHelper _pqh;
        /// <summary>
        /// Treansaction SL data and stock update query data preparation. 
        /// </summary>
        public String FIAccountingStockQueryPreparation(FTransStockLedgerData slData,long transId,GarlaRex.Rules.BFD bfd,FTransDynamicData headerData,Int32 rowsCount)
        {
            StringBuilder updateQuery = new StringBuilder();
            // maxRNo carries across iterations, and each new row passes the last value back to
            // GetMaxRNoForDevExpBody so the helper can continue from it.
            var maxRNo = 0;
            for (int rowIndex = 0; rowIndex < rowsCount; rowIndex++)
            {
                var currentRow = new FIDevExpHelper().GetRowDataByIndex(bfd, rowIndex);
                if (currentRow != null)
                {
                    if (this._fqh.ConditionCheckProcess(slData, currentRow))
                    {
                        if (currentRow.GetDecimalTValue(slData.Key) != decimal.Zero)
                        {
                            var rNo = currentRow.GetIntTValue(FCols.RNo.ToString());

                            // A row number of 0 marks a row not yet in the ledger; rows with RNo
                            // 0, 5 and 0 yield a WithoutBarcodeInventoryPreparation entry, an
                            // update for RNo 5, then another inventory entry.
                            if (rNo == 0)
                            {
                                maxRNo = new FIDevExpHelper().GetMaxRNoForDevExpBody(bfd, maxRNo);
                                updateQuery.AppendLine(this._fqh.WithoutBarcodeInventoryPreparation(slData, headerData, transId, currentRow, maxRNo));
                            }
                            else
                            {
                                updateQuery.AppendLine(PreprateUpdateQueryForStockLeder(slData,headerData, transId, currentRow, rNo));
                            }
                        }
                    }
                }
            }
            return updateQuery.ToString();
        }
        /// <summary>
        /// Update the exists transaction SL and CS data.
        /// </summary>
        private String PreprateUpdateQueryForStockLeder(FTransStockLedgerData slData, FTransDynamicData headerData, long transId, FTransDynamicData rowData,int rno)
        {
            StringBuilder sb = new StringBuilder();
            var binId = this._fqh.GetBinId(slData, headerData, rowData);
            var barcodeId = this._fqh.GetBarcodeId(slData, headerData, rowData);
            var oldBinId = this._fqh.GetOldBinValue(slData, headerData, rowData);
            // A zero old bin means no earlier bin was recorded, so the current bin stands in for
            // it.
            if (oldBinId == 0)
                oldBinId = binId;
            var inputQty = this._fqh.GetInputQty(slData, headerData, rowData);
            var outputQty = this._fqh.GetOutputQty(slData, headerData, rowData);
            var currTabId = this._fqh.GetStockLedgerTabId(slData);
            // The same row number is passed as both RNo and PRNo, with 0 as crNo.
            sb.AppendLine(this.PrepareStockLedgerUpdateQuery(transId,rno,rno, 0, barcodeId, inputQty, outputQty, currTabId, binId, oldBinId));
            return sb.ToString();
        }
        /// <summary>
        /// Stock ledger updation equery prepration.
        /// </summary>
        internal String PrepareStockLedgerUpdateQuery(long transId,int rno,int prNo,int crNo,long barcodeId, decimal inputQty, decimal outputQty, int tabId, long binId, long oldBin)
        {
            Dictionary<String, Object> cols = new Dictionary<string, object>();
            cols.Add(FStockLedgerTableColumns.InputQty.ToString(), inputQty);
            cols.Add(FStockLedgerTableColumns.OutputQty.ToString(), outputQty);
            cols.Add(FStockLedgerTableColumns.BinId.ToString(), binId);
            // The WHERE clause is built by concatenating the numbers; for transId 42, rno 3, prNo
            // 3 and tabId 7 it reads " Where TransId =42 And RNo = 3 And PRNo = 3 and TabId = 7".
            return this._pqh.PrepareUpdateQuery(FTables.FStockLedger.ToString(), cols, " Where " + "TransId ="
               + transId.ToString() + " And RNo = " + rno.ToString() + " And PRNo = " + prNo.ToString() + " and TabId = " + tabId.ToString());
        }
        /// <summary>
        /// Deleted rows prepration.
        /// </summary>
        public string DeletedRowsPrepareStockLedgerAndCurrentStockQuery(BFD bfd, long transId)
        {
            StringBuilder sbQuery = new StringBuilder();
            var deleteRowsData = new FIDevExpHelper().GetDeletedRowsList(bfd);
            if (deleteRowsData != null && deleteRowsData.Count > 0)
            {
                // Only deleted rows whose BarcodeId is 0 are kept, and their RNo values become
                // strings for the IN list, so deleted rows with a barcode produce no statement
                // here.
                var rnoList = deleteRowsData.Where(y => y.GetIntTValue(FCols.BarcodeId.ToString()).Equals(0)).Select(x => x.GetIntTValue(FCols.RNo.ToString()).ToString()).ToList();
                if (rnoList.Count > 0)
                {
                    var rnoIds = this._pqh.list<string>(rnoList);
                    // One DELETE covers all selected row numbers; when no deleted row lacks a
                    // barcode, the method returns an empty string.
                    sbQuery.AppendLine("Delete from dbo." + FTables.FStockLedger.ToString() + " where TransId = " + transId.ToString() + " and RNo IN( " + rnoIds + " ) ");
                }
            }
            return sbQuery.ToString();
        }
    }
}
