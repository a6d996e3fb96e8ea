/*
 * Two notifying data models for hotel check-in screens. ModifyAdvanceAmountData holds the figures
 * for changing an advance and keeps AdvancePay equal to NewCash plus OldCard.
 * RoomGroupCheckInBodydata is one room row of a group check-in, and its FirePropertyChanged works
 * as a calculation engine. Each setter raises a change, and the dispatcher reacts by assigning
 * dependent properties, which raise their own changes. A rent or discount edit therefore flows
 * through assessable values and taxes to the per-day total, the stay total and the balance. Rows
 * share state through the owning RoomGroupCheckInViewModel: header days, the Inclusive, IsIGST and
 * PriceList settings, room and room-type lists, tax results and the footer refresh.
 */
using TalleTor.Constants;
using System.ComponentModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.LandevelEnums;
using TalleTor.DataModel;

namespace PrivoLia.HotelManagementModel
{
    /// <summary>
    /// Bindable holder for an advance-amount change. Every setter stores its value and then calls
    /// FirePropertyChanged, so the one derived rule, AdvancePay following NewCash, sits in that
    /// method and not in the setters.
    /// </summary>
    public class ModifyAdvanceAmountData : INotifyPropertyChanged
    {
        public decimal NewRoomRentPerDay
        {
            get { return newRoomRentPerDay; }
            set
            {
                newRoomRentPerDay = value;
                FirePropertyChanged("NewRoomRentPerDay");
            }
        }


        public int MenuItemId
        {
            get { return menuItemId; }
            set
            {
                menuItemId = value;
                FirePropertyChanged("MenuItemId");
            }
        }


        public long TransId
        {
            get { return transId; }
            set
            {
                transId = value;
                FirePropertyChanged("TransId");
            }
        }



        public decimal AdvancePay
        {
            get { return advancePay; }
            set
            {
                advancePay = value;
                FirePropertyChanged("AdvancePay");
            }
        }


        /// <summary>
        /// Changing OldCard alone does not recompute AdvancePay. Only a NewCash change triggers the
        /// sum.
        /// </summary>
        public decimal OldCard
        {
            get { return oldCard; }
            set
            {
                oldCard = value;
                FirePropertyChanged("OldCard");
            }
        }


        public decimal OldCash
        {
            get { return oldCash; }
            set
            {
                oldCash = value;
                FirePropertyChanged("OldCash");
            }
        }

        /// <summary>
        /// Setting this property is what drives AdvancePay, through the NewCash branch in
        /// FirePropertyChanged.
        /// </summary>
        public decimal NewCash
        {
            get { return newCash; }
            set
            {
                newCash = value;
                FirePropertyChanged("NewCash");
            }
        }


        public decimal AmountPaid
        {
            get { return amountPaid; }
            set
            {
                amountPaid = value;
                FirePropertyChanged("AmountPaid");
            }
        }


        public string HeaderVoucherSeries
        {
            get { return headerVoucherSeries; }
            set
            {
                headerVoucherSeries = value;
                FirePropertyChanged("HeaderVoucherSeries");
            }
        }



        public decimal AdvanceAmount
        {
            get { return advanceAmount; }
            set
            {
                advanceAmount = value;
                FirePropertyChanged("AdvanceAmount");
            }
        }


        public decimal TotalAmount
        {
            get { return totalAmount; }
            set
            {
                totalAmount = value;
                FirePropertyChanged("TotalAmount");
            }
        }



        public decimal RoomRentPerDay
        {
            get { return roomRentPerDay; }
            set
            {
                roomRentPerDay = value;
                FirePropertyChanged("RoomRentPerDay");
            }
        }


        public string Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }


        public string VoucherSeries
        {
            get { return voucherSeries; }
            set
            {
                voucherSeries = value;
                FirePropertyChanged("VoucherSeries");
            }
        }



