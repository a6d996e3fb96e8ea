using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using PrivoLia;
using TalleTor.Constants;

namespace RalbeFen
{
    /// <summary>
    /// An executive master: base data, voucher series, commission and web login.
    /// </summary>
    public class LocalMstExecutiveData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private CommonMstData baseData = new CommonMstData();
        public CommonMstData BaseData { get { return baseData; } set { baseData = value; FirePropertyChanged("BaseData"); } }

        private string voucherSeriesText = string.Empty;
        public string VoucherSeriesText { get { return voucherSeriesText; } set { voucherSeriesText = value; FirePropertyChanged("VoucherSeriesText"); } }

        private decimal commission = 0;
        public decimal Commission { get { return commission; } set { commission = value; FirePropertyChanged("Commission"); } }

        private AccountWebLoginInfoData webLoginInfoData = new AccountWebLoginInfoData();
        public AccountWebLoginInfoData WebLoginInfoData { get { return webLoginInfoData; } set { webLoginInfoData = value; FirePropertyChanged("WebLoginInfoData"); } }
    }
}
