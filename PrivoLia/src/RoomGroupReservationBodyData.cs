/*
 * Holds one row of a group room reservation as a WPF-bindable object and keeps its money fields
 * consistent. Every property setter stores its value and calls FirePropertyChanged, which raises
 * PropertyChanged and then recomputes the fields that depend on that name. Those recomputations go
 * through other setters, so a single edit cascades depth-first: for example RoomRentPerDay leads
 * to DiscPerDay, then the assessable value, then STPerDay, then TotalAmountPerDay, then
 * TotalAmount, then Balance. The row reads Days, Inclusive, IsIGST and TaxesResult from the owning
 * view model's header. It calls back into the view model for room rates, tax rates, available room
 * counts and footer totals.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Windows;
using System.Windows.Controls;

namespace PrivoLia
{
    public class RoomGroupReservationBodyData : System.ComponentModel.INotifyPropertyChanged
    {
        CommonMstData room = new CommonMstData();
        HotelRoomTypesMstData roomType = new HotelRoomTypesMstData();
        /// <summary>
        /// Discount percentage; per-day amounts use it as rent * discRate / 100.
        /// </summary>
        decimal discRate = 0;
        decimal disc = 0;
        decimal guestCharge = 0;
        decimal totalAmount = 0;
        decimal advancePaid = 0;

        decimal discPerDay = 0;
        decimal roomRentPerDay = 0;

        /// <summary>
        /// Tax percentage applied to the assessable value, or to the raw per-day rent when the GST
        /// option below says so.
        /// </summary>
        decimal stRate = 0;
        decimal st = 0;
        /// <summary>
        /// Public fields such as this one are written without raising PropertyChanged, so bound
        /// controls do not see changes to them.
        /// </summary>
        public long STAccountId = 0;

        /// <summary>
        /// Percentage for a second discount that is subtracted only in the per-day total, after the
        /// taxes have been worked out, so it never lowers the assessable value.
        /// </summary>
        decimal finalDiscRate = 0;
        decimal finalDisc = 0;

        decimal stPerDay = 0;
        decimal totalAmountPerDay = 0;
        decimal finalDiscPerDay = 0;
        decimal amountBeforeTaxes = 0;
        decimal amountBeforeTaxesPerDay = 0;
        decimal guestChargePerDay = 0;
        /// <summary>
        /// Per-day rent after the first discount; both assessable-value methods and the per-day
        /// total start from it.
        /// </summary>
        decimal roomRentPerDayMinusDiscPerDay = 0;
        decimal assValForLuxTax = 0;
        decimal roomRent = 0;

        /// <summary>
        /// Starts at 1, but the Days branch replaces it with the header's day count whenever that
        /// branch runs.
        /// </summary>
        int days = 1;
        int availNoofRooms = 0;
        /// <summary>
        /// Number of rooms this row covers; per-day amounts are multiplied by days and by this
        /// count to get row totals.
        /// </summary>
        int roomsCount = 1;
        /// <summary>
        /// No branch here derives this value. It only changes through VATPerDay, and it reaches VAT
        /// only when the Days branch runs.
        /// </summary>
        decimal vatPerDay = 0;
        decimal balance = 0;
        decimal vat = 0;
        decimal cash = 0;
        decimal card = 0;
        decimal advance = 0;

        /// <summary>
        /// The shown tax calls pass the header's TaxesResult, not this field.
        /// </summary>
        public string TaxesResult = string.Empty;

        CommonMstData roomTypes = new CommonMstData();
        CommonMstData occupancyType = new CommonMstData();
        CommonMstData roomPlanning = new CommonMstData();

        decimal complimentaryAmount = 0;

        public long VATAccountId = 0;
        public long rciTransId = 0;

        string roomCheckInSeries = string.Empty;
        int roomCheckInVoucherNo = 0;
        int extraPersons = 0;
        int extraBeds = 0;
        decimal epCharges = 0;
        decimal ebCharges = 0;
        int send = 0;
        int select = 0;
        long roomTransId = 0;
        int rNo = 0;
        int isNewTransId = 0;

        decimal luxuryTax = 0;
        decimal luxuryTaxRate = 0;
        decimal luxuryTaxPerDay = 0;
        public long luxuryTaxAccountId = 0;
        decimal assVal = 0;

        /// <summary>
        /// Its branch sets LuxuryTax to the per-day amount times days alone, whereas ST, Disc and
        /// RoomRent also multiply by roomsCount.
        /// </summary>
        public decimal LuxuryTaxPerDay { get { return luxuryTaxPerDay; } set { luxuryTaxPerDay = value; FirePropertyChanged("LuxuryTaxPerDay"); } }
        public decimal LuxuryTaxRate { get { return luxuryTaxRate; } set { luxuryTaxRate = value; FirePropertyChanged("LuxuryTaxRate"); } }
        public decimal LuxuryTax { get { return luxuryTax; } set { luxuryTax = value; FirePropertyChanged("LuxuryTax"); } }

        public int IsNewTransId { get { return isNewTransId; } set { isNewTransId = value; FirePropertyChanged("IsNewTransId"); } }

        public int RNo { get { return rNo; } set { rNo = value; FirePropertyChanged("RNo"); } }

        public long RoomTransId { get { return roomTransId; } set { roomTransId = value; FirePropertyChanged("RoomTransId"); } }

        /// <summary>
        /// Setting this looks up EPCharges for the count through ListHelper and refreshes the
        /// per-day total.
        /// </summary>
        public int ExtraPersons { get { return extraPersons; } set { extraPersons = value; FirePropertyChanged("ExtraPersons"); } }
        public int ExtraBeds { get { return extraBeds; } set { extraBeds = value; FirePropertyChanged("ExtraBeds"); } }

        public decimal EPCharges { get { return epCharges; } set { epCharges = value; FirePropertyChanged("EPCharges"); } }
        public decimal EBCharges { get { return ebCharges; } set { ebCharges = value; FirePropertyChanged("EBCharges"); } }
        public int RoomCheckInVoucherNo { get { return roomCheckInVoucherNo; } set { roomCheckInVoucherNo = value; FirePropertyChanged("RoomCheckInVoucherNo"); } }

        public int Select { get { return select; } set { select = value; FirePropertyChanged("Select"); } }

        /// <summary>
        /// Holds a value only; no recalculation follows from it.
        /// </summary>
        public int AvailNoofRooms { get { return availNoofRooms; } set { availNoofRooms = value; FirePropertyChanged("AvailNoofRooms"); } }
        /// <summary>
        /// Its branch re-runs the Days branch, which rebuilds every row total with the new room
        /// count.
        /// </summary>
        public int RoomsCount { get { return roomsCount; } set { roomsCount = value; FirePropertyChanged("RoomsCount"); } }

        public string RoomCheckInSeries
        {
            get
            {
                return roomCheckInSeries;
            }
            set
            {
                roomCheckInSeries = value; FirePropertyChanged("RoomCheckInSeries");
            }
        }



        /// <summary>
        /// A null assignment is swapped for a new empty instance by the handler.
        /// </summary>
        public CommonMstData RoomTypes
        {
            get
            {
                return roomTypes;
            }
            set
            {
                roomTypes = value; FirePropertyChanged("RoomTypes");
            }
        }

        /// <summary>
        /// Besides the null guard, changing this re-reads the room rates for the current RoomType.
        /// </summary>
        public CommonMstData OccupancyType
        {
            get
            {
                return occupancyType;
            }
            set
            {
                occupancyType = value; FirePropertyChanged("OccupancyType");
            }
        }

        /// <summary>
        /// Changing the plan fetches its complimentary amount and refreshes the per-day total.
        /// </summary>
        public CommonMstData RoomPlanning
        {
            get
            {
                return roomPlanning;
            }
            set
            {
                roomPlanning = value; FirePropertyChanged("RoomPlanning");
            }
        }

        /// <summary>
        /// Setting this directly refreshes nothing. It enters the total only when some other branch
        /// recomputes TotalAmountPerDay.
        /// </summary>
        public decimal ComplimentaryAmount
        {
            get
            {
                return complimentaryAmount;
            }
            set
            {
                complimentaryAmount = value; FirePropertyChanged("ComplimentaryAmount");
            }
        }

        /// <summary>
        /// Advance is added into AdvancePaid, but unlike Cash and Card it does not trigger a footer
        /// update.
        /// </summary>
        public decimal Advance
        {
            get
            {
                return advance;
            }
            set
            {
                advance = value; FirePropertyChanged("Advance");
            }
        }

        /// <summary>
        /// Cash, Card and Advance are summed into AdvancePaid, and that sum drives Balance.
        /// </summary>
        public decimal Cash
        {
            get
            {
                return cash;
            }
            set
            {
                cash = value; FirePropertyChanged("Cash");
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
                card = value; FirePropertyChanged("Card");
            }
        }

        /// <summary>
        /// The totals VAT and TotalAmountPerDay pick up a new value here only on their next
        /// recompute.
        /// </summary>
        public decimal VATPerDay
        {
            get
            {
                return vatPerDay;
            }
            set
            {
                vatPerDay = value; FirePropertyChanged("VATPerDay");
            }
        }

        /// <summary>
        /// The value assigned here is overwritten from the header in the Days branch. For example,
        /// setting 5 while the header holds 3 raises the event for 5, then stores 3 and builds the
        /// totals with 3.
        /// </summary>
        public int Days
        {
            get
            {
                return days;
            }
            set
            {
                days = value;
                FirePropertyChanged("Days");
            }
        }

        /// <summary>
        /// Normally derived as GuestCharge / days rather than typed in.
        /// </summary>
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

        /// <summary>
        /// Per-day total minus STPerDay and VATPerDay only; the luxury tax stays inside this
        /// figure.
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

        /// <summary>
        /// Its branch updates ST but not the per-day total; the AssVal branch refreshes the total
        /// right after setting this.
        /// </summary>
        public decimal STPerDay
        {
            get
            {
                return stPerDay;
            }
            set
            {
                stPerDay = value;
                FirePropertyChanged("STPerDay");
            }
        }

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

        /// <summary>
        /// Only recomputes FinalDiscPerDay from the current per-day rent.
        /// </summary>
        public decimal FinalDiscRate
        {
            get
            {
                return finalDiscRate;
            }
            set
            {
                finalDiscRate = value;
                FirePropertyChanged("FinalDiscRate");
            }
        }

        public decimal ST
        {
            get
            {
                return st;
            }
            set
            {
                st = value;
                FirePropertyChanged("ST");
            }
        }

        /// <summary>
        /// Recomputes AssVal, because the inclusive back-calculation divides by 100 + stRate.
        /// </summary>
        public decimal STRate
        {
            get
            {
                return stRate;
            }
            set
            {
                stRate = value;
                FirePropertyChanged("STRate");
            }
        }

        /// <summary>
        /// Main input of the row; its branch drives the discount, tax and total chain.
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

        /// <summary>
        /// Its branch recomputes the discounted rent, Disc, tax rates and both assessable values.
        /// </summary>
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

        public CommonMstData Room
        {
            get
            {
                return room;
            }
            set
            {
                room = value;
                FirePropertyChanged("Room");
            }
        }

        /// <summary>
        /// Changing the type refreshes available rooms in the view model, reloads rates and pulls
        /// Days from the header.
        /// </summary>
        public HotelRoomTypesMstData RoomType
        {
            get
            {
                return roomType;
            }
            set
            {
                roomType = value;
                FirePropertyChanged("RoomType");
            }
        }

        /// <summary>
        /// Row total of rent over days and rooms; nothing depends on it here.
        /// </summary>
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

        /// <summary>
        /// Row total of the first discount, kept in step with DiscPerDay.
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

        /// <summary>
        /// Guest charge for the whole stay; the per-day share comes from dividing by days.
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


        public decimal RoomRentPerDayMinusDiscPerDay
        {
            get
            {
                return roomRentPerDayMinusDiscPerDay;
            }
            set
            {
                roomRentPerDayMinusDiscPerDay = value;
                FirePropertyChanged("RoomRentPerDayMinusDiscPerDay");
            }
        }

        public decimal AssValForLuxTax
        {
            get
            {
                return assValForLuxTax;
            }
            set
            {
                assValForLuxTax = value;
                FirePropertyChanged("AssValForLuxTax");
            }
        }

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

        /// <summary>
        /// Per-day taxable value; its branch turns it into STPerDay.
        /// </summary>
        public decimal AssVal
        {
            get
            {
                return assVal;
            }
            set
            {
                assVal = value;
                FirePropertyChanged("AssVal");
            }
        }

        /// <summary>
        /// Setting this recomputes Balance against AdvancePaid.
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

        public decimal VAT
        {
            get
            {
                return vat;
            }
            set
            {
                vat = value;
                FirePropertyChanged("VAT");
            }
        }

        /// <summary>
        /// Sum of cash, card and advance; setting it recomputes Balance.
        /// </summary>
        public decimal AdvancePaid
        {
            get
            {
                return advancePaid;
            }
            set
            {
                advancePaid = value;
                FirePropertyChanged("AdvancePaid");
            }
        }

        public long RcitransId { get { return rciTransId; } set { rciTransId = value; FirePropertyChanged("RcitransId"); } }

        public int Send { get { return send; } set { send = value; FirePropertyChanged("Send"); } }

        /// <summary>
        /// The empty delegate makes PropertyChanged non-null from construction, so raising it needs
        /// no subscriber.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged =
            delegate (object c, System.ComponentModel.PropertyChangedEventArgs g) { };

        /// <summary>
        /// Used by most branches and helpers without a null check, so the row must be built with a
        /// view model.
        /// </summary>
        private RoomGroupReservationViewModel _viewModel;
        ListHelper lh;

        /// <summary>
        /// Only stores the view model and creates a ListHelper; no amounts are computed until a
        /// property is set.
        /// </summary>
        public RoomGroupReservationBodyData(RoomGroupReservationViewModel viewModel)
        {
            _viewModel = viewModel;
            lh = new ListHelper();
        }

        /// <summary>
        /// Dispatches on the property name. Setters fire even when the value is unchanged, and each
        /// derived setter re-enters this method. Branches therefore nest, and later steps in a
        /// branch may recompute values an inner branch already set. Names that match no branch only
        /// raise the event.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event is raised before any dependent field is recomputed, so listeners
                    // see the new value and then each derived value as its own setter fires.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

                    if (propertyName == "RoomTypes")
                    {
                        // Assigning through the setter re-enters this method with the same name;
                        // the second pass finds a non-null value and stops.
                        if (RoomTypes == null)
                            RoomTypes = new CommonMstData();
                    }
                    else if (propertyName == "OccupancyType")
                    {
                        if (OccupancyType == null)
                            OccupancyType = new CommonMstData();

                        SetRoomRentBasedOnRoomType();
                    }
                    else if (propertyName == "RoomPlanning")
                    {
                        if (RoomPlanning == null)
                            RoomPlanning = new CommonMstData();

                        // Looks up the plan's amount by the field's Id after the null guard has
                        // ensured a value is present.
                        ComplimentaryAmount = lh.GetComplimentaryAmountByRoomPlanningMst(roomPlanning.Id);
                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName == "RoomType")
                    {
                        if (RoomType == null)
                            RoomType = new HotelRoomTypesMstData();

                        // The view model is asked to recount available rooms before rates are
                        // assigned and Days is pulled from the header.
                        _viewModel.GetAvailNoofRoomsCount();
                        SetRoomRentBasedOnRoomType();
                        Days = _viewModel._headerData.Days;
                    }
                    else if (propertyName.Equals("RoomRentPerDay"))
                    {
                        // Example: rent 2000 and discount 10 give DiscPerDay 200. A final rate of
                        // 5 gives FinalDiscPerDay 100, the discounted rent is 1800, and 3 days by
                        // 2 rooms give RoomRent 12000.
                        DiscPerDay = roomRentPerDay * discRate / 100;
                        FinalDiscPerDay = roomRentPerDay * finalDiscRate / 100;
                        RoomRentPerDayMinusDiscPerDay = roomRentPerDay - discPerDay;
                        // Tax rates are fetched before the luxury-tax base is taken, so the base
                        // uses the rates just returned.
                        CalculateST();
                        CalculateLT();
                        AssValForLuxTax = GetAssessableValueForLT();
                        RoomRent = roomRentPerDay * days * roomsCount;
                    }
                    else if (propertyName.Equals("DiscRate"))
                    {
                        // Only DiscPerDay is set here; the DiscPerDay branch carries the rest of
                        // the cascade.
                        DiscPerDay = roomRentPerDay * discRate / 100;
                        CalculateST();
                        CalculateLT();
                    }
                    else if (propertyName.Equals("DiscPerDay"))
                    {
                        // The discounted rent feeds AssVal through its own branch, and the values
                        // are recomputed again below after the tax rates are refreshed.
                        RoomRentPerDayMinusDiscPerDay = roomRentPerDay - discPerDay;
                        Disc = discPerDay * days * roomsCount;
                        CalculateST();
                        CalculateLT();
                        AssVal = GetAssessableValue();
                        AssValForLuxTax = GetAssessableValueForLT();
                    }
                    else if (propertyName.Equals("FinalDiscRate"))
                    {
                        FinalDiscPerDay = roomRentPerDay * finalDiscRate / 100;
                    }
                    else if (propertyName.Equals("FinalDiscPerDay"))
                    {
                        // Example: a final discount of 100 per day over 3 days and 2 rooms gives
                        // FinalDisc 600, and the per-day total drops by 100.
                        FinalDisc = finalDiscPerDay * days * roomsCount;
                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName.Equals("GuestCharge"))
                    {
                        // Example: 900 over 3 days gives 300 per day. With zero days the previous
                        // per-day value is kept.
                        if (days > 0)
                            GuestChargePerDay = guestCharge / days;

                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName.Equals("RoomRentPerDayMinusDiscPerDay"))
                    {
                        AssVal = GetAssessableValue();
                        AssValForLuxTax = GetAssessableValueForLT();
                    }
                    else if (propertyName.Equals("AssVal"))
                    {
                        // With the option set, tax is charged on the undiscounted rent. Example:
                        // rent 2000, AssVal 1800 and a 12 percent rate give 240 with the option
                        // and 216 without it.
                        if (LoginUserOptions.DoNotConsiderDiscountForGST)
                            STPerDay = roomRentPerDay * stRate / 100;
                        else
                            STPerDay = assVal * stRate / 100;

                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        AssVal = GetAssessableValue();
                    }
                    else if (propertyName.Equals("STPerDay"))
                    {
                        // Row tax total is scaled by both days and rooms.
                        ST = stPerDay * days * roomsCount;
                    }
                    else if (propertyName.Equals("LuxuryTaxRate"))
                    {
                        decimal dr = GetAssessableValueForLT();
                        // Rounded to two decimals. Example: a base of 1800 at 10 percent gives
                        // 180.00.
                        LuxuryTaxPerDay = Math.Round(dr * luxuryTaxRate / 100, 2);
                    }
                    else if (propertyName.Equals("AssValForLuxTax"))
                    {
                        // Reads the base again through the helper rather than the field, so the
                        // current rent, discount and complimentary amount are used.
                        decimal gp = GetAssessableValueForLT();
                        LuxuryTaxPerDay = Math.Round(gp * luxuryTaxRate / 100, 2);
                    }
                    else if (propertyName.Equals("LuxuryTaxPerDay"))
                    {
                        LuxuryTax = luxuryTaxPerDay * days;
                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName.Equals("TotalAmountPerDay"))
                    {
                        // Example: 2100 per day over 3 days and 2 rooms gives 12600, and the
                        // footer is then refreshed from the rows.
                        TotalAmount = totalAmountPerDay * days * roomsCount;
                        AmountBeforeTaxesPerDay = TotalAmountPerDay - stPerDay - vatPerDay;
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("TotalAmount"))
                    {
                        // Balance never goes negative. For example, a total of 5000 with 6000 paid
                        // leaves 0.
                        if ((totalAmount - advancePaid) > 0)
                        {
                            Balance = totalAmount - advancePaid;
                        }
                        else
                        {
                            Balance = 0;
                        }
                    }
                    else if (propertyName.Equals("AmountBeforeTaxesPerDay"))
                    {
                        AmountBeforeTaxes = amountBeforeTaxesPerDay * days * roomsCount;
                    }
                    else if (propertyName.Equals("Cash") || propertyName.Equals("Card"))
                    {
                        // Cash or card changes also refresh the footer, so group totals follow the
                        // payment.
                        AdvancePaid = cash + card + advance;

                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("Advance"))
                    {
                        AdvancePaid = cash + card + advance;
                    }
                    else if (propertyName.Equals("AdvancePaid"))
                    {
                        if ((totalAmount - advancePaid) > 0)
                        {
                            Balance = totalAmount - advancePaid;
                        }
                        else
                        {
                            Balance = 0;
                        }
                    }
                    else if (propertyName.Equals("Days"))
                    {
                        // Assigned to the field directly, so no second Days event fires; the
                        // header value wins over whatever was set.
                        days = _viewModel._headerData.Days;

                        // Every row total is rebuilt from its per-day value, because day or room
                        // counts may have changed.
                        RoomRent = roomRentPerDay * days * roomsCount;
                        Disc = discPerDay * days * roomsCount;
                        ST = stPerDay * days * roomsCount;
                        VAT = vatPerDay * days * roomsCount;
                        FinalDisc = finalDiscPerDay * days * roomsCount;

                        if (days > 0)
                            GuestChargePerDay = guestCharge / days;
                        else
                            GuestChargePerDay = 0;

                        // Runs even if the per-day total is unchanged, which recomputes
                        // TotalAmount, Balance and the footer.
                        TotalAmountPerDay = GetTotalAmountPerDay();
                        // Uses the per-day figure that the previous line's cascade has just
                        // refreshed.
                        AmountBeforeTaxes = amountBeforeTaxesPerDay * days * roomsCount;
                    }
                    else if (propertyName == "RoomsCount")
                    {
                        // Reuses the Days branch so that rooms and days share one rebuild path.
                        FirePropertyChanged("Days");
                    }
                    else if (propertyName == "Inclusive")
                    {
                        // No property of this row raises this name; the branch runs only when the
                        // method is called with it directly, and it re-derives both assessable
                        // values.
                        AssVal = GetAssessableValue();
                        FirePropertyChanged("AssValForLuxTax");
                    }
                    else if (propertyName.Equals("ExtraPersons"))
                    {
                        // The charge is looked up for the person count, not multiplied here.
                        EPCharges = lh.GetExtraPersonChargesInRS(extraPersons);
                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName.Equals("ExtraBeds"))
                    {
                        EBCharges = lh.GetExtraBedChargesInRS(extraBeds);
                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the per-day taxable value. If rates include tax, the tax is backed out: 1120 at
        /// 12 percent gives 1120 * 100 / 112 = 1000. Exclusive rates return the discounted rent as
        /// is. Zero rent or no view model gives 0.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if (RoomRentPerDay > 0)
            {
                if (_viewModel != null)
                {
                    if (_viewModel._headerData.Inclusive)
                    {
                        return roomRentPerDayMinusDiscPerDay * 100 / (100 + stRate);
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
        /// A type whose BaseData Id is above zero gets its rates from the view model. Otherwise the
        /// row total RoomRent and the discount rate are zeroed, while RoomRentPerDay keeps its
        /// value.
        /// </summary>
        private void SetRoomRentBasedOnRoomType()
        {
            if (RoomType != null)
            {
                if (roomType.BaseData.Id > 0)
                {
                    _viewModel.AssignRoomRatesByRoomType(this, RoomType);
                }
                else
                {
                    RoomRent = 0;
                    DiscRate = 0;
                }
            }
            else
            {
                RoomRent = 0;
                DiscRate = 0;
            }
        }

        /// <summary>
        /// Hands the row and the header's tax string to the view model, which is expected to set
        /// the luxury tax fields on this row.
        /// </summary>
        private void CalculateLT()
        {
            _viewModel.GetLuxuryTaxRates(this, _viewModel._headerData.TaxesResult);
        }

        /// <summary>
        /// Same pattern as CalculateLT, for the service tax fields.
        /// </summary>
        private void CalculateST()
        {
            _viewModel.GetServiceTaxRates(this, _viewModel._headerData.TaxesResult);
        }

        /// <summary>
        /// Without IGST the base is the undiscounted per-day rent, and 0 when the rent is not
        /// positive. With IGST it is the discounted rent plus the complimentary amount, with the
        /// luxury rate backed out when inclusive. Example: 1800 + 200 at 25 percent gives 2000 *
        /// 100 / 125 = 1600.
        /// </summary>
        private decimal GetAssessableValueForLT()
        {
            if (_viewModel != null)
            {
                if (!_viewModel._headerData.IsIGST)
                {
                    if (RoomRentPerDay > 0)
                    {
                        return roomRentPerDay;
                    }
                }
                else
                {
                    if (_viewModel._headerData.Inclusive)
                        return (roomRentPerDayMinusDiscPerDay + complimentaryAmount) * 100 / (100 + luxuryTaxRate);
                    else
                        return roomRentPerDayMinusDiscPerDay + complimentaryAmount;
                }
            }
            else
            {
                return 0;
            }

            return 0;
        }

        /// <summary>
        /// Inclusive rates already contain the taxes, so only rent, extras and the final discount
        /// are summed. Example exclusive: 1800 + 216 tax + 100 guest - 100 final gives 2016 per
        /// day.
        /// </summary>
        private decimal GetTotalAmountPerDay()
        {
            if (_viewModel != null)
            {
                if (_viewModel._headerData.Inclusive)
                {
                    return
                        roomRentPerDayMinusDiscPerDay +
                        guestChargePerDay +
                        complimentaryAmount +
                        epCharges +
                        ebCharges - finalDiscPerDay;
                }
                else
                {
                    return
                        roomRentPerDayMinusDiscPerDay +
                        stPerDay +
                        luxuryTaxPerDay +
                        vatPerDay +
                        guestChargePerDay +
                        complimentaryAmount +
                        epCharges +
                        ebCharges - finalDiscPerDay;
                }
            }
            else
            {
                // Without a view model the exclusive formula is used, adding every tax per day.
                return
                    roomRentPerDayMinusDiscPerDay +
                    stPerDay +
                    luxuryTaxPerDay +
                    vatPerDay +
                    guestChargePerDay +
                    complimentaryAmount +
                    epCharges +
                    ebCharges - finalDiscPerDay;
            }
        }
    }
}
