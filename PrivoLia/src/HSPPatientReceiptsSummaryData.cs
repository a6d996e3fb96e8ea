using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// HSPPatientReceiptsSummaryData
    /// </summary>
    public class HSPPatientReceiptsSummaryData : INotifyPropertyChanged
    {

        /// <summary>
        /// amount
        /// </summary>
        decimal amount = decimal.Zero;
        /// <summary>
        /// /net
        /// </summary>
        decimal net = decimal.Zero;
        /// <summary>
        /// disc
        /// </summary>
        decimal disc = decimal.Zero;
        /// <summary>
        /// total amount
        /// </summary>
        decimal totalAmount = decimal.Zero;
        /// <summary>
        /// card
        /// </summary>
        decimal card = decimal.Zero;
        /// <summary>
        /// cash
        /// </summary>
        decimal cash = decimal.Zero;
        /// <summary>
        /// balance
        /// </summary>
        decimal balance = decimal.Zero;
        /// <summary>
        /// refund decimal value
        /// </summary>
        decimal refund = decimal.Zero;
        /// <summary>
        /// row count
        /// </summary>
        int rowCount = 0;

        /// <summary>
        /// Balance
        /// </summary>
        public decimal Balance
        {
            get { return balance; }
            // Unlike the outpatient summary, setting Card or Cash does not recompute Balance or
            // Refund here.
            set { balance = value; FirePropertyChanges("Balance"); }
        }

        /// <summary>
        /// refund 
        /// </summary>
        public decimal Refund
        {
            get { return refund; }
            set { refund = value; FirePropertyChanges("Refund"); }
        }

        /// <summary>
        /// total amount
        /// </summary>
        public decimal TotalAmount
        {
            get
            {
                return totalAmount;
            }
            set
            {
                totalAmount = value;
                FirePropertyChanges("TotalAmount");
            }
        }

        /// <summary>
        /// card
        /// </summary>
        public decimal Card
        {
            get
            {
                return card;
            }
            set
            {
                card = value;
                FirePropertyChanges("Card");
            }
        }

        /// <summary>
        /// cash
        /// </summary>
        public decimal Cash
        {
            get { return cash; }
            set { cash = value; FirePropertyChanges("Cash"); }
        }

        /// <summary>
        /// Amount
        /// </summary>
        public decimal Amount
        {
            get
            {
                return amount;
            }
            set
            {
                amount = value;
                FirePropertyChanges("Amount");
            }
        }


        /// <summary>
        /// Net
        /// </summary>
        public decimal Net
        {
            get { return net; }
            // Net is not derived from Amount and Disc; it holds whatever is assigned.
            set { net = value; FirePropertyChanges("Net"); }
        }


        /// <summary>
        ///  disc
        /// </summary>
        public decimal Disc
        {
            get { return disc; }
            set { disc = value; FirePropertyChanges("Disc"); }
        }

        /// <summary>
        /// RowCount
        /// </summary>
        public int RowCount
        {
            get
            {
                return rowCount;
            }
            set
            {
                rowCount = value;
                FirePropertyChanges("RowCount");
            }
        }

        /// <summary>
        /// property changed context
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// firing property changed event
        /// </summary>
        /// <param name="propertyName"></param>
        private void FirePropertyChanges(string propertyName)
        {
            // Only notifies. No field is derived from another, so the caller must keep the totals,
            // tenders, Balance and Refund consistent. The event starts with an empty delegate, so
            // this test always passes.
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
