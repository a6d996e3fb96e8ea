using ZendaVan.BriroRen;

namespace PelsaRex.Transactions
{
    /// <summary>
    /// The DALDEFEN screens' current stock queries. DALDEFEN keeps its stock in the same tables as
    /// the other inventory screens (dbo.FStockLedger and dbo.FCurrentStock, one Qty per BarcodeId
    /// and BinId), so each query is the one SMCurrentStockHelper builds for those tables.
    /// </summary>
    public class CurrentStockHelper
    {
        public string DALDEFENStockLedgerBackupBeforeEdit(long transId)
        {
            return new SMCurrentStockHelper().SMStockLedgerBackupBeforeEdit(transId);
        }

        public string DALDEFENCurrentStockUpdationQueryInEdit(long transId)
        {
            return new SMCurrentStockHelper().SMCurrentStockUpdationQueryInEdit(transId);
        }

        public string EHAFCurrentStockUpdationQuery(long transId)
        {
            return new SMCurrentStockHelper().SMFCurrentStockUpdationQuery(transId);
        }

        public string DALDEFENUpdateFcurrentStockQueryInDelete(long transId)
        {
            return new SMCurrentStockHelper().SMUpdateFcurrentStockQueryInDelete(transId);
        }
    }
}
