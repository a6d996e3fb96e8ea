using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// A notice of the notice board: its date and four lines of text, with the voucher series and
    /// number it is saved under and the last voucher number saved.
    /// </summary>
    public class NoticeBoardData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private NoticeBoardViewModel _viewModel;

        public NoticeBoardData(NoticeBoardViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        private DateTime date = DateTime.Now;
        public DateTime Date { get { return date; } set { date = value; FirePropertyChanged("Date"); } }

        private string narration1 = string.Empty;
        public string Narration1 { get { return narration1; } set { narration1 = value; FirePropertyChanged("Narration1"); } }

        private string narration2 = string.Empty;
        public string Narration2 { get { return narration2; } set { narration2 = value; FirePropertyChanged("Narration2"); } }

        private string narration3 = string.Empty;
        public string Narration3 { get { return narration3; } set { narration3 = value; FirePropertyChanged("Narration3"); } }

        private string narration4 = string.Empty;
        public string Narration4 { get { return narration4; } set { narration4 = value; FirePropertyChanged("Narration4"); } }

        public string DateAsyyyyMMdd { get { return Date.ToString("yyyy-MM-dd"); } }

        public string DateAsString { get { return Date.ToString("yyyy-MM-dd"); } }

        private string voucherSeries = string.Empty;
        public string VoucherSeries { get { return voucherSeries; } set { voucherSeries = value; FirePropertyChanged("VoucherSeries"); } }

        private int voucherNo;
        public int VoucherNo { get { return voucherNo; } set { voucherNo = value; FirePropertyChanged("VoucherNo"); } }

        private string voucherSeriesNo = string.Empty;
        public string VoucherSeriesNo { get { return voucherSeriesNo; } set { voucherSeriesNo = value; FirePropertyChanged("VoucherSeriesNo"); } }

        private string lastVNo = string.Empty;
        public string LastVNo { get { return lastVNo; } set { lastVNo = value; FirePropertyChanged("LastVNo"); } }
    }
}
