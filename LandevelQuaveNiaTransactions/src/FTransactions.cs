namespace Landevel.QuaveNia.Transactions
{
    /// <summary>
    /// Menu item ids of the QuaveNia transaction screens, as QuaveNiaScreenConfigData picks each
    /// screen's design by them.
    /// </summary>
    public enum FTransactions
    {
        Opening_stock_Trans = 8041,
        Shortages_Trans = 8043,
        StockTransfers_Trans = 8046,
        Stock_Conversion_Trans = 8048,
        Stock_Audit_Trans = 8061,
        PurchaseOrders_Trans = 8086,
        MaterialReceipts_Trans = 8088,
        PurchaseVouchers_Trans = 8090,
        Purchase_Orders_Cancel_Trans = 8092,
        Material_Returns_Trans = 8094,
        Purchase_Returns_Trans = 8096,
        Sales_Orders_Trans = 8126,
        Deliveries_Trans = 8128,
        Sales_Invoice_Trans = 8130,
        Sales_Order_Cancel_Trans = 8132,
        Delivery_Returns_Trans = 8134,
        Sales_Returns_Trans = 8136,
        Stock_Transfer_To_Branch_Trans = 8203,
        Stock_Received_From_Branch_Trans = 8205,
    }
}
