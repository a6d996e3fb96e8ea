/*
 * Holds the totals row (weight, quantity, assessable value, SGST, CGST, amount and round-off) and
 * raises a change notification from each setter. Setting Amount recomputes Roundoff from the
 * rounding type chosen on the view model's header data, but only while PropertyChanged has a
 * subscriber. The header also calls the same method when its rounding type changes.
 */
using System;
using System.ComponentModel;

namespace PrivoLia.CloakRoomAndLockerModel
{
    public class CloakRoomAndLockerSummaryData : INotifyPropertyChanged
    {
        private CloakRoomAndLockerViewModel _viewModel;
        //constructor
        public CloakRoomAndLockerSummaryData(CloakRoomAndLockerViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        //events
        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanges(String propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Only Amount triggers the recalculation. Setting Roundoff raises its own
                    // notification but does not come back here, so there is no loop.
                    if (propertyName.Equals("Amount"))
                    {
                        RoundoffCalculationUsingRoundoffType();
                    }
                }
            }
        }

        //fields
        private decimal weight = decimal.Zero;
        private int qty = 0;
        private decimal assVal = decimal.Zero;
        private decimal sGST = decimal.Zero;
        private decimal cGST = decimal.Zero;
        private decimal amount = decimal.Zero;
        private decimal roundoff = decimal.Zero;

        //properties

        public decimal Weight
        {
            get { return weight; }
            set { weight = value; FirePropertyChanges("Weight"); }
        }

        public Int32 Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanges("Qty"); }
        }

        public decimal AssVal
        {
            get { return assVal; }
            set { assVal = value; FirePropertyChanges("AssVal"); }
        }

        public decimal SGST
        {
            get { return sGST; }
            set { sGST = value; FirePropertyChanges("SGST"); }
        }

        public decimal CGST
        {
            get { return cGST; }
            set { cGST = value; FirePropertyChanges("CGST"); }
        }

        public decimal Amount
        {
            get { return amount; }
            set { amount = value; FirePropertyChanges("Amount"); }
        }

        public decimal Roundoff
        {
            get { return roundoff; }
            set { roundoff = value; FirePropertyChanges("Roundoff"); }
        }

        /// <summary>
        /// Only Roundoff is written, and Amount is left as it is. When the header has no rounding
        /// type, Roundoff keeps its previous value.
        /// </summary>
        public void RoundoffCalculationUsingRoundoffType()
        {
            decimal temp;
            temp = decimal.Zero;
            if (_viewModel._headerData.RoundoffType != null)
            {
                if (_viewModel._headerData.RoundoffType.Name == "Nearest Rupee")
                {
                    // For example, 12.50 rounds to 13, giving a Roundoff of 0.50, and 12.49 rounds
                    // to 12, giving -0.49.
                    temp = decimal.Round(Amount, 0, MidpointRounding.AwayFromZero);
                    Roundoff = temp - Amount;
                }
                else if (_viewModel._headerData.RoundoffType.Name == "Nearest Next Rupee")
                {
                    // Rounds up: 12.20 becomes 13, giving a Roundoff of 0.80. For a negative
                    // amount such as -12.20 the result is -12, giving 0.20.
                    temp = Math.Ceiling(Amount);
                    Roundoff = temp - Amount;

                }
                else if (_viewModel._headerData.RoundoffType.Name == "Lowest Rupee")
                {
                    // For example, 12.80 becomes 12, so Roundoff is -0.80.
                    temp = Math.Floor(Amount);
                    Roundoff = temp - Amount;

                }
                else if (_viewModel._headerData.RoundoffType.Name == "None")
                {
                    temp = Amount;
                    Roundoff = decimal.Zero;

                }
                else
                {
                    // The name checks are exact and case-sensitive, so any other name falls back
                    // to the same nearest-rupee rounding as the first branch.
                    temp = decimal.Round(Amount, 0, MidpointRounding.AwayFromZero);
                    Roundoff = temp - Amount;
                }
            }
        }
    }
}
