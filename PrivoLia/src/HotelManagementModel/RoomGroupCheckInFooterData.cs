/*
 * Stores the money figures and row count shown beneath the group check-in grid, as a flat set of
 * decimal values that start at zero. Nothing here computes one figure from another. Per-day and
 * whole-stay pairs, payment parts and the balance change only when a caller sets each of them.
 * Every setter funnels into FirePropertyChanged, which notifies subscribers. For the reservation
 * advance alone, it also writes the value on to the header data reached through the view model
 * given to the constructor. That header data must be in place on the view model before
 * ReservationAdvancePaid is first set.
 */
using System.ComponentModel;

namespace PrivoLia.HotelManagementModel
{
    /// <summary>
    /// Backing data for the group check-in footer totals. Every setter stores the value and raises
    /// PropertyChanged under its own name. There is no equality check, so assigning the same value
    /// still notifies.
    /// </summary>
    public class RoomGroupCheckInFooterData:INotifyPropertyChanged
    {
        /// <summary>
        /// Assigned once in the constructor and never replaced, so the footer stays bound to the
        /// view model it was built with.
        /// </summary>
        private RoomGroupCheckInViewModel _viewModel;

        private decimal roomRentPerDay = 0;
        /// <summary>
        /// Kept apart from RoomRent. Setting the daily rate does not scale or refresh the
        /// whole-stay rent, so both must be set together to stay in step.
        /// </summary>
        public decimal RoomRentPerDay
        {
            get
            {
                return roomRentPerDay;
            }
            set
            {
                roomRentPerDay = value;
                FirePropertyChanged("RoomRentPerDay");
            }
        }

        private decimal roomRent = 0;
        public decimal RoomRent
        {
            get
            {
                return roomRent;
            }
            set
            {
                roomRent = value;
                FirePropertyChanged("RoomRent");
            }
        }

        private decimal disc = 0;
        /// <summary>
        /// No range check is made, so a negative discount, or one larger than the rent, is stored
        /// as given.
        /// </summary>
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

        private decimal discRatePerDay = 0;
        /// <summary>
        /// A separate field from DiscPerDay near the end of the class. Setting one leaves the other
        /// unchanged.
        /// </summary>
        public decimal DiscRatePerDay
        {
            get
            {
                return discRatePerDay;
            }
            set
            {
                discRatePerDay = value;
                FirePropertyChanged("DiscRatePerDay");
            }
        }

        private decimal sTRatePerDay = 0;
        /// <summary>
        /// Likewise independent of STPerDay and of the whole-stay ST value.
        /// </summary>
        public decimal STRatePerDay
        {
            get
            {
                return sTRatePerDay;
            }
            set
            {
                sTRatePerDay = value;
                FirePropertyChanged("STRatePerDay");
            }
        }

        private decimal sT = 0;
        public decimal ST
        {
            get
            {
                return sT;
            }
            set
            {
                sT = value;
                FirePropertyChanged("ST");
            }
        }

        private decimal luxuryTax = 0;
        public decimal LuxuryTax
        {
            get
            {
                return luxuryTax;
            }
            set
            {
                luxuryTax = value;
                FirePropertyChanged("LuxuryTax");
            }
        }

        private decimal luxuryTaxPerDay = 0;
        public decimal LuxuryTaxPerDay
        {
            get
            {
                return luxuryTaxPerDay;
            }
            set
            {
                luxuryTaxPerDay = value;
                FirePropertyChanged("LuxuryTaxPerDay");
            }
        }

        private decimal guestCharge = 0;
        /// <summary>
        /// The guest charge pair follows the same rule: the per-day value does not feed the total.
        /// </summary>
        public decimal GuestCharge
        {
            get
            {
                return guestCharge;
            }
            set
            {
                guestCharge = value;
                FirePropertyChanged("GuestCharge");
            }
        }

        private decimal guestChargePerDay = 0;
        public decimal GuestChargePerDay
        {
            get
            {
                return guestChargePerDay;
            }
            set
            {
                guestChargePerDay = value;
                FirePropertyChanged("GuestChargePerDay");
            }
        }

        private decimal finalDiscPerDay = 0;
        public decimal FinalDiscPerDay
        {
            get
            {
                return finalDiscPerDay;
            }
            set
            {
                finalDiscPerDay = value;
                FirePropertyChanged("FinalDiscPerDay");
            }
        }

        private decimal finalDisc = 0;
        public decimal FinalDisc
        {
            get
            {
                return finalDisc;
            }
            set
            {
                finalDisc = value;
                FirePropertyChanged("FinalDisc");
            }
        }

        private decimal amountBeforeTaxesPerDay = 0;
        /// <summary>
        /// Not computed from rent minus discount. If RoomRentPerDay or FinalDiscPerDay changes,
        /// this keeps its old value until it is set.
        /// </summary>
        public decimal AmountBeforeTaxesPerDay
        {
            get
            {
                return amountBeforeTaxesPerDay;
            }
            set
            {
                amountBeforeTaxesPerDay = value;
                FirePropertyChanged("AmountBeforeTaxesPerDay");
            }
        }

