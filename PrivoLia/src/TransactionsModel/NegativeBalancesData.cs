/*
 * Stores a product name, a description and a returns-validation flag for display, raising
 * PropertyChanged whenever any of them is set.
 */
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia.TransactionsModel
{
    public class NegativeBalancesData : INotifyPropertyChanged
    {
        private string product = string.Empty;
        public string Product
        {
            get { return product; }
            set { product = value; FirePropertyChanged("Product"); }
        }

        private string description = string.Empty;
        public string Description
        {
            get { return description; }
            set { description = value; FirePropertyChanged("Description"); }
        }

        private bool isReturnsValidation = false;
        public bool IsReturnsValidation
        {
            get { return isReturnsValidation; }
            set { isReturnsValidation = value; FirePropertyChanged("IsReturnsValidation"); }
        }

        public NegativeBalancesData()
        {
           
        }

        /// <summary>
        /// Left null until a handler is attached, so setting a property before binding raises
        /// nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached or the name is empty. It runs no follow-up
        /// logic, so the three properties stay independent.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
