using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// A pending sanctioned work as the budget pendings window lists it (written from that
    /// window's columns): ticking Select on one row clears it on the others.
    /// </summary>
    public class SanctionedWorksHeaderData : INotifyPropertyChanged
    {
        private bool select;
        public bool Select { get { return select; } set { select = value; FirePropertyChanged("Select"); } }
        public string Broker { get; set; } = string.Empty;
        public string Waybill { get; set; } = string.Empty;
        public string RefBillNo { get; set; } = string.Empty;
        public string RefBillDateAsddMMyyyy { get; set; } = string.Empty;
        public decimal SanctionedAmount { get; set; }
        public decimal PendingSetoffAmount { get; set; }
        public decimal Balance { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
