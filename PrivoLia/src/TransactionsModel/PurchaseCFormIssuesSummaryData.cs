/*
 * Holds three decimal totals, BillValue, AssValue and TotTaxes, and raises PropertyChanged after
 * each assignment. No total is computed from the others or from any rows here; callers set each
 * one directly.
 */
using TalleTor.Constants;
using System.ComponentModel;

namespace PrivoLia.TransactionsModel
{
    public class PurchaseCFormIssuesSummaryData : INotifyPropertyChanged
    {
        private decimal billValue = 0;

        public decimal BillValue
        {
            get { return billValue; }
            set
            {
                billValue = value;
                FirePropertyChanges("BillValue");
            }
        }

        private decimal assValue = 0;

        public decimal AssValue
        {
            get { return assValue; }
            set
            {
                assValue = value;
                FirePropertyChanges("AssValue");
            }
        }

        private decimal totTaxes = 0;

        public decimal TotTaxes
        {
            get { return totTaxes; }
            set
            {
                totTaxes = value;
                FirePropertyChanges("TotTaxes");
            }
        }

        /// <summary>
        /// Null until a handler subscribes; until then setters store values without raising
        /// anything, and an empty or null name is skipped.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanges(string propertyName)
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
