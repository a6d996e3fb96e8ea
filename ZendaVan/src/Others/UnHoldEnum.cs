/*
 * Declares one enum of names numbered by position. It keeps case variants as separate members:
 * FromDate is 3 but Fromdate is 32, and TransId, CustomerId, ToDate and TransDate also have twins,
 * so lookups must keep exact case.
 */
namespace ZendaVan.Others
{
    public enum UnHoldEnum {AllUsers, Select, VoucherDate, FromDate, ToDate, Get , BillNo , GetBillNo , TransId , CustomerId , CustomerName , GetCID , Or , Clear , BillValue , MobileNo , Barcode, CustName , CustMobileNo,
        /// <summary>
        /// Numbering continues here at 19 with BANK.
        /// </summary>
        BANK,
        BillNoBtn,
        Btn,
        CASH,
        CH,
        Check,
        CheckColumn,
        ClearHeaderBtn,
        CustId,
        Customer,
        CustomerIdBtn,
        Customerid,
        Date,
        Fromdate,
        HdBarcode,
        HdBillNo,
        HdCustomerId,
        HdCustomerName,
        HdFromDate,
        HdMobileNo,
        HdToDate,
        Hold,
        IsSelect,
        IsSelected,
        Label2,
        NetValue,
        OrLabel,
        PTransId,
        SELF,
        Todate,
        TransDate,
        Transport,
        Vdate,
        transDate,
        transID
  }
}
