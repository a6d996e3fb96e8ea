/*
 * Holds one expense line for binding: a description, an amount and a line-info string. Every
 * setter raises PropertyChanged with its own name through FirePropertyChanges, so a bound row
 * refreshes whenever any of the three values is set.
 */
using System.ComponentModel;

namespace PrivoLia
{
    public class ExpensesBodyData : INotifyPropertyChanged
    {
        #region Event Handler
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion Event Handler


        #region Members
        private string description = string.Empty;
        private decimal amount = 0;
        private string lineInfo = string.Empty;
        #endregion
        #region Properties
        public string Description
        {
            get { return this.description; }
            set { this.description = value; FirePropertyChanges("Description"); }
        }

        public decimal Amount
        {
            get { return this.amount; }
            set { this.amount = value; FirePropertyChanges("Amount"); }
        }

        public string LineInfo { get { return this.lineInfo; } set { this.lineInfo = value; FirePropertyChanges("LineInfo"); } }
        
        #endregion
        public ExpensesBodyData() { }

        /// <summary>
        /// Does nothing when no handler is attached or the name is null or empty. Otherwise it
        /// raises the event once, even if the value did not change.
        /// </summary>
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
    }
}
