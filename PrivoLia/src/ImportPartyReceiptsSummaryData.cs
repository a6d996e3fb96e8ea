/*
 * Holds four decimal totals and a row count, and raises PropertyChanged with the property's name
 * after every set so that bound listeners can re-read the value.
 */
using BrivaVio;
using TalleTor;
using System.Data.SqlClient;

namespace PrivoLia
{
    public class ImportPartyReceiptsSummaryData : System.ComponentModel.INotifyPropertyChanged
    {
        #region Private Variables

        private string lastVNo = string.Empty;
        /// <summary>
        /// The totals and the count start at zero, so a new instance reports zero until a caller
        /// assigns values.
        /// </summary>
        private decimal amount = 0.0m;
        private decimal adjusted = 0.0m;
        private int rowCount = 0;
        private decimal charges = 0.0m;
        private decimal amountInCC = 0.0m;

        #endregion


        #region Public Property

        public decimal Charges
        {
            get { return charges; }
            set
            {
                // The field is assigned before the event fires, so handlers that read Charges see
                // the new value. The event fires even when the value is unchanged.
                charges = value;
                FirePropertyChanges("Charges");
            }
        }

        public int RowCount
        {
            get { return rowCount; }
            set
            {
                rowCount = value;
                FirePropertyChanges("RowCount");
            }
        }

        public decimal Adjusted
        {
            get { return adjusted; }
            set
            {
                adjusted = value;
                FirePropertyChanges("Adjusted");
            }
        }

        public decimal Amount
        {
            get { return amount; }
            set
            {
                amount = value;
                FirePropertyChanges("Amount");
            }
        }

        public decimal AmountInCC
        {
            get { return amountInCC; }
            set
            {
                amountInCC = value;
                FirePropertyChanges("AmountInCC");
            }
        }

        #endregion


        #region Constructor

        public ImportPartyReceiptsSummaryData()
        {

        }

        #endregion
         

        #region Events

        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is subscribed or when the name is null or empty. Otherwise
        /// each subscriber receives this instance as the sender.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion
        
    }
}
