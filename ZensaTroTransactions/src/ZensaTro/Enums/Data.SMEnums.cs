/*
 * Enums whose member names are turned into column and control names with ToString() by the screen
 * designs and handlers. Those names are then matched as strings: SplitableProductTransDesign names
 * its button SMColsNames.GetWeight, and ButtonProcess matches the literal "GetWeight".
 * SMUnHoldEnum supplies the header field names read by SMUnHoldTransactionUC. Renaming a member
 * changes the column name and breaks any literal match. Numeric values simply follow declaration
 * order.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using ZendaVan;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;


namespace ZensaTro.Enums
{
    //for search panel
    public enum SMColsNames
    {
        FromDate,
        ToDate,
        Ref,
        OPNo,
        NetAmount,
        TransactionNo,
        GetBills,
        Close,
        View,
        CashRegister,
        CashGroup,
        CustomerId,
        Status,
        PrintVoucher,
        MRP,
        RSP,
        DiscRate,
        DiscAmount,
        LRQty,
        LRPrimQty,
        LRSecQty,
        LRNote,
        GStVoucherType,
        CreditType,
        Save,
        Stock,
        LR,
        Product,
        CaR,
        ProductCode,
        ProductEAN,
        ProductPLU,
        Code,
        EAN,
        PLU,
        Rate,
        Qty,
        Amount,
        SOQty,
        SOPrimQty,
        SOSecondaryQty,
        SONo,
        AddMoreProduct,
        SmartCaR,
        InvoiceType,
        CancelProduct,
        ChargeBranchId,
        TransBranch,
        StockAvl,
        WSP,
        WSPAvlQty,
        TransRef,
        ChargeBranch,
        EmployeeId,
        CustomFind,
        SOFromDate,
        SOToDate,
        COBranchId,
        /// <summary>
        /// Used as the Get Weight button's column name, and must equal the "GetWeight" case label
        /// in SMSplitableProductWeightWindow.ButtonProcess.
        /// </summary>
        GetWeight




    }
    //for po
    public enum SMPOColsNames
    {
        on,
        TransNote,
        TermsTitle,
        Addend,
        CustomerAddress,
        TransEmpId,
        TransCustId,
        DeliveryDate,
        Login_Id
    }
    //for so
    public enum SMSOColsNames
    {
        TransNote,
        StockAvl,
        SOU,
        SOPrimQty,
        SOSecondaryQty,
        SOFromDate,
        SOToDate,
        SOQty,
        SOU1,
        SOPrimQty1,
        SOSecondaryQty1,
        Login_Id,
        SONo
    }

    //for Packers
    public enum SMPackersColsNames
    {
        PackerQty,
        RefNo,
        StockAvl,
        SOQty,
        SOPrimQty,
        SOSecondaryQty,
        SOQty1,
        SOU1,
        SOPrimQty1,
        SOSecondaryQty1,
        PackerQty1,
        Login_Id
    }
    //for cash,credit
    public enum SMEnumCashCredit
    {
        CashPaid,
        Change,
        CashEntry,
        CreditEntry,
        Balance,
        CreditAmount,
        CreditAccName,
        RefundAmount,
        TransBranchId

    }
    public enum SMBranchAccNo
    {
        BranchAccNo
    }

    /// <summary>
    /// Get, GetBillNo, GetCID and Clear must equal the case labels in
    /// SMUnHoldTransactionUC.ButtonProcess. CustomerId and CustomerName are the header keys read by
    /// its customer search.
    /// </summary>
    public enum SMUnHoldEnum
    {
        BillNo,
        FromDate,
        ToDate,
        Get,
        GetBillNo,
        CustomerId,
        Clear,
        CustomerName,
        GetCID

    }

}
