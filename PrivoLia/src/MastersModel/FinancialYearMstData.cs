using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia.MastersModel
{
    /// <summary>
    /// A financial year master: its period, voucher series and stock values.
    /// </summary>
    public class FinancialYearMstData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private CommonMstData baseData = new CommonMstData();
        public CommonMstData BaseData { get { return baseData; } set { baseData = value; FirePropertyChanged("BaseData"); } }

        private DateTime fromDate = DateTime.Now;
        public DateTime FromDate { get { return fromDate; } set { fromDate = value; FirePropertyChanged("FromDate"); } }

        private DateTime toDate = DateTime.Now;
        public DateTime ToDate { get { return toDate; } set { toDate = value; FirePropertyChanged("ToDate"); } }

        private string voucherSeries = string.Empty;
        public string VoucherSeries { get { return voucherSeries; } set { voucherSeries = value; FirePropertyChanged("VoucherSeries"); } }

        private decimal openingStockValue = 0;
        public decimal OpeningStockValue { get { return openingStockValue; } set { openingStockValue = value; FirePropertyChanged("OpeningStockValue"); } }

        private decimal closingStockValue = 0;
        public decimal ClosingStockValue { get { return closingStockValue; } set { closingStockValue = value; FirePropertyChanged("ClosingStockValue"); } }

        private bool enableFinancialYear = false;
        public bool EnableFinancialYear { get { return enableFinancialYear; } set { enableFinancialYear = value; FirePropertyChanged("EnableFinancialYear"); } }

        public string FromDateAsyyyyMMdd { get { return FromDate.ToString("yyyy-MM-dd"); } }
        public string ToDateAsyyyyMMdd { get { return ToDate.ToString("yyyy-MM-dd"); } }
    }
}
