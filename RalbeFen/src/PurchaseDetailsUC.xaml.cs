using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Controls;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace RalbeFen
{
    /// <summary>
    /// The purchase vouchers of one product and barcode within a date range (yyyyMMdd), opened
    /// from a lots status report row: voucher, date, supplier, quantity and value.
    /// </summary>
    public partial class PurchaseDetailsUC : UserControl
    {
        public PurchaseDetailsUC(string fromDate, string toDate, long productId, string barcode)
        {
            InitializeComponent();
            DataTable dt = new DBHelper().GetDataTable(
                "select dbo.VoucherSeriesNo(h.TransId) as VoucherNo, Convert(varchar, h.Date, 105) as Date, dbo.MstName(h.AccountId) as Supplier," +
                " sum(s.InputQty) as Qty, sum(s.InputValue) as Value from dbo.StockLedger s" +
                " join dbo.Header h on h.TransId = s.TransId" +
                " join dbo.AccountingBarcodes a on a.TransId = s.TransId and a.MenuItemId = s.MenuItemId and a.RefRowNo = s.RNo" +
                " where s.MenuItemId = @MenuItemId and s.ProductId = @ProductId and a.Barcode = @Barcode and h.Date between @FromDate and @ToDate" +
                " group by h.TransId, h.Date, h.AccountId order by h.Date",
                "@MenuItemId int, @ProductId bigint, @Barcode nvarchar(200), @FromDate varchar(8), @ToDate varchar(8)",
                new SqlParameter("@MenuItemId", Convert.ToInt32(MenuItemId.PurchaseVoucher)), new SqlParameter("@ProductId", productId),
                new SqlParameter("@Barcode", barcode), new SqlParameter("@FromDate", fromDate), new SqlParameter("@ToDate", toDate));
            if (dt != null)
                dgDetails.ItemsSource = dt.DefaultView;
        }
    }
}