        public string MenuItemName
        {
            get { return menuItemName; }
            set
            {
                menuItemName = value;
                FirePropertyChanged("MenuItemName");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The event is raised only when a handler is attached and the name is non-empty. After a
        /// NewCash change, AdvancePay is set to NewCash plus OldCard; for example, 500 new cash and
        /// 1200 old card give 1700. That assignment raises AdvancePay, which has no branch of its
        /// own, so the chain stops there. With no subscriber the sum is skipped as well, so
        /// AdvancePay only follows NewCash while something listens.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName.Equals("NewCash"))
                    {
                        AdvancePay = NewCash + OldCard;
                    }
                }
            }

        }


        /// <summary>
        /// Backing fields start as empty strings and zeros, so bound views never see null text
        /// before the first assignment.
        /// </summary>
        private string date = string.Empty;
        private string voucherSeries = string.Empty;
        private string headerVoucherSeries = string.Empty;
        private string menuItemName = string.Empty;
        private decimal roomRentPerDay = 0;
        private decimal totalAmount = 0;
        private decimal advanceAmount = 0;
        private decimal amountPaid = 0;
        private decimal oldCash = 0;
        private decimal oldCard = 0;
        private decimal newCash = 0;
        private decimal advancePay = 0;
        private long transId = 0;
        private int menuItemId = 0;
        private decimal newRoomRentPerDay = 0;
    }

    /// <summary>
    /// One row of a group check-in. Rent, discounts, taxes, extra charges and payments are
    /// recomputed by FirePropertyChanged whenever a related property is set. Setters never compare
    /// old and new values, so assigning the same value still runs the whole cascade for that name.
    /// </summary>
    public class RoomGroupCheckInBodydata : INotifyPropertyChanged
    {
        /// <summary>
        /// Lookup helper used for the complimentary amount by room plan and for extra person and
        /// extra bed charges.
        /// </summary>
        TalleTor.Helpers.ListHelper lh;
        /// <summary>
        /// Owning view model. The cascade reads its header data, room lists and tax results, writes
        /// its _roomsList and calls its UpdateFooterData.
        /// </summary>
        private RoomGroupCheckInViewModel _viewModel;
        private PrivoLia.CommonMstData room = new CommonMstData();
        private PrivoLia.HotelRoomTypesMstData roomType = new HotelRoomTypesMstData();
        /// <summary>
        /// Per-day fields are the base of most figures. Stay totals such as RoomRent, Disc, ST,
        /// LuxuryTax, FinalDisc and TotalAmount are their per-day counterparts multiplied by days.
        /// </summary>
        private decimal discRate = 0, disc = 0, guestCharge = 0, totalAmount = 0, advancePaid = 0,
       discPerDay = 0, roomRentPerDay = 0, stRate = 0,
       st = 0, luxuryTax = 0, luxuryTaxRate = 0,
       finalDiscRate = 0, finalDisc = 0, stPerDay = 0,
       totalAmountPerDay = 0, luxuryTaxPerDay = 0, finalDiscPerDay = 0,
       amountBeforeTaxes = 0, amountBeforeTaxesPerDay = 0, guestChargePerDay = 0, roomRentPerDayMinusDiscPerDay = 0,
       assValForLuxTax = 0;
        /// <summary>
        /// days starts at 1, so per-day and stay totals are equal until the header's day count is
        /// copied in.
        /// </summary>
        private decimal roomRent = 0; private int days = 1;
        private decimal vatPerDay = 0;
        private decimal balance = 0, vat = 0;
        private decimal cash = 0;
        private decimal card = 0, advance = 0;
        /// <summary>
        /// This field is not read by CalculateLT or CalculateST. Those read TaxesResult from the
        /// view model's _bodyData instead.
        /// </summary>
        public string TaxesResult = string.Empty;
        private PrivoLia.CommonMstData roomTypes = new CommonMstData();
        public long VATAccountId = 0;
        /// <summary>
        /// Also exposed through the RcitransId property. Writing this field directly raises no
        /// change notification.
        /// </summary>
        public long rciTransId = 0;
        private string roomCheckInSeries = string.Empty;
        private int roomCheckInVoucherNo = 0;
        private int send = 0;
        private int select = 0;
        private PrivoLia.CommonMstData occupancyType = new CommonMstData();
        private PrivoLia.CommonMstData roomPlanning = new CommonMstData();
        private decimal complimentaryAmount = 0;
        private int extraPersons = 0;
        private int extraBeds = 0;
        private decimal epCharges = 0;
        private decimal ebCharges = 0;
        private int availNoofRooms = 0;
        private long roomTransId;
        private string rciVoucherNo = string.Empty;
        private decimal assVal = 0;
        int isNewTransId = 0;

        public long RoomTransId
        {
            get { return roomTransId; }
            set
            {
                roomTransId = value;
                this.FirePropertyChanged("RoomTransId");
            }
        }

        public string RCIVoucherNo
        {
            get { return rciVoucherNo; }
            set
            {
                rciVoucherNo = value;
                this.FirePropertyChanged("RCIVoucherNo");
            }
        }

        /// <summary>
        /// Set only in the RoomType branch, as the count of the view model's available rooms whose
        /// Tag matches the selected room type id.
        /// </summary>
        public int AvailNoofRooms
        {
            get
            {
                return availNoofRooms;
            }
            set
            {
                availNoofRooms = value;
                this.FirePropertyChanged("AvailNoofRooms");
            }
        }
        /// <summary>
        /// A change looks up EPCharges for this count and recomputes the per-day total.
        /// </summary>
        public int ExtraPersons
        {
            get { return extraPersons; }
            set
            {
                extraPersons = value;
                this.FirePropertyChanged("ExtraPersons");
            }
        }

        /// <summary>
        /// A change looks up EBCharges for this count and recomputes the per-day total.
        /// </summary>
        public int ExtraBeds
        {
            get { return extraBeds; }
            set
            {
                extraBeds = value;
                this.FirePropertyChanged("ExtraBeds");
            }
        }

        public decimal EPCharges
        {
            get { return epCharges; }
            set
            {
                epCharges = value;
                this.FirePropertyChanged("EPCharges");
            }
        }


        public decimal EBCharges
        {
            get { return ebCharges; }
            set
            {
                ebCharges = value;
                this.FirePropertyChanged("EBCharges");
            }
        }

        /// <summary>
        /// Comes from the room plan lookup. It is added to the assessable values and to the per-day
        /// total, and its own change refreshes AssVal and the luxury tax.
        /// </summary>
        public decimal ComplimentaryAmount
        {
            get { return complimentaryAmount; }
            set
            {
                complimentaryAmount = value;
                this.FirePropertyChanged("ComplimentaryAmount");
            }
        }


        public PrivoLia.CommonMstData OccupancyType
        {
            get { return occupancyType; }
            set
            {
                occupancyType = value;
                this.FirePropertyChanged("OccupancyType");
            }
        }


        public PrivoLia.CommonMstData RoomPlanning
        {
            get { return roomPlanning; }
            set
            {
                roomPlanning = value;
                this.FirePropertyChanged("RoomPlanning");
            }
        }


        public int RoomCheckInVoucherNo
        {
            get { return roomCheckInVoucherNo; }
            set
            {
                roomCheckInVoucherNo = value;
                this.FirePropertyChanged("RoomCheckInVoucherNo");
            }
        }


        public int Select
        {
            get { return select; }
            set
            {
                select = value;
                this.FirePropertyChanged("Select");
            }
        }



        /// <summary>
        /// Stored and announced only; no branch of the cascade reacts to it.
        /// </summary>
        public int IsNewTransId
        {
            get { return isNewTransId; }
            set
            {
                isNewTransId = value;
                this.FirePropertyChanged("IsNewTransId");
            }
        }

        public string RoomCheckInSeries
        {
            get { return roomCheckInSeries; }
            set
            {
                roomCheckInSeries = value;
                this.FirePropertyChanged("RoomCheckInSeries");
            }
        }

        public PrivoLia.CommonMstData RoomTypes
        {
            get { return roomTypes; }
            set
            {
                roomTypes = value;
                this.FirePropertyChanged("RoomTypes");
            }
        }

        public decimal Advance
        {
            get { return advance; }
            set
            {
                advance = value;
                this.FirePropertyChanged("Advance");
            }
        }



        public decimal Cash
        {
            get { return cash; }
            set
            {
                cash = value;
                this.FirePropertyChanged("Cash");
            }
        }



        public decimal Card
        {
            get { return card; }
            set
            {
                card = value;
                this.FirePropertyChanged("Card");
            }
        }

        public decimal VATPerDay
        {
            get { return vatPerDay; }
            set
            {
                vatPerDay = value;
                this.FirePropertyChanged("VATPerDay");
            }
        }


        /// <summary>
        /// Whatever value is assigned here, the Days branch replaces the field with the header's
        /// Days before it recomputes. The header stays the source of the day count.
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
                this.FirePropertyChanged("Days");
            }
        }



        /// <summary>
        /// Derived from GuestCharge divided by days. It is the figure added into the per-day total.
        /// </summary>
        public decimal GuestChargePerDay
        {
            get { return guestChargePerDay; }
            set
            {
                guestChargePerDay = value;
                this.FirePropertyChanged("GuestChargePerDay");
            }
        }


        /// <summary>
        /// Set to TotalAmountPerDay minus ST, VAT and luxury tax per day, whether or not the header
        /// is Inclusive.
        /// </summary>
        public decimal AmountBeforeTaxesPerDay
        {
            get { return amountBeforeTaxesPerDay; }
            set
            {
                amountBeforeTaxesPerDay = value;
                this.FirePropertyChanged("AmountBeforeTaxesPerDay");
            }
        }

        public decimal AmountBeforeTaxes
        {
            get { return amountBeforeTaxes; }
            set
            {
                amountBeforeTaxes = value;
                this.FirePropertyChanged("AmountBeforeTaxes");
            }
        }


        /// <summary>
        /// This is a discount taken off the per-day total. It is separate from DiscPerDay, which is
        /// taken off the rent before taxes.
        /// </summary>
        public decimal FinalDiscPerDay
        {
            get { return finalDiscPerDay; }
            set
            {
                finalDiscPerDay = value;
                this.FirePropertyChanged("FinalDiscPerDay");
            }
        }


        /// <summary>
        /// Always stored rounded to two decimals. For example, 999.99 at 5% gives 49.9995, which is
        /// stored as 50.00.
        /// </summary>
        public decimal LuxuryTaxPerDay
        {
            get { return luxuryTaxPerDay; }
            set
            {
                luxuryTaxPerDay = value;
                this.FirePropertyChanged("LuxuryTaxPerDay");
            }
        }

        public decimal STPerDay
        {
            get { return stPerDay; }
            set
            {
                stPerDay = value;
                this.FirePropertyChanged("STPerDay");
            }
        }



        public decimal FinalDisc
        {
            get { return finalDisc; }
            set
            {
                finalDisc = value;
                this.FirePropertyChanged("FinalDisc");
            }
        }


        public decimal FinalDiscRate
        {
            get { return finalDiscRate; }
            set
            {
                finalDiscRate = value;
                this.FirePropertyChanged("FinalDiscRate");
            }
        }


        public decimal LuxuryTax
        {
            get { return luxuryTax; }
            set
            {
                luxuryTax = value;
                this.FirePropertyChanged("LuxuryTax");
            }
        }


        public decimal LuxuryTaxRate
        {
            get { return luxuryTaxRate; }
            set
            {
                luxuryTaxRate = value;
                this.FirePropertyChanged("LuxuryTaxRate");
            }
        }



        public decimal ST
        {
            get { return st; }
            set
            {
                st = value;
                this.FirePropertyChanged("ST");
            }
        }

        public decimal STRate
        {
            get { return stRate; }
            set
            {
                stRate = value;
                this.FirePropertyChanged("STRate");
            }
        }


        /// <summary>
        /// The root of most of the cascade: a new per-day rent recomputes RoomRent, both per-day
        /// discounts, the rent after discount, the tax rates and the luxury-tax base.
        /// </summary>
        public decimal RoomRentPerDay
        {
            get { return roomRentPerDay; }
            set
            {
                roomRentPerDay = value;

                this.FirePropertyChanged("RoomRentPerDay");
            }
        }


        public decimal DiscPerDay
        {
            get { return discPerDay; }
            set
            {
                discPerDay = value;
                this.FirePropertyChanged("DiscPerDay");
            }
        }


        /// <summary>
        /// Selecting a room triggers a room-type lookup for that room, which in turn sets RoomType,
        /// rent and discount rate.
        /// </summary>
        public PrivoLia.CommonMstData Room
        {
            get { return room; }
            set
            {
                room = value;
                this.FirePropertyChanged("Room");
            }
        }

        /// <summary>
        /// A new room type resets the rent from the view model, syncs Days from the header and
        /// narrows the view model's room list to rooms of this type.
        /// </summary>
        public PrivoLia.HotelRoomTypesMstData RoomType
        {
            get { return roomType; }
            set
            {
                roomType = value;
                this.FirePropertyChanged("RoomType");
            }
        }


        public decimal RoomRent
        {
            get { return roomRent; }
            set
            {
                roomRent = value;
                this.FirePropertyChanged("RoomRent");
            }
        }

        public decimal DiscRate
        {
            get { return discRate; }
            set
            {
                discRate = value;
                this.FirePropertyChanged("DiscRate");
            }
        }

        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                this.FirePropertyChanged("Disc");
            }
        }

        /// <summary>
        /// Stored as the total for the stay. The Days and GuestCharge branches spread it evenly
        /// across the days.
        /// </summary>
        public decimal GuestCharge
        {
            get { return guestCharge; }
            set
            {
                guestCharge = value;
                this.FirePropertyChanged("GuestCharge");
            }
        }

        /// <summary>
        /// Account ids are plain public fields. This class never reads or sets them.
        /// </summary>
        public long STAccountId = 0;
        /// <summary>
        /// Rent per day less the per-day discount. It is the base for both assessable values and
        /// for the per-day total.
        /// </summary>
        public decimal RoomRentPerDayMinusDiscPerDay
        {
            get { return roomRentPerDayMinusDiscPerDay; }
            set
            {
                roomRentPerDayMinusDiscPerDay = value;
                this.FirePropertyChanged("RoomRentPerDayMinusDiscPerDay");
            }
        }


        public decimal AssValForLuxTax
        {
            get { return assValForLuxTax; }
            set
            {
                assValForLuxTax = value;
                this.FirePropertyChanged("AssValForLuxTax");
            }
        }


        public long luxuryTaxAccountId = 0;
        public decimal TotalAmountPerDay
        {
            get { return totalAmountPerDay; }
            set
            {
                totalAmountPerDay = value;
                this.FirePropertyChanged("TotalAmountPerDay");
            }
        }


        public decimal AssVal
        {
            get { return assVal; }
            set
            {
                assVal = value;
                this.FirePropertyChanged("AssVal");
            }
        }


        /// <summary>
        /// A change recomputes Balance against AdvancePaid.
        /// </summary>
        public decimal TotalAmount
        {
            get { return totalAmount; }
            set
            {
                totalAmount = value;
                this.FirePropertyChanged("TotalAmount");
            }
        }


        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                this.FirePropertyChanged("Balance");
            }
        }


        public decimal VAT
        {
            get { return vat; }
            set
            {
                vat = value;
                this.FirePropertyChanged("VAT");
            }
        }

        /// <summary>
        /// Kept equal to Cash plus Card by the Cash, Card and Advance branches. A change recomputes
        /// Balance.
        /// </summary>
        public decimal AdvancePaid
        {
            get { return advancePaid; }
            set
            {
                advancePaid = value;
                this.FirePropertyChanged("AdvancePaid");
            }
        }

        public long RcitransId
        {
            get { return rciTransId; }
            set
            {
                rciTransId = value;
                this.FirePropertyChanged("RcitransId");
            }
        }

        public int Send
        {
            get { return send; }
            set
            {
                send = value;
                this.FirePropertyChanged("Send");
            }
        }




        /// <summary>
        /// Starting from an empty delegate keeps PropertyChanged non-null, so the recalculation
        /// cascade runs even when no view is bound.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };



        /// <summary>
        /// Most cascade branches dereference _viewModel without checks, so the row needs a non-null
        /// view model. Only the three value helpers guard against null.
        /// </summary>
        public RoomGroupCheckInBodydata(RoomGroupCheckInViewModel viewModel)
        {
            lh = new TalleTor.Helpers.ListHelper();
            _viewModel = viewModel;
        }
        /// <summary>
        /// Dispatcher for the recalculation graph. The change is announced first and then handled
        /// by name. A branch assigns dependent properties, and each assignment re-enters this
        /// method for that property, so one edit can ripple to the footer through several levels.
        /// Names with no branch are only announced.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Setting Room to null swaps in an empty instance. That assignment re-enters
                    // this method and takes the non-null path, so GetRoomType runs for the
                    // replacement.
                    if (propertyName == "Room")
                    {
                        if (Room == null)
                        {
                            Room = new CommonMstData();
                        }
                        else if (Room != null)
                        {
                            GetRoomType();
                        }
                    }
                    else if (propertyName == "RoomTypes")
                    {
                        if (RoomTypes == null)
                        {
                            RoomTypes = new CommonMstData();
                        }
                    }
                    else if (propertyName == "RoomType")
                    {
                        if (RoomType == null)
                        {
                            RoomType = new HotelRoomTypesMstData();
                        }
                        // Room rates are assigned before Days is synced, so the Days branch
                        // multiplies the new per-day figures by the header's day count.
                        SetRoomRentBasedOnRoomType();

                        Days = _viewModel._groupCheckInheaderdata.Days;
                        if (RoomType != null && RoomType.BaseData.Id > 0)
                        {
                            // Rooms are matched by comparing each room's Tag as text with the room
                            // type id as text. A room type with id 7 keeps only rooms whose Tag
                            // reads "7".
                            List<CommonMstData> availableRoomsByRoomType = _viewModel.AvailableRoomsList.Where(x => x.Tag != null && (x.Tag).ToString().Equals(RoomType.BaseData.Id.ToString())).ToList();
                            if (availableRoomsByRoomType != null && availableRoomsByRoomType.Count > 0)
                            {
                                // This replaces the view model's shared room list, so every
                                // consumer of _roomsList sees only rooms of the selected type. No
                                // match, or no valid type, leaves an empty list and a count of
                                // zero.
                                _viewModel._roomsList = availableRoomsByRoomType;
                                AvailNoofRooms = (_viewModel._roomsList.Count);
                            }
                            else
                            {
                                _viewModel._roomsList = new List<CommonMstData>();
                                AvailNoofRooms = (_viewModel._roomsList.Count);
                            }
                        }
                        else
                        {
                            _viewModel._roomsList = new List<CommonMstData>();
                            AvailNoofRooms = (_viewModel._roomsList.Count);
                        }
                    }
                    else if (propertyName == "OccupancyType")
                    {
                        if (OccupancyType == null)
                        {
                            OccupancyType = new CommonMstData();
                        }
                        // Occupancy type changes only reapply the room type's rates, which the
                        // view model resolves.
                        SetRoomRentBasedOnRoomType();
                    }
                    else if (propertyName == "RoomPlanning")
                    {
                        if (RoomPlanning == null)
                        {
                            RoomPlanning = new CommonMstData();
                        }
                        // The lookup uses the field just set or replaced, so a null plan is looked
                        // up with the empty instance's Id.
                        ComplimentaryAmount = lh.GetComplimentaryAmountByRoomPlanningMst(roomPlanning.Id);
                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName.Equals("ComplimentaryAmount"))
                    {
                        AssVal = GetAssessableValue();
                        decimal assValForLuxtax = GetAssessableValueForLT();
                        // The luxury-tax base depends on the complimentary amount only in IGST
                        // mode. Outside IGST, GetAssessableValueForLT returns the gross per-day
                        // rent.
                        LuxuryTaxPerDay = (Math.Round((assValForLuxtax * luxuryTaxRate) / 100.0M, 2));
                    }
                    else if (propertyName.Equals("RoomRentPerDay"))
                    {
                        // For example, rent 2000 per day at a 10% discount rate gives DiscPerDay
                        // 200 and RoomRentPerDayMinusDiscPerDay 1800. Over 3 days, RoomRent is
                        // 6000.
                        RoomRent = roomRentPerDay * days;
                        DiscPerDay = (roomRentPerDay * discRate) / 100.0M;
                        FinalDiscPerDay = (roomRentPerDay * finalDiscRate) / 100.0M;
                        RoomRentPerDayMinusDiscPerDay = roomRentPerDay - discPerDay;

                        // The tax rate lookups run after the discounted rent is in place. RoomRent
                        // is set again at the end so that it reflects the rent after these view
                        // model calls.
                        CalculateLT();
                        CalculateST();

                        AssValForLuxTax = GetAssessableValueForLT();
                        RoomRent = roomRentPerDay * days;
                    }
                    else if (propertyName.Equals("DiscRate"))
                    {
                        // Recomputes the per-day discount from the current rent. For example, 2000
                        // at 15% gives 300, and the DiscPerDay branch then refreshes the
                        // discounted rent and the totals.
                        DiscPerDay = (roomRentPerDay * discRate) / 100.0M;

                        CalculateST();
                        CalculateLT();
                    }
                    else if (propertyName.Equals("DiscPerDay"))
                    {
                        RoomRentPerDayMinusDiscPerDay = (roomRentPerDay - discPerDay);

                        CalculateST();
                        CalculateLT();
                        AssVal = GetAssessableValue();
                        AssValForLuxTax = GetAssessableValueForLT();
                        // Disc is the stay total of the rent discount, per-day discount times
                        // days.
                        Disc = discPerDay * days;
                    }
                    else if (propertyName.Equals("FinalDiscRate"))
                    {
                        // The final discount rate applies to the gross per-day rent, not to the
                        // discounted rent.
                        FinalDiscPerDay = (roomRentPerDay * finalDiscRate) / 100.0M;

                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName.Equals("FinalDiscPerDay"))
                    {
                        FinalDisc = finalDiscPerDay * days;

                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName.Equals("GuestCharge"))
                    {
                        // When days is zero or less, GuestChargePerDay keeps its previous value
                        // and no division happens. With days 3 and a guest charge of 300, it
                        // becomes 100.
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
                        // When the login option is set, service tax uses the gross per-day rent
                        // instead of the assessable value. For example, with rent 2000, AssVal
                        // 1800 and a 12% rate, STPerDay is 240 with the option and 216 without it.
                        if (LoginUserOptions.DoNotConsiderDiscountForGST)
                            STPerDay = (roomRentPerDay * stRate) / 100.0M;
                        else
                            STPerDay = (assVal * stRate) / 100.0M;

                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        // A new rate matters for AssVal only in Inclusive mode, where the rate is
                        // divided out of the rent. Setting AssVal always re-runs the ST and total
                        // steps, even when the value is unchanged.
                        AssVal = GetAssessableValue();
                    }
                    else if (propertyName.Equals("STPerDay"))
                    {
                        ST = stPerDay * days;
                    }
                    else if (propertyName.Equals("LuxuryTaxRate"))
                    {
                        decimal assValForLuxtax = GetAssessableValueForLT();
                        LuxuryTaxPerDay = (Math.Round((assValForLuxtax * luxuryTaxRate) / 100.0M, 2));
                    }
                    else if (propertyName.Equals("AssValForLuxTax"))
                    {
                        decimal assValForLuxtax = GetAssessableValueForLT();
                        LuxuryTaxPerDay = (Math.Round((assValForLuxtax * luxuryTaxRate) / 100.0M, 2));
                    }
                    else if (propertyName.Equals("LuxuryTaxPerDay"))
                    {
                        LuxuryTax = luxuryTaxPerDay * days;

                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName.Equals("TotalAmountPerDay"))
                    {
                        // The per-day total drives the stay total, the pre-tax split and the view
                        // model's footer in one step.
                        TotalAmount = totalAmountPerDay * days;

                        AmountBeforeTaxesPerDay = TotalAmountPerDay - stPerDay - vatPerDay - luxuryTaxPerDay;

                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("TotalAmount"))
                    {
                        // The balance never goes negative. A total of 5000 with 6000 paid in
                        // advance gives 0, and 5000 with 2000 paid gives 3000.
                        if ((totalAmount - advancePaid) > 0)
                        {
                            Balance = (totalAmount - advancePaid);
                        }
                        else
                        {
                            Balance = 0;
                        }
                    }
                    else if (propertyName.Equals("AmountBeforeTaxesPerDay"))
                    {
                        AmountBeforeTaxes = amountBeforeTaxesPerDay * days;
                    }
                    else if (propertyName.Equals("Cash") || propertyName.Equals("Card"))
                    {
                        // An advance is the sum of cash and card. For example, 1500 cash and 500
                        // card give 2000, which recomputes Balance before the footer refreshes.
                        AdvancePaid = cash + card;
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("Advance"))
                    {

                        // Recomputes the paid advance from cash and card. The resulting
                        // AdvancePaid change recomputes Balance.
                        AdvancePaid = cash + card;


                    }
                    else if (propertyName.Equals("AdvancePaid"))
                    {
                        if ((totalAmount - advancePaid) >0)
                        {
                            Balance = (totalAmount - advancePaid);
                        }
                        else
                        {
                            Balance = 0;
                        }
                       
                    }
                    else if (propertyName.Equals("Days"))
                    {
                        // The header's Days is copied straight into the field, bypassing the
                        // setter, so this branch does not re-trigger itself. Every stay total is
                        // then rebuilt from its per-day figure.
                        days = _viewModel._groupCheckInheaderdata.Days;
                        RoomRent = roomRentPerDay * days;
                        Disc = discPerDay * days;
                        ST = stPerDay * days;
                        VAT = vatPerDay * days;
                        LuxuryTax = luxuryTaxPerDay * days;
                        FinalDisc = finalDiscPerDay * days;
                        // A zero or negative day count sets the per-day guest charge to 0, where
                        // the GuestCharge branch leaves it unchanged.
                        if (days>0)
                        GuestChargePerDay = guestCharge / days;
                        else
                            GuestChargePerDay =0;
                        TotalAmountPerDay = GetTotalAmountPerDay();
                        AmountBeforeTaxes = amountBeforeTaxesPerDay * days;
                    }
                    else if (propertyName == "Inclusive")
                    {
                        // Handles a name with no property of its own, announced by callers through
                        // this public method when the header's Inclusive setting changes. It
                        // reruns the VAT and luxury-tax bases.
                        AssVal = GetAssessableValue();
                        this.FirePropertyChanged("AssValForLuxTax");
                    }
                    else if(propertyName == "ExtraPersons")
                    {
                        // Looks up the charge for the given number of extra persons through
                        // ListHelper and adds it to the per-day total.
                        EPCharges = lh.GetExtraPersonChargesInRS(ExtraPersons);
                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName == "ExtraBeds")
                    {
                        EBCharges = lh.GetExtraBedChargesInRS(ExtraBeds);
                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if(propertyName.Equals("Send"))
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Returns the per-day value that service tax is charged on: the discounted rent plus the
        /// complimentary amount. In Inclusive mode that amount already contains the tax, so it is
        /// scaled by 100 / (100 + stRate); for example, 1120 at 12% gives 1000. A rent of zero or
        /// less, or a missing view model, returns 0.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if (RoomRentPerDay > 0)
            {
                if (_viewModel != null)
                {
                    if (_viewModel._groupCheckInheaderdata.Inclusive)
                    {
                        return (((roomRentPerDayMinusDiscPerDay + complimentaryAmount) * 100) / (100 + stRate));
                    }
                    else
                    {
                        return (roomRentPerDayMinusDiscPerDay + complimentaryAmount);
                    }
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Asks the view model to apply luxury tax rates to this row, using the tax result held by
        /// the view model's body data.
        /// </summary>
        private void CalculateLT()
        {
            _viewModel.GetLuxuryTaxRates(this, _viewModel._bodyData.TaxesResult);
        }

        /// <summary>
        /// Asks the view model to apply service tax rates to this row, from the same shared tax
        /// result.
        /// </summary>
        private void CalculateST()
        {
            _viewModel.GetServiceTaxRates(this, _viewModel._bodyData.TaxesResult);
        }

        /// <summary>
        /// Returns the base for luxury tax. Outside IGST it is the gross per-day rent, with no
        /// discount and no complimentary amount, or 0 when the rent is not positive. Under IGST it
        /// is the discounted rent plus the complimentary amount, and in Inclusive mode the luxury
        /// rate is divided out. For example, 1050 at 5% gives 1000.
        /// </summary>
        private decimal GetAssessableValueForLT()
        {
            if (_viewModel != null)
            {
                if (!_viewModel._groupCheckInheaderdata.IsIGST)
                {
                    if (RoomRentPerDay > 0)
                    {
                        return roomRentPerDay;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    if (_viewModel._groupCheckInheaderdata.Inclusive)
                        return (((roomRentPerDayMinusDiscPerDay + complimentaryAmount) * 100) / (100 + luxuryTaxRate));
                    else
                        return (roomRentPerDayMinusDiscPerDay + complimentaryAmount);
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// In Inclusive mode the taxes are already inside the rent, so only the discounted rent,
        /// guest, complimentary and extra charges are summed, less the final discount. Otherwise
        /// service tax, VAT and luxury tax per day are added as well. For example, 1000 rent, 120
        /// service tax, 50 guest, 200 extra person and a final discount of 20 give 1350.
        /// </summary>
        private decimal GetTotalAmountPerDay()
        {
            if (_viewModel != null)
            {
                if (_viewModel._groupCheckInheaderdata.Inclusive)
                {
                    return (roomRentPerDayMinusDiscPerDay + guestChargePerDay + (complimentaryAmount) + epCharges + ebCharges - (finalDiscPerDay));
                }
                else
                {
                    return (roomRentPerDayMinusDiscPerDay + stPerDay + vatPerDay + luxuryTaxPerDay + guestChargePerDay + (complimentaryAmount) + epCharges + ebCharges - (finalDiscPerDay));

                }
            }
            else
            {
                return (roomRentPerDayMinusDiscPerDay + stPerDay + vatPerDay + luxuryTaxPerDay + guestChargePerDay + (complimentaryAmount) + epCharges + ebCharges - (finalDiscPerDay));
            }
        }

        private void GetRoomType()
        {
            if (Room != null && Room.Id > 0)
            {
                // The request is a single element of the form Mst/MstData with a MstId attribute
                // holding the room's id.
                XElement xmlr1 = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", Room.Id)));
                TalleTor.Helpers.DataConnHelper dh = new TalleTor.Helpers.DataConnHelper();
                string result = dh.GetResultFromDataBase(SPName.SP_HOTELROOMTYPE_GETROOMTYPE_FROM_HOTELROOMSMST.ToString(), xmlr1, TransType.GET.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    XElement totalXml = XElement.Parse(result);

                    // For each returned element, the first room type with the matching RoomTypeId
                    // becomes RoomType. When several elements match, the last one processed
                    // determines the final values.
                    foreach (XElement xele in totalXml.Elements())
                    {
                        List<HotelRoomTypesMstData> selRoomTypes = (from x in _viewModel.RoomTypeList
                                                                    where x.BaseData.Id.Equals(Convert.ToInt64(xele.Attribute("RoomTypeId").Value))
                                                                    select x).ToList();
                        if (selRoomTypes != null && selRoomTypes.Count > 0)
                        {
                            // Assigning RoomType runs its whole branch first, including the view
                            // model's rate assignment and the day sync. The assignments below come
                            // afterwards and are the values left on the row.
                            RoomType = selRoomTypes[0];
                            if (selRoomTypes[0].RatesDataSource != null && selRoomTypes[0].RatesDataSource.Count > 0)
                            {
                                // Only rates for the header's price list are considered, newest
                                // EffectiveFrom first, so the latest rate for that list is used.
                                List<ProductRatesData> ratesList = (from x in selRoomTypes[0].RatesDataSource
                                                                    where x.PriceList.Id.Equals(_viewModel._groupCheckInheaderdata.PriceList.Id)
                                                                    orderby x.EffectiveFrom descending
                                                                    select x).ToList();

                                if (ratesList != null && ratesList.Count > 0)
                                {
                                    ProductRatesData rateData = ratesList[0];
                                    RoomRentPerDay = rateData.Rate;

                                    if (Days > 0)
                                    {
                                        if (rateData.Rate > 0)
                                        {
                                            // For example, a rate of 1500 for 3 days gives a
                                            // RoomRent of 4500. With no positive day count, or a
                                            // rate that is not positive, RoomRent is just the
                                            // rate.
                                            RoomRent = Days * rateData.Rate;
                                        }
                                        else
                                        {
                                            RoomRent = rateData.Rate;
                                        }
                                    }
                                    else
                                    {
                                        RoomRent = rateData.Rate;
                                    }


                                    // DiscRate is set after RoomRentPerDay, so the rent cascade
                                    // first runs with the old discount rate, and the DiscRate
                                    // branch then recomputes the discount with the new one.
                                    DiscRate = rateData.DiscRate;
                                }
                                else
                                {
                                    // A room type with no rate for the price list, or with no
                                    // rates at all, zeroes the rent, discount rate and total.
                                    RoomRentPerDay = 0;
                                    RoomRent = 0;
                                    DiscRate = 0;
                                    TotalAmount = 0;
                                }
                            }
                            else
                            {
                                RoomRentPerDay = 0;
                                RoomRent = 0;
                                DiscRate = 0;
                                TotalAmount = 0;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Rate assignment for a valid type is left to the view model. A missing type, or one whose
        /// id is not positive, clears RoomRent and DiscRate, while RoomRentPerDay keeps its value.
        /// </summary>
        private void SetRoomRentBasedOnRoomType()
        {
            if (RoomType != null)
            {
                if (RoomType.BaseData.Id > 0)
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
    }
}
