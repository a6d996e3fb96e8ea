/*
 * Holds one room row of a group check-in and keeps its money figures consistent as fields are
 * edited. Every property setter stores its value and calls FirePropertyChanged, which first
 * notifies listeners and then, by property name, assigns dependent properties. Those assignments
 * run their own cases, so one edit ripples down a chain such as rent, discount, assessable value,
 * service tax, per-day total, stay total and balance. Per-day figures are kept apart from stay
 * totals, which are per-day values multiplied by Days. The view model passed to the constructor
 * supplies the Inclusive flag read from its header data and is asked for tax rates when rent or
 * discount changes.
 */
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class GroupCheckInBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Must be non-null before RoomRentPerDay, DiscRate or DiscPerDay is set, because
        /// CalculateLT and CalculateST dereference it without a check. When it is null,
        /// GetAssessableValue and GetAssessableValueForLT return 0 and GetTotalAmountPerDay uses
        /// the tax-exclusive formula.
        /// </summary>
        private GroupCheckInViewModel _viewModel;

        public GroupCheckInBodyData(GroupCheckInViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        /// <summary>
        /// Starting with an empty handler keeps the event non-null with no subscribers, so the null
        /// check in FirePropertyChanged passes and the recalculation switch still runs.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate {
        };

        /// <summary>
        /// Raises PropertyChanged for the name, then recalculates whatever depends on it. Setters
        /// never compare old and new values, so assigning an equal value still runs the whole
        /// cascade. A null or empty name does nothing, and names with no case only notify.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are notified before dependents are updated, so a handler that
                    // reads other properties during this notice still sees the old derived values.
                    this.PropertyChanged((object)this, new PropertyChangedEventArgs(propertyName));
                    switch (propertyName)
                    {
                        // A null assignment is replaced by a new empty instance. That assignment
                        // re-enters this method with a non-null value and stops, so Room is not
                        // left null after a set.
                        case "Room":
                            if (Room == null)
                                Room = new CommonMstData();
                            break;
                        // Same null replacement as Room.
                        case "RoomTypes":
                            if (RoomTypes == null)
                                RoomTypes = new CommonMstData();
                            break;
                        // Same null replacement, with a new HotelRoomTypesMstData.
                        case "RoomType":
                            if (RoomType == null)
                                RoomType = new HotelRoomTypesMstData();
                            break;
                        // A rent change keeps DiscRate and FinalDiscRate fixed and recomputes the
                        // amounts from them: rent 2000 with DiscRate 10 gives DiscPerDay 200 and
                        // net rent 1800. Each assignment runs its own case, so setting DiscPerDay
                        // already refreshes net rent, assessable value, Disc and service tax, and
                        // the later lines repeat some of that work with the new rent in place.
                        case "RoomRentPerDay":
                            DiscPerDay = RoomRentPerDay * DiscRate / 100;
                            FinalDiscPerDay = RoomRentPerDay * FinalDiscRate / 100;
                            RoomRentPerDayMinusDiscPerDay = RoomRentPerDay - DiscPerDay;
                            CalculateLT();
                            CalculateST();
                            // Luxury tax is assessed on the gross per-day rent, before any
                            // discount; the AssValForLuxTax case then recomputes LuxuryTaxPerDay.
                            AssValForLuxTax = GetAssessableValueForLT();
                            RoomRent = (RoomRentPerDay * Days);
                            break;
                        // hitDisc breaks the loop between rate and amount: DiscRate sets
                        // DiscPerDay, whose case would set DiscRate again. While the flag is up
                        // the inner case is skipped and the outer one finishes the update.
                        // Example: rent 2000 and DiscRate 15 give DiscPerDay 300, net rent 1700
                        // and, for 3 days, Disc 900.
                        case "DiscRate":
                            if (!hitDisc)
                            {
                                hitDisc = true;
                                DiscPerDay = RoomRentPerDay * DiscRate / 100;
                                RoomRentPerDayMinusDiscPerDay = RoomRentPerDay - DiscPerDay;
                                AssValForLuxTax = GetAssessableValueForLT();
                                Disc = DiscPerDay * Days;
                                CalculateST();
                                hitDisc = false;
                            }
                            break;
                        // The reverse direction, where an amount per day yields the rate: 150 off
                        // a 1500 rent gives DiscRate 10. With zero or negative rent the rate keeps
                        // its old value, so no division by zero occurs.
                        case "DiscPerDay":
                            if (!hitDisc)
                            {
                                hitDisc = true;

                                if (RoomRentPerDay > 0)
                                    DiscRate = DiscPerDay * 100 / RoomRentPerDay;

                                RoomRentPerDayMinusDiscPerDay = RoomRentPerDay - DiscPerDay;
                                AssValForLuxTax = GetAssessableValueForLT();
                                Disc = DiscPerDay * Days;
                                CalculateST();
                                hitDisc = false;
                            }
                            break;
                        // The final discount follows the same rate/amount pattern with its own
                        // guard. It is not taken off the assessable value; GetTotalAmountPerDay
                        // subtracts it after taxes.
                        case "FinalDiscRate":
                            if (!hitFinalDisc)
                            {
                                hitFinalDisc = true;

                                FinalDiscPerDay = RoomRentPerDay * FinalDiscRate / 100;
                                FinalDisc = FinalDiscPerDay * Days;
                                TotalAmountPerDay = GetTotalAmountPerDay();

                                hitFinalDisc = false;
                            }
                            break;
                        // Derives FinalDiscRate from the amount only when rent is positive, as
                        // DiscPerDay does for DiscRate.
                        case "FinalDiscPerDay":
                            if (!hitFinalDisc)
                            {
                                hitFinalDisc = true;

                                if (RoomRentPerDay > 0)
                                    FinalDiscRate = FinalDiscPerDay * 100 / RoomRentPerDay;

                                FinalDisc = FinalDiscPerDay * Days;
                                TotalAmountPerDay = GetTotalAmountPerDay();

                                hitFinalDisc = false;
                            }
                            break;
                        // GuestCharge is entered for the whole stay and spread over the days: 900
                        // over 3 days gives GuestChargePerDay 300. GuestChargePerDay has no case
                        // of its own, so the per-day total is refreshed here directly.
                        case "GuestCharge":
                            if (Days > 0)
                                GuestChargePerDay = GuestCharge / Days;
                            TotalAmountPerDay = GetTotalAmountPerDay();
                            break;
                        // Net rent is the base for service tax; GetAssessableValue decides whether
                        // tax is backed out of it.
                        case "RoomRentPerDayMinusDiscPerDay":
                            AssVal = GetAssessableValue();
                            break;
                        // Service tax per day is the rate applied to the assessable value, so 1600
                        // at 12.5 gives 200. The STPerDay case then sets ST for the whole stay.
                        case "AssVal":
                            STPerDay = AssVal * STRate / 100;
                            TotalAmountPerDay = GetTotalAmountPerDay();
                            break;
                        // The inclusive back-out divides by 100 plus STRate, so a rate change must
                        // recompute the assessable value.
                        case "STRate":
                            AssVal = GetAssessableValue();
                            break;
                        case "STPerDay":
                            ST = STPerDay * Days;
                            break;
                        // Rounded to two decimals with Math.Round's default rule, which sends
                        // midpoints to the even digit. A 2000 base at rate 12 gives 240.00.
                        case "LuxuryTaxRate":
                            decimal amt = GetAssessableValueForLT();
                            this.LuxuryTaxPerDay = Math.Round((amt * luxuryTaxRate) / 100, 2);
                            break;
                        // The value just stored is not used. The base is taken again from
                        // GetAssessableValueForLT, so luxury tax here follows the current
                        // RoomRentPerDay.
                        case "AssValForLuxTax":
                            var amt2 = GetAssessableValueForLT();
                            this.LuxuryTaxPerDay = Math.Round((amt2 * luxuryTaxRate) / 100, 2);
                            break;
                        // Scales luxury tax to the stay and folds the new per-day amount into the
                        // per-day total.
                        case "LuxuryTaxPerDay":
                            LuxuryTax = LuxuryTaxPerDay * Days;
                            TotalAmountPerDay = GetTotalAmountPerDay();
                            break;
                        // AmountBeforeTaxesPerDay strips the three taxes back out of the per-day
                        // total. A total of 2340 with service tax 200, VAT 0 and luxury tax 240
                        // gives 1900.
                        case "TotalAmountPerDay":
                            TotalAmount = TotalAmountPerDay * Days;
                            AmountBeforeTaxesPerDay = TotalAmountPerDay - STPerDay - VATPerDay - LuxuryTaxPerDay;
                            break;
                        // Balance never goes below zero: a total of 5000 with 6000 paid gives 0,
                        // not -1000. The AdvancePaid case applies the same rule.
                        case "TotalAmount":
                            if (TotalAmount - AdvancePaid > 0)
                            {
                                Balance = TotalAmount - AdvancePaid;
                            }
                            else
                            {
                                Balance = 0;
                            }
                            break;
                        case "AmountBeforeTaxesPerDay":
                            AmountBeforeTaxes = AmountBeforeTaxesPerDay * Days;
                            break;
                        // AdvancePaid is the sum of the three payment fields, and its own case
                        // refreshes Balance. For example, 1000 cash, 500 card and 2000 advance
                        // give 3500.
                        case "Cash":
                        case "Card":
                            AdvancePaid = Cash + Card + Advance;
                            break;
                        case "Advance":
                            AdvancePaid = Cash + Card + Advance;
                            break;
                        case "AdvancePaid":
                            if (TotalAmount - AdvancePaid > 0)
                            {
                                Balance = TotalAmount - AdvancePaid;
                            }
                            else
                            {
                                Balance = 0;
                            }
                            break;

                        // A change in the number of days rescales every stay total from its
                        // per-day figure and spreads GuestCharge again. With zero days the per-day
                        // guest charge is set to 0 instead of dividing. Days starts at 1, so
                        // per-day and stay figures match until it changes.
                        case "Days":
                            RoomRent = RoomRentPerDay * Days;
                            Disc = DiscPerDay * Days;
                            ST = STPerDay * Days;
                            VAT = VATPerDay * Days;
                            LuxuryTax = LuxuryTaxPerDay * Days;
                            FinalDisc = FinalDiscPerDay * Days;
                            if (Days > 0)
                                GuestChargePerDay = GuestCharge / Days;
                            else
                                GuestChargePerDay = 0;
                            TotalAmountPerDay = GetTotalAmountPerDay();
                            AmountBeforeTaxes = AmountBeforeTaxesPerDay * Days;
                            break;
                        // No property in this class raises "Inclusive". This case runs only when a
                        // caller passes that name, and it refreshes the assessable value and,
                        // through the AssValForLuxTax case, the luxury tax.
                        case "Inclusive":
                            AssVal = GetAssessableValue();
                            FirePropertyChanged("AssValForLuxTax");
                            break;
                        case "Send":
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Gives the service-tax base, reading backing fields so no notices fire. When the header's
        /// Inclusive flag is true, net rent is taken to contain the tax and the tax is backed out:
        /// 1800 at STRate 12.5 gives 1800 × 100 / 112.5 = 1600. Otherwise net rent itself is the
        /// base. It returns 0 when rent is not positive or no view model is set.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if(RoomRentPerDay > 0)
            {
                if (_viewModel != null)
                {
                    if (_viewModel._groupCheckInheaderdata.Inclusive == true)
                    {
                        return (roomRentPerDayMinusDiscPerDay * 100) / (100 + stRate);
                    }
                    else
                    {
                        return roomRentPerDayMinusDiscPerDay;
                    }
                }
            }
            return 0;            
        }

        /// <summary>
        /// Delegates to the view model's GetLuxuryTaxRates. It passes this row and the TaxesResult
        /// of the view model's _bodyData, rather than reading this row's TaxesResult field.
        /// </summary>
        private void CalculateLT()   //LT calculation
        {
            _viewModel.GetLuxuryTaxRates(this, _viewModel._bodyData.TaxesResult);
        }
        /// <summary>
        /// Delegates in the same way to GetServiceTaxRates.
        /// </summary>
        private void CalculateST()   //ST calculation
        {
            _viewModel.GetServiceTaxRates(this, _viewModel._bodyData.TaxesResult);
        }
        /// <summary>
        /// Gives the luxury-tax base: the gross per-day rent when a view model is set and rent is
        /// positive, and 0 otherwise. Discounts do not reduce it.
        /// </summary>
        private decimal GetAssessableValueForLT()
        {
            if (_viewModel != null)
            {
                if (RoomRentPerDay > 0)
                {
                    return roomRentPerDay;
                }
            }
            else
            {
                return 0;
            }
            return 0;
        }

        /// <summary>
        /// In inclusive mode net rent already holds the taxes, so only guest charge and final
        /// discount adjust it. Otherwise service tax, VAT and luxury tax per day are added, as in
        /// 1800 + 200 + 0 + 240 + 300 − 50 = 2490. Without a view model the exclusive formula is
        /// used.
        /// </summary>
        private decimal GetTotalAmountPerDay()
        {
            if (_viewModel != null)
            {
                if (_viewModel._groupCheckInheaderdata.Inclusive == true)
                {
                    return roomRentPerDayMinusDiscPerDay + guestChargePerDay - finalDiscPerDay;
                }
                else
                {
                    return roomRentPerDayMinusDiscPerDay + stPerDay + vatPerDay + luxuryTaxPerDay + guestChargePerDay - finalDiscPerDay;
                }
            }
            else
            {
                return roomRentPerDayMinusDiscPerDay + stPerDay + vatPerDay + luxuryTaxPerDay + guestChargePerDay - finalDiscPerDay;
            }
        }

        #region Properties
        private decimal advance = 0;
        public decimal Advance
        {
            set
            {
                advance = value;
                FirePropertyChanged("Advance");
            }
            get
            {

                return advance;
            }
        }

        private CommonMstData room = new CommonMstData();
        public CommonMstData Room
        {
            set
            {
                room = value;
                FirePropertyChanged("Room");
            }
            get
            {

                return room;
            }
        }

        private CommonMstData roomTypes = new CommonMstData();
        public CommonMstData RoomTypes
        {
            set
            {
                roomTypes = value;
                FirePropertyChanged("RoomTypes");
            }
            get
            {

                return roomTypes;
            }
        }

        private HotelRoomTypesMstData roomType = new HotelRoomTypesMstData();
        public HotelRoomTypesMstData RoomType
        {
            set
            {
                roomType = value;
                FirePropertyChanged("RoomType");
            }
            get
            {

                return roomType;
            }
        }

        private decimal roomRent = 0;
        public decimal RoomRent
        {
            set
            {
                roomRent = value;
                FirePropertyChanged("RoomRent");
            }
            get
            {

                return roomRent;
            }
        }

        /// <summary>
        /// Starts at 1 so that each stay total equals its per-day figure until the length of stay
        /// is set.
        /// </summary>
        private int days = 1;
        public int Days
        {
            set
            {
                days = value;

                FirePropertyChanged("Days");
            }
            get
            {
                return days;
            }
        }


        private decimal discRate = 0;
        public decimal DiscRate
        {
            set
            {
                discRate = value;

                FirePropertyChanged("DiscRate");
            }
            get
            {
                return discRate;
            }
        }

        private decimal disc = 0;
        public decimal Disc
        {
            set
            {
                disc = value;

                FirePropertyChanged("Disc");
            }
            get
            {
                return disc;
            }
        }


        private decimal guestCharge = 0;
        public decimal GuestCharge
        {
            set
            {
                guestCharge = value;

                FirePropertyChanged("GuestCharge");
            }
            get
            {
                return guestCharge;
            }
        }

        private decimal totalAmount = 0;
        public decimal TotalAmount
        {
            set
            {
                totalAmount = value;

                FirePropertyChanged("TotalAmount");
            }
            get
            {
                return totalAmount;
            }
        }

        private decimal balance = 0;
        public decimal Balance
        {
            set
            {
                balance = value;

                FirePropertyChanged("Balance");
            }
            get
            {
                return balance;
            }
        }

        private decimal advancePaid = 0;
        public decimal AdvancePaid
        {
            set
            {
                advancePaid = value;

                FirePropertyChanged("AdvancePaid");
            }
            get
            {
                return advancePaid;
            }
        }

        private decimal cash = 0;
        public decimal Cash
        {
            set
            {
                cash = value;

                FirePropertyChanged("Cash");
            }
            get
            {
                return cash;
            }
        }
        private decimal card = 0;
        public decimal Card
        {
            set
            {
                card = value;

                FirePropertyChanged("Card");
            }
            get
            {
                return card;
            }
        }

        private decimal discPerDay = 0;
        public decimal DiscPerDay
        {
            set
            {
                discPerDay = value;

                FirePropertyChanged("DiscPerDay");
            }
            get
            {
                return discPerDay;
            }
        }

        private decimal roomRentPerDay = 0;
        public decimal RoomRentPerDay
        {
            set
            {
                roomRentPerDay = value;

                FirePropertyChanged("RoomRentPerDay");
            }
            get
            {
                return roomRentPerDay;
            }
        }

        /// <summary>
        /// Backed by the public field rciTransId. Writing that field directly skips the change
        /// notice.
        /// </summary>
        public long RcitransId
        {
            set
            {
                rciTransId = value;

                FirePropertyChanged("RcitransId");
            }
            get
            {
                return rciTransId;
            }
        }


        /// <summary>
        /// The "Send" case does nothing, so setting Send only notifies listeners.
        /// </summary>
        private int send = 0;
        public int Send
        {
            set
            {
                send = value;
                FirePropertyChanged("Send");
            }
            get
            {

                return send;
            }
        }

        private decimal stRate = 0;
        private decimal st = 0;
        /// <summary>
        /// STAccountId and the other account ids are plain public fields and raise no change
        /// notice.
        /// </summary>
        public long STAccountId = 0;
        public decimal ST
        {
            set
            {
                st = value;

                FirePropertyChanged("ST");
            }
            get
            {
                return st;
            }
        }
        public decimal STRate
        {
            set
            {
                stRate = value;

                FirePropertyChanged("STRate");
            }
            get
            {
                return stRate;
            }
        }

        private decimal luxuryTax = 0;
        private decimal luxuryTaxRate = 0;
        public long luxuryTaxAccountId = 0;

        private decimal finalDiscRate = 0;
        private decimal finalDisc = 0;

        private decimal vatPerDay = 0;
        public long VATAccountId = 0;

        private decimal stPerDay = 0;
        public string TaxesResult = string.Empty;
        public long rciTransId = 0;

        private decimal totalAmountPerDay = 0;
        private decimal luxuryTaxPerDay = 0;
        private decimal finalDiscPerDay = 0;

        /// <summary>
        /// Read directly by GetAssessableValue and GetTotalAmountPerDay, so those helpers see the
        /// value without triggering a cascade.
        /// </summary>
        private decimal roomRentPerDayMinusDiscPerDay = 0;

        private decimal assValForLuxTax = 0;

        private decimal vat = 0;
        public decimal VAT
        {
            set
            {
                vat = value;

                FirePropertyChanged("VAT");
            }
            get
            {
                return vat;
            }
        }
        public decimal LuxuryTax
        {
            set
            {
                luxuryTax = value;

                FirePropertyChanged("LuxuryTax");
            }
            get
            {
                return luxuryTax;
            }
        }
        public decimal FinalDisc
        {
            set
            {
                finalDisc = value;

                FirePropertyChanged("FinalDisc");
            }
            get
            {
                return finalDisc;
            }
        }
        public decimal FinalDiscRate
        {
            set
            {
                finalDiscRate = value;

                FirePropertyChanged("FinalDiscRate");
            }
            get
            {
                return finalDiscRate;
            }
        }
        public decimal LuxuryTaxRate
        {
            set
            {
                luxuryTaxRate = value;

                FirePropertyChanged("LuxuryTaxRate");
            }
            get
            {
                return luxuryTaxRate;
            }
        }



        public decimal STPerDay
        {
            set
            {
                stPerDay = value;

                FirePropertyChanged("STPerDay");
            }
            get
            {
                return stPerDay;
            }
        }
        public decimal TotalAmountPerDay
        {
            set
            {
                totalAmountPerDay = value;

                FirePropertyChanged("TotalAmountPerDay");
            }
            get
            {
                return totalAmountPerDay;
            }
        }
        public decimal LuxuryTaxPerDay
        {
            set
            {
                luxuryTaxPerDay = value;

                FirePropertyChanged("LuxuryTaxPerDay");
            }
            get
            {
                return luxuryTaxPerDay;
            }
        }
        public decimal FinalDiscPerDay
        {
            set
            {
                finalDiscPerDay = value;

                FirePropertyChanged("FinalDiscPerDay");
            }
            get
            {
                return finalDiscPerDay;
            }
        }
        /// <summary>
        /// No case reacts to VATPerDay. A new value reaches TotalAmountPerDay only when Days,
        /// AssVal, GuestCharge, LuxuryTaxPerDay or a final-discount field next recomputes it, and
        /// it reaches VAT only on a Days change.
        /// </summary>
        public decimal VATPerDay
        {
            set
            {
                vatPerDay = value;

                FirePropertyChanged("VATPerDay");
            }
            get
            {
                return vatPerDay;
            }
        }


        private decimal amountBeforeTaxesPerDay = 0;
        private decimal amountBeforeTaxes = 0;
        private decimal guestChargePerDay = 0;
        public decimal AmountBeforeTaxes
        {
            set
            {
                amountBeforeTaxes = value;

                FirePropertyChanged("AmountBeforeTaxes");
            }
            get
            {
                return amountBeforeTaxes;
            }
        }
        public decimal AmountBeforeTaxesPerDay
        {
            set
            {
                amountBeforeTaxesPerDay = value;

                FirePropertyChanged("AmountBeforeTaxesPerDay");
            }
            get
            {
                return amountBeforeTaxesPerDay;
            }
        }
        /// <summary>
        /// Has no case of its own, so a direct assignment does not refresh TotalAmountPerDay. The
        /// GuestCharge and Days cases are the ones that set it and then recompute the total.
        /// </summary>
        public decimal GuestChargePerDay
        {
            set
            {
                guestChargePerDay = value;
                FirePropertyChanged("GuestChargePerDay");
            }
            get
            {
                return guestChargePerDay;
            }
        }
        public decimal RoomRentPerDayMinusDiscPerDay
        {
            set
            {
                roomRentPerDayMinusDiscPerDay = value;

                FirePropertyChanged("RoomRentPerDayMinusDiscPerDay");
            }
            get
            {
                return roomRentPerDayMinusDiscPerDay;
            }
        }


        public decimal AssValForLuxTax
        {
            set
            {
                assValForLuxTax = value;

                FirePropertyChanged("AssValForLuxTax");
            }
            get
            {
                return assValForLuxTax;
            }
        }

        /// <summary>
        /// These flags guard the two rate/amount pairs. Each is raised at the start of one case and
        /// lowered at its end, so the matching case reached through the nested setter is skipped.
        /// </summary>
        private bool hitDisc = false;
        private bool hitFinalDisc = false;

        private decimal assVal = 0;
        public decimal AssVal
        {
            set
            {
                assVal = value;

                FirePropertyChanged("AssVal");
            }
            get
            {
                return assVal;
            }
        }
        #endregion
    }
}
