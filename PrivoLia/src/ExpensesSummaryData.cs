/*
 * Holds a single bindable expense total. Setting Amount raises PropertyChanged named Amount
 * through FirePropertyChanges, which does nothing when no handler is attached or the name is
 * empty.
 */
using System.ComponentModel;

namespace PrivoLia
{
    public class ExpensesSummaryData:INotifyPropertyChanged
    {
        #region Members
        private decimal amount = 0;
        #endregion Members
        #region Properties
        public decimal Amount { get { return this.amount; } set { this.amount = value; FirePropertyChanges("Amount"); } }
        #endregion Properties
        public ExpensesSummaryData() { }
        #region Event Handler
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanges(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion 
    }
}
