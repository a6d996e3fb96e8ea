using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One tier of a fee component's late fee: from and to days after the due date, the modifier
    /// and the charge.
    /// </summary>
    public class LateFeeStructureData : INotifyPropertyChanged
    {
        private int fromDueDays = 0;
        private int toDueDays = 0;
        private string modifier = string.Empty;
        private decimal charge = decimal.Zero;

        public int FromDueDays
        {
            get { return fromDueDays; }
            set { fromDueDays = value; FirePropertyChanged("FromDueDays"); }
        }

        public int ToDueDays
        {
            get { return toDueDays; }
            set { toDueDays = value; FirePropertyChanged("ToDueDays"); }
        }

        public string Modifier
        {
            get { return modifier; }
            set { modifier = value; FirePropertyChanged("Modifier"); }
        }

        public decimal Charge
        {
            get { return charge; }
            set { charge = value; FirePropertyChanged("Charge"); }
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
