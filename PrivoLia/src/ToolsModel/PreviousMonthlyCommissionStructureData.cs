/*
 * Holds one row of a previous month's commission structure: a users string, a values amount and a
 * commission amount. Each setter stores its value and then raises PropertyChanged for that
 * property through FireProperyChanged.
 */
using System.ComponentModel;

namespace PrivoLia.ToolsModel
{
    public class PreviousMonthlyCommissionStructureData : INotifyPropertyChanged
    {
        private string users=string.Empty;

        public string Users
        {
            get { return users; }
            // Raises the event on every assignment, even when the value is unchanged.
            set { users = value; FireProperyChanged("Users"); }
        }


        /// <summary>
        /// Values and Commission start at 0M, and any decimal, including negatives, is stored
        /// unchanged.
        /// </summary>
        private decimal values = 0M;

        public decimal Values
        {
            get { return values; }
            set { values = value; FireProperyChanged("Values"); }
        }

        private decimal commission = 0M;
                                    
        public decimal Commission
        {
            get { return commission; }
            set { commission = value; FireProperyChanged("Commission"); }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises nothing when no handler is attached or the name is null or empty.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (string.IsNullOrEmpty(propertyName) == false)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
