/*
 * Holds the money totals of an out-patient booking and recomputes them in a chain each time a
 * setter raises PropertyChanged. A consultant fee and a discount rate give the discount. The fee
 * minus the discount is rounded by RoundoffType into TotalAmount. TotalAmount is then put wholly
 * into Card or Cash, depending on the booking view model's header, and Card plus Cash compared
 * with TotalAmount gives Refund or Balance. Every step runs inside FirePropertyChanged after the
 * notification, so the recalculation only happens while at least one handler is attached.
 */
using System;
using System.ComponentModel;
using Constants = TalleTor.Constants;

namespace PrivoLia
{
    public class HSPOutPatientsSummaryData : INotifyPropertyChanged
    {
        decimal consultantFee = decimal.Zero,
           card = decimal.Zero,
           cash = decimal.Zero,
           refund = decimal.Zero,
           balance = decimal.Zero;

        /// <summary>
        /// Booking view model whose _headerData.CardChecked decides whether a new TotalAmount goes
        /// to Card or to Cash; it must be set before TotalAmount changes.
        /// </summary>
        HSPAppointmentsBookingsViewModel _viewModel;

        /// <summary>
        /// ConsultantFeeForConfiguration, Gross and TotalValue only store and notify; no rule in
        /// FirePropertyChanged reads or writes them.
        /// </summary>
        decimal consultantFeeForConfiguration = decimal.Zero, discRate = decimal.Zero,
                    disc = decimal.Zero, totalAmount = decimal.Zero;

        /// <summary>
        /// Starts as a new MstType; its Name picks the rounding mode, so it must not be null when
        /// GrossMinusDisc changes.
        /// </summary>
        PrivoLia.MstType roundoffType = new PrivoLia.MstType();

        decimal roundoff = decimal.Zero, totalValue = decimal.Zero, gross = decimal.Zero,
            grossMinusDisc = decimal.Zero;

        /// <summary>
        /// Setting this reruns the rounding, which rewrites TotalAmount and Roundoff and, through
        /// them, Card, Cash, Refund and Balance.
        /// </summary>
        public decimal GrossMinusDisc
        {
            get
            {
                return grossMinusDisc;
            }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanged("GrossMinusDisc");
            }
        }

        public decimal Gross
        {
            get
            {
                return gross;
            }
            set
            {
                gross = value;
                FirePropertyChanged("Gross");
            }
        }

        public decimal TotalValue
        {
            get
            {
                return totalValue;
            }
            set
            {
                totalValue = value;
                FirePropertyChanged("TotalValue");
            }
        }



        public decimal TotalAmount
        {
            get
            {
                return totalAmount;
            }
            set
            {
                totalAmount = value;
                FirePropertyChanged("TotalAmount");
            }
        }