        private decimal amountBeforeTaxes = 0;
        public decimal AmountBeforeTaxes
        {
            get
            {
                return amountBeforeTaxes;
            }
            set
            {
                amountBeforeTaxes = value;
                FirePropertyChanged("AmountBeforeTaxes");
            }
        }

        private decimal totalAmountPerDay = 0;
        public decimal TotalAmountPerDay
        {
            get
            {
                return totalAmountPerDay;
            }
            set
            {
                totalAmountPerDay = value;
                FirePropertyChanged("TotalAmountPerDay");
            }
        }

        private decimal totalAmount = 0;
        /// <summary>
        /// Not recomputed when any component above changes, so it must be set again after the parts
        /// it is meant to sum.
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
                FirePropertyChanged("TotalAmount");
            }
        }

        private decimal cash = 0;
        /// <summary>
        /// Cash and Card are stored separately, and neither setter touches TotalPaid or Balance.
        /// </summary>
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

        private decimal card = 0;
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

        private decimal totalPaid = 0;
        /// <summary>
        /// With Cash 500 and Card 300, TotalPaid keeps whatever it last held until a caller sets it
        /// to 800.
        /// </summary>
        public decimal TotalPaid
        {
            get
            {
                return totalPaid;
            }
            set
            {
                totalPaid = value;
                FirePropertyChanged("TotalPaid");
            }
        }

        private decimal balance = 0;
        /// <summary>
        /// Likewise stored, not derived. TotalAmount 1000 and TotalPaid 800 leave it unchanged
        /// until 200 is assigned.
        /// </summary>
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
                
        private decimal discPerDay = 0;
        public decimal DiscPerDay
        {
            get
            {
                return discPerDay;
            }
            set
            {
                discPerDay = value;
                FirePropertyChanged("DiscPerDay");
            }
        }

        private decimal sTPerDay = 0;
        public decimal STPerDay
        {
            get
            {
                return sTPerDay;
            }
            set
            {
                sTPerDay = value;
                FirePropertyChanged("STPerDay");
            }
        }

        /// <summary>
        /// The only whole-number total in the footer. All the money fields are decimal and start at
        /// 0.
        /// </summary>
        private int rowCount = 0;
        public int RowCount
        {
            get
            {
                return rowCount;
            }
            set
            {
                // Accepts any int, including negatives. Nothing here ties it to a row collection.
                rowCount = value;
                FirePropertyChanged("RowCount");
            }
        }

        private decimal epCharges = 0;
        /// <summary>
        /// Stored like the other figures and not folded into TotalAmount.
        /// </summary>
        public decimal EPCharges
        {
            get
            {
                return epCharges;
            }
            set
            {
                epCharges = value;
                FirePropertyChanged("EPCharges");
            }
        }

        private decimal ebCharges = 0;
        public decimal EBCharges
        {
            get
            {
                return ebCharges;
            }
            set
            {
                ebCharges = value;
                FirePropertyChanged("EBCharges");
            }
        }

        private decimal complimentaryAmount = 0;
        public decimal ComplimentaryAmount
        {
            get
            {
                return complimentaryAmount;
            }
            set
            {
                complimentaryAmount = value;
                FirePropertyChanged("ComplimentaryAmount");
            }
        }
        /// <summary>
        /// The header keeps its own copy of this value. It is refreshed from here whenever this
        /// property is set.
        /// </summary>
        private decimal reservationAdvancePaid = 0;
        public decimal ReservationAdvancePaid
        {
            get
            {
                return reservationAdvancePaid;
            }
            set
            {
                reservationAdvancePaid = value;
                // The footer's own listeners are told before the header copy is written, so an
                // exception thrown by one of them leaves the header value unchanged.
                FirePropertyChanged("ReservationAdvancePaid");
            }
        }
        /// <summary>
        /// The view model is held only so ReservationAdvancePaid can be copied into its header
        /// data. It is not checked for null here.
        /// </summary>
        public RoomGroupCheckInFooterData(RoomGroupCheckInViewModel viewModel)
        {
            // Nothing else is initialised here, so every figure keeps its declared zero until set.
            _viewModel = viewModel;
        }
        public event PropertyChangedEventHandler PropertyChanged;
        public void FirePropertyChanged(string propertyName)
        {
            // PropertyChanged here has no default handler, so it stays null until the screen
            // subscribes. Until then, no setter raises the footer's own notification.
            if (this.PropertyChanged != null)
            {
                // A null or empty name raises nothing. A null name also fails the
                // ReservationAdvancePaid test below, so such a call has no effect at all.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The name is passed exactly as given, so listeners must match the casing each
                    // setter uses.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            // Forwarding happens only after the footer's own listeners have been told. It
            // sits outside the subscriber check, so the header is updated even with no handler
            // attached. The header does not copy the value back, so this cannot loop.
            if ("ReservationAdvancePaid".Equals(propertyName))
            {
                // Needs both _viewModel and its _groupCheckInheaderdata to be non-null at
                // this point, otherwise this throws. The header setter then raises its own
                // ReservationAdvancePaid notification.
                _viewModel._groupCheckInheaderdata.ReservationAdvancePaid = ReservationAdvancePaid;
            }
        }
    }
}
