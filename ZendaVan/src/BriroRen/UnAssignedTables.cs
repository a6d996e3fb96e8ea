/*
 * Enum naming three tables by position: FLedger 0, FStockLedger 1, Pending 2.
 */
namespace ZendaVan.BriroRen
{
    public enum UnAssignedTables { FLedger, FStockLedger, Pending }
}
