using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Months = TalleTor.LandevelEnums.Months;

namespace PrivoLia
{
    /// <summary>
    /// The SM purchase voucher: its header, body rows, the barcode properties row being edited
    /// and the footer totals, with the members its header, body and barcode rows call.
    /// </summary>
    public class SMPurchaseVouchersViewModel
    {
        public SMPurchaseVouchersHeaderData _headerData;
        public ObservableCollection<SMPurchaseVouchersBodyData> _bodyDataSource;
        public SMPurchaseVouchersBarcodePropertiesData _barcodePrpertiesData;
        public SMPurchaseVouchersSummaryData _footerData;
        public int _menuItemId;
        public long _transId;
        public List<CommonMstData> MonthsList;
        public List<CommonMstData> YearsList;

        public SMPurchaseVouchersViewModel(int menuItemId, long transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            _headerData = new SMPurchaseVouchersHeaderData(this);
            _bodyDataSource = new ObservableCollection<SMPurchaseVouchersBodyData>();
            _barcodePrpertiesData = new SMPurchaseVouchersBarcodePropertiesData(this);
            _footerData = new SMPurchaseVouchersSummaryData(this);
            // The expiry month and year pickers of the barcode row, as on the SM inventory screen:
            // months "01" to "12" and the years 2017 to 2025.
            MonthsList = Enum.GetValues(typeof(Months)).Cast<Months>().Select(m => new CommonMstData(Convert.ToInt32(m), Convert.ToInt32(m).ToString("00"))).ToList();
            YearsList = Enumerable.Range(2017, 9).Select(y => new CommonMstData(y, Convert.ToString(y))).ToList();
        }

        /// <summary>
        /// Footer totals over the body rows; charges, deductions and the bill discount are
        /// entered on the footer itself.
        /// </summary>
        public void UpdateSummaryData()
        {
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.FreeQty = _bodyDataSource.Sum(x => x.FreeQty);
            _footerData.PendingQty = _bodyDataSource.Sum(x => x.PendingQty);
            _footerData.PendingBalanceQty = _bodyDataSource.Sum(x => x.PendingBalanceQty);
            _footerData.Disc1 = _bodyDataSource.Sum(x => x.Disc1);
            _footerData.Disc2 = _bodyDataSource.Sum(x => x.Disc2);
            _footerData.CashDisc = _bodyDataSource.Sum(x => x.CashDisc);
            _footerData.CPValue = _bodyDataSource.Sum(x => x.CPValue);
            _footerData.TaxValue = _bodyDataSource.Sum(x => x.TaxValue);
            _footerData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _footerData.CST = _bodyDataSource.Sum(x => x.CST);
            _footerData.ST = _bodyDataSource.Sum(x => x.ST);
            _footerData.Cess = _bodyDataSource.Sum(x => x.Cess);
            _footerData.Net = _bodyDataSource.Sum(x => x.Net);
            _footerData.RowCount = _bodyDataSource.Count;
        }
    }
}
