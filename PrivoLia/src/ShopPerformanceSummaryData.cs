/*
 * Holds a weightage, a score and a row count for display. Each setter raises PropertyChanged under
 * its property name, so bound totals refresh whenever one of them is changed.
 */
using System.ComponentModel;

namespace PrivoLia
{
    public class ShopPerformanceSummaryData : INotifyPropertyChanged
    {
        /// <summary>
        /// The three values are independent fields starting at zero; nothing here derives Score
        /// from Weightage or RowCount, so callers set each one.
        /// </summary>
        private decimal weightage = 0;
        private decimal score = 0;
        private int rowCount = 0;

        public decimal Weightage
        {
            get
            {
                return weightage;
            }

            set
            {
                weightage = value;
                FirePropertyChanged("Weightage");
            }
        }

        public decimal Score
        {
            get
            {
                return score;
            }

            set
            {
                score = value;
                FirePropertyChanged("Score");
            }
        }

        public int RowCount
        {
            get
            {
                return rowCount;
            }

            set
            {
                rowCount = value;
                FirePropertyChanged("RowCount");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies only when a handler is attached and the name is non-empty; otherwise a setter
        /// just stores its value.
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
