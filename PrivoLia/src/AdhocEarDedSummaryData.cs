/*
 * Carries the earnings and deductions totals for a summary and raises PropertyChanged whenever
 * either is set, so a bound view shows the new figure.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using TalleTor;
using TalleTor.Constants;
using System.Security.Cryptography.X509Certificates;
using System.ComponentModel;

namespace PrivoLia
{
    public class AdhocEarDedSummaryData : INotifyPropertyChanged
    {
        #region Properties
        /// <summary>
        /// Both totals start at zero. The setters accept any value and notify even when it equals
        /// the current one.
        /// </summary>
        decimal earnings = default(decimal);
        decimal deductions = default(decimal);

        public decimal Earnings
        {
            get { return earnings; }
            set
            {
                earnings = value;
                FirePropertyChanged("Earnings");
            }
        }
        public decimal Deductions
        {
            get { return deductions; }
            set
            {
                deductions = value;
                FirePropertyChanged("Deductions");
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Skips null or empty names, so every raised event names a property. The empty default
        /// handler keeps the event from being null at the start.
        /// </summary>
        void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion
    }
}
