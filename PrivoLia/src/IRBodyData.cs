using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One investigation line (investigation and amount) of the IR screen.
    /// Each setter stores the value and raises PropertyChanged; nothing is recalculated here.
    /// </summary>
    public class IRBodyData : INotifyPropertyChanged
    {
        private decimal amount = decimal.Zero;
        private CommonMstData investigation = new CommonMstData();
        private string lineInfo = string.Empty;

        public decimal Amount
        {
            get { return amount; }
            set { amount = value; FirePropertyChanged("Amount"); }
        }

        public CommonMstData Investigation
        {
            get { return investigation; }
            set { investigation = value; FirePropertyChanged("Investigation"); }
        }

        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanged("LineInfo"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
