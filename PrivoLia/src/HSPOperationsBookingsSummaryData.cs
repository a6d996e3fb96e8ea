/*
 * Holds the money figures of one bookings summary and keeps the payment figures in step as they
 * change. Every setter raises PropertyChanged, and FirePropertyChanged then recalculates dependent
 * values. A new Net is turned into BillValue and Roundoff according to RoundoffType's name, and a
 * new Cash, Card or BillValue recomputes TotalAmount and splits the gap into Balance or Refund.
 * Because BillValue is assigned through its property, one change to Net runs both steps in a
 * single chain, so RoundoffType needs to be in place before Net is assigned.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class HSPOperationsBookingsSummaryData : INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// Net is the only input to the rounding step, and assigning it starts the whole
        /// recalculation chain.
        /// </summary>
        private decimal net = 0; public decimal Net { get { return net; } set { net = value; FirePropertyChanged("Net"); } }

        /// <summary>
        /// DiscRate, Disc, Narration, Rate, Qty, Gross and the other properties not named in
        /// FirePropertyChanged only store a value and notify; nothing in this class derives Net or
        /// any total from them.
        /// </summary>
        private decimal discRate = 0; public decimal DiscRate { get { return discRate; } set { discRate = value; FirePropertyChanged("DiscRate"); } }
        private decimal disc = 0; public decimal Disc { get { return disc; } set { disc = value; FirePropertyChanged("Disc"); } }

        private string narration = string.Empty; public string Narration { get { return narration; } set { narration = value; FirePropertyChanged("Narration"); } }
        private decimal rate = 0; public decimal Rate { get { return rate; } set { rate = value; FirePropertyChanged("Rate"); } }
        private decimal qty = 0; public decimal Qty { get { return qty; } set { qty = value; FirePropertyChanged("Qty"); } }
        private decimal gross = 0; public decimal Gross { get { return gross; } set { gross = value; FirePropertyChanged("Gross"); } }

        /// <summary>
        /// A value assigned directly to TotalAmount is overwritten with Cash + Card the next time
        /// Cash, Card or BillValue changes.
        /// </summary>
        private decimal totalAmount = 0; public decimal TotalAmount { get { return totalAmount; } set { totalAmount = value; FirePropertyChanged("TotalAmount"); } }
        private decimal card = 0; public decimal Card { get { return card; } set { card = value; FirePropertyChanged("Card"); } }
        private decimal cash = 0; public decimal Cash { get { return cash; } set { cash = value; FirePropertyChanged("Cash"); } }

        private decimal amount = 0; public decimal Amount { get { return amount; } set { amount = value; FirePropertyChanged("Amount"); } }
        private string voucherNo = string.Empty; public string VoucherNo { get { return voucherNo; } set { voucherNo = value; FirePropertyChanged("VoucherNo"); } }
        private decimal finalNet = 0; public decimal FinalNet { get { return finalNet; } set { finalNet = value; FirePropertyChanged("FinalNet"); } }
        private decimal billDiscAfterNet = 0; public decimal BillDiscAfterNet { get { return billDiscAfterNet; } set { billDiscAfterNet = value; FirePropertyChanged("BillDiscAfterNet"); } }

        /// <summary>
        /// Balance and Refund are likewise overwritten on each Cash, Card or BillValue change, and
        /// at most one of them is non-zero after that step.
        /// </summary>
        private decimal balance = 0; public decimal Balance { get { return balance; } set { balance = value; FirePropertyChanged("Balance"); } }
        /// <summary>
        /// Its Name is matched against exact, case-sensitive strings in
        /// RoundoffCalculationUsingRoundoffType.
        /// </summary>
        private MstType roundoffType = new MstType(); public MstType RoundoffType { get { return roundoffType; } set { roundoffType = value; FirePropertyChanged("RoundoffType"); } }
        private decimal roundoff = 0; public decimal Roundoff { get { return roundoff; } set { roundoff = value; FirePropertyChanged("Roundoff"); } }
        private decimal billValue = 0; public decimal BillValue { get { return billValue; } set { billValue = value; FirePropertyChanged("BillValue"); } }

        private decimal refund = 0; public decimal Refund { get { return refund; } set { refund = value; FirePropertyChanged("Refund"); } }
        private decimal grossMinusDisc = 0; public decimal GrossMinusDisc { get { return grossMinusDisc; } set { grossMinusDisc = value; FirePropertyChanged("GrossMinusDisc"); } }

        #endregion

        #region Functions

        public HSPOperationsBookingsSummaryData() { }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Subscribers are notified before the dependent values are recalculated, so a handler for
        /// "Net" still sees the old BillValue and Roundoff.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // Totals, balance, refund and rounding are recalculated whether or not a handler is
            // subscribed.
            if (!string.IsNullOrEmpty(propertyName))
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                // Worked chain: Net 123.40 with "Nearest Rupee" gives BillValue 123 and Roundoff
                // -0.40, and the BillValue change then runs this branch, so with Cash 100 and Card
                // 0 it gives TotalAmount 100, Balance 23 and Refund 0.
                if (propertyName.Equals("Cash") || propertyName.Equals("Card") || propertyName.Equals("BillValue")) {                        
                    // TotalAmount, Balance and Refund are not trigger names, so setting them
                    // here does not start the calculation again.
                    TotalAmount = Cash + Card;
                    // For example, Cash 100 and Card 30 against BillValue 123 give TotalAmount
                    // 130, Refund 7 and Balance 0; an exact match takes the else branch and leaves
                    // both at 0.
                    if (TotalAmount > BillValue)
                    {
                        Balance = 0;
                        Refund = TotalAmount - BillValue;
                    }
                    else {
                        Balance = BillValue - TotalAmount;
                        Refund = 0;
                    }
                }
                else if (propertyName == "Net") {
                    // Setting BillValue here fires "BillValue" again, which recalculates
                    // TotalAmount, Balance and Refund from the new bill value.
                    RoundoffCalculationUsingRoundoffType();
                }
            }
        }

        private void RoundoffCalculationUsingRoundoffType() {
            // The local copy is Net, not the TotalAmount property, and it is read from the field
            // so the later setters cannot change it mid-calculation.
            var totalAmount = net;
            // Only a change to Net recalculates this, so changing RoundoffType alone leaves
            // BillValue as it was.
            if (RoundoffType.Name == "Nearest Rupee")
            {
                BillValue = Math.Round(totalAmount, 0, MidpointRounding.AwayFromZero);
                // Roundoff reads the field the setter just updated, so it holds the adjustment
                // added to Net, e.g. 123.50 gives 124 and 0.50.
                Roundoff = billValue - totalAmount;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                // For example, 123.20 gives BillValue 124 and Roundoff 0.80.
                BillValue = Math.Ceiling(totalAmount);
                Roundoff = billValue - totalAmount;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                // For example, 123.80 gives BillValue 123 and Roundoff -0.80, so Roundoff is
                // negative here.
                BillValue = Math.Floor(totalAmount);
                Roundoff = billValue - totalAmount;
            }
            else if (RoundoffType.Name == "None")
            {
                // With no rounding, BillValue keeps any fraction of Net, for example 123.45 stays
                // 123.45.
                BillValue = totalAmount;
                Roundoff = 0;
            }
            else
            {
                // Any other name, including null, rounds to the nearest rupee with halves away
                // from zero.
                BillValue = Math.Round(totalAmount, 0, MidpointRounding.AwayFromZero);
                Roundoff = billValue - totalAmount;
            }
        }
        #endregion
    }
}
