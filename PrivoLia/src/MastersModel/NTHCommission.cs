using System;
using System.ComponentModel;

namespace PrivoLia.MastersModel
{
    /// <summary>
    /// One row of the NTH commissions grid: an executive and the commission percentage or amount.
    /// </summary>
    public class NTHCommission : INotifyPropertyChanged
    {
        private CommonMstData executive = new CommonMstData();
        private Decimal commission;
        private Decimal commissionAmt;

        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value ?? new CommonMstData();
                FirePropertyChanges("Executive");
            }
        }

        public Decimal Commission
        {
            get { return commission; }
            set
            {
                commission = value;
                FirePropertyChanges("Commission");
            }
        }

        public Decimal CommissionAmt
        {
            get { return commissionAmt; }
            set
            {
                commissionAmt = value;
                FirePropertyChanges("CommissionAmt");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