        public decimal Disc
        {
            get
            {
                return disc;
            }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
            }
        }


        public decimal DiscRate
        {
            get
            {
                return discRate;
            }
            set
            {
                discRate = value;
                FirePropertyChanged("DiscRate");
            }
        }


        public decimal ConsultantFeeForConfiguration
        {
            get
            {
                return consultantFeeForConfiguration;
            }
            set
            {
                consultantFeeForConfiguration = value;
                FirePropertyChanged("ConsultantFeeForConfiguration");
            }
        }

        /// <summary>
        /// Setting the fee recomputes Disc from DiscRate and then GrossMinusDisc, which carries on
        /// into rounding and the payment split.
        /// </summary>
        public decimal ConsultantFee
        {
            get
            {
                return consultantFee;
            }
            set
            {
                consultantFee = value;
                FirePropertyChanged("ConsultantFee");
            }
        }
        public decimal Card
        {
            get
            {
                return card;
            }
            set
            {
                card = value;
                FirePropertyChanged("Card");
            }
        }

        public decimal Cash
        {
            get
            {
                return cash;
            }
            set
            {
                cash = value;
                FirePropertyChanged("Cash");
            }
        }

        public decimal Refund
        {
            get
            {
                return refund;
            }
            set
            {
                refund = value;
                FirePropertyChanged("Refund");
            }
        }

        public decimal Balance
        {
            get
            {
                return balance;
            }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }

        public decimal Roundoff
        {
            get
            {
                return roundoff;
            }
            set
            {
                roundoff = value;
                FirePropertyChanged("Roundoff");
            }
        }

        public PrivoLia.MstType RoundoffType
        {
            get
            {
                return roundoffType;
            }
            set
            {
                roundoffType = value;
                FirePropertyChanged("RoundoffType");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the notification first and then applies the rule for that property; setters
        /// called from here re-enter this method, so one change can cascade several levels deep
        /// before it returns.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // With no handler attached the event is null, and none of the derived values below are
            // updated.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "ConsultantFee")
                    {
                        // A rate above 100 percent is reset to zero, which runs the DiscRate rule
                        // before this branch continues.
                        if (discRate > 100)
                        {
                            DiscRate = decimal.Zero;
                        }
                        // Example: fee 500 and rate 10 give Disc 50. The Disc setter caps it at
                        // the fee and updates GrossMinusDisc, and the next line sets
                        // GrossMinusDisc again, so rounding runs twice with the same input.
                        Disc = ConsultantFee * DiscRate / 100;
                        GrossMinusDisc = consultantFee - disc;
                    }
                    else if (propertyName == "Card" || propertyName == "Cash")
                    {
                        // Overpayment goes to Refund and underpayment to Balance, and one of them
                        // is always zero. Card 200 and Cash 300 against 453 give Refund 47 and
                        // Balance 0; Card 100 and Cash 300 give Refund 0 and Balance 53.
                        if (Card + Cash >= TotalAmount)
                        {
                            Refund = (Card + Cash) - TotalAmount;
                            Balance = decimal.Zero;
                        }
                        else
                        {
                            Refund = decimal.Zero;
                            Balance = TotalAmount - (Card + Cash);
                        }
                    }
                    else if (propertyName == "TotalAmount")
                    {
                        // The whole amount goes to one tender. Setting Card fires the Card rule
                        // with the old Cash, and the following Cash assignment fires it again, so
                        // Refund and Balance end up based on the final pair.
                        if (_viewModel._headerData.CardChecked)
                        {
                            Card = totalAmount;
                            Cash = decimal.Zero;
                        }
                        else
                        {
                            Cash = totalAmount;
                            Card = decimal.Zero;
                        }
                    }
                    else if (propertyName == "DiscRate")
                    {
                        // Same cap as for the fee: a rate over 100 becomes zero, and Disc is
                        // recomputed from the current fee.
                        if (discRate > 100)
                        {
                            DiscRate = decimal.Zero;
                        }
                        Disc = ConsultantFee * DiscRate / 100;
                    }
                    else if (propertyName == "Disc")
                    {
                        // A discount larger than the fee is dropped to zero, which re-enters this
                        // branch with zero before the lines below run.
                        if (Disc > ConsultantFee)
                            Disc = decimal.Zero;

                        GrossMinusDisc = consultantFee - disc;

                        // Recomputed here against the TotalAmount that rounding has just produced
                        // from the new GrossMinusDisc.
                        if (Card + Cash >= TotalAmount)
                        {
                            Refund = (Card + Cash) - TotalAmount;
                            Balance = decimal.Zero;
                        }
                        else
                        {
                            Refund = decimal.Zero;
                            Balance = TotalAmount - (Card + Cash);
                        }
                    }
                    else if (propertyName == "GrossMinusDisc")
                    {
                        RoundoffCalculationUsingRoundoffType();
                    }


                }
            }
        }

        /// <summary>
        /// Rounds GrossMinusDisc to whole units according to RoundoffType.Name and stores the
        /// result in TotalAmount, with the signed adjustment in Roundoff. Setting TotalAmount here
        /// triggers the Card/Cash split.
        /// </summary>
        private void RoundoffCalculationUsingRoundoffType()
        {
            var preRoundoffValue = grossMinusDisc;

            // Name is compared exactly, case included; any name not matched below gets the same
            // rounding as "Nearest Rupee".
            if (RoundoffType.Name == "Nearest Rupee")
            {
                // Halves round away from zero: 452.50 gives 453 with Roundoff 0.50, and 452.40
                // gives 452 with Roundoff -0.40.
                TotalAmount = decimal.Round(preRoundoffValue, 0, MidpointRounding.AwayFromZero);
                Roundoff = totalAmount - preRoundoffValue;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                // Always rounds up: 452.10 gives 453 with Roundoff 0.90.
                TotalAmount = Math.Ceiling(preRoundoffValue);
                Roundoff = totalAmount - preRoundoffValue;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                // Always rounds down: 452.90 gives 452 with Roundoff -0.90.
                TotalAmount = Math.Floor(preRoundoffValue);
                Roundoff = totalAmount - preRoundoffValue;
            }
            else if (RoundoffType.Name == "None")
            {
                // No rounding, so TotalAmount equals GrossMinusDisc exactly.
                TotalAmount = preRoundoffValue;
                Roundoff = decimal.Zero;
            }
            else
            {
                TotalAmount = decimal.Round(preRoundoffValue, 0, MidpointRounding.AwayFromZero);
                Roundoff = totalAmount - preRoundoffValue;
            }
        }

        /// <summary>
        /// Only stores the view model; no totals are computed until a setter runs.
        /// </summary>
        public HSPOutPatientsSummaryData(HSPAppointmentsBookingsViewModel viewModel)
        {
            _viewModel = viewModel;
        }

    }
}
