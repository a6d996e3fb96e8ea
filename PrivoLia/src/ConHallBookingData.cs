/*
 * Holds the state of one conference hall booking form and keeps its money fields in step as the
 * user edits them. Every notifying setter stores its value and then calls FirePropertyChanged.
 * That method raises PropertyChanged, swaps a null reference value for an empty object, and then
 * recalculates the fields that depend on the one that changed. The pricing chain runs Rate/Qty →
 * RoomRentPerDay → discounts → AssVal → service tax → TotalAmountPerDay → TotalAmount → Balance.
 * Days turns each per-day figure into a total. Rates, tax rates, hall availability and day counts
 * come from the ConHallBookingViewModel passed to the constructor, and the tax mode is read from
 * that view model's _headerData.Inclusive.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;

using System.ComponentModel;
using System.Windows;

namespace PrivoLia
{
    /// <summary>
    /// Conference Hall Booking View Data
    /// </summary>
    public class ConHallBookingData : INotifyPropertyChanged
    {
        #region Member Variables
        /// <summary>
        /// Owning view model. The recalculation branches call back into it for room rates, service
        /// tax rates, the available-room count and day differences, and several of those calls are
        /// made without a null check, so it must be set before those properties change.
        /// </summary>
        private ConHallBookingViewModel _viewModel;
        /// <summary>
        /// The DateTime.Now initialisers on this and the other date and time fields are overwritten
        /// in the only constructor with the server's date and time, so these values are never seen
        /// after construction.
        /// </summary>
        private DateTime date = DateTime.Now;
        private PartyMstData branch = new PartyMstData();
        private CommonMstData executive = new CommonMstData();
        private string reservation = string.Empty;
        private CommonMstData priceList = new CommonMstData();
        private CommonMstData agent = new CommonMstData();
        private CommonMstData idProof = new CommonMstData();
        private string lastName = string.Empty;
        private string name = string.Empty;
        private CommonMstData gender = new CommonMstData();
        private PartyMstData company = new PartyMstData();
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string city = string.Empty;
        private string pin = string.Empty;
        private string phone = string.Empty;
        private string mobile = string.Empty;
        private string stayingFor = string.Empty;
        private DateTime reservationDate = DateTime.Now;
        private string rDate = string.Empty;
        /// <summary>
        /// Times are kept as "HH:mm" strings rather than DateTime values, and they are passed in
        /// that form to the view model's day-difference calculation.
        /// </summary>
        private string reservationTime = string.Format("{0:HH:mm}", DateTime.Now);
        private DateTime checkInDate = DateTime.Now;
        /// <summary>
        /// A stored string, separate from checkOutDate and not derived from it. Changing
        /// CheckOutDate leaves it untouched, unlike CheckOutDateAsyyyyMMdd.
        /// </summary>
        private string checkOutDateAsString = string.Empty;
        private string checkInTime = string.Format("{0:HH:mm}", DateTime.Now);
        private HotelRoomTypesMstData conferenceHallType = new HotelRoomTypesMstData();
        private decimal roomRent = 0;
        private decimal discRate = 0;
        private decimal disc = 0;
        private decimal totalAmount = 0;
        private decimal servicesAmount = 0;
        private PartyMstData cashAccount = new PartyMstData();
        private PartyMstData cardAccount = new PartyMstData();
        private decimal advancePaid = 0;
        private decimal balance = 0;
        private string remarks = string.Empty;
        private string imagePath = string.Empty;
        private string email = string.Empty;
        /// <summary>
        /// Number of days billed. It starts at 1, which matches the default check-out of one day
        /// after the server date, and every per-day figure is multiplied by it to give a total.
        /// </summary>
        private int days = 1;
        private int select = 0;
        private string resvNo = string.Empty;
        private string status = string.Empty;
        private string lastVNo = string.Empty;
        private CommonMstData roomTypes = new CommonMstData();
        /// <summary>
        /// Backing field for RNo1, whose setter raises no change notification.
        /// </summary>
        private int RNo = 0;
        private decimal cash = 0;
        private decimal card = 0;
        private decimal refund = 0;
        private PartyMstData customerAccount = new PartyMstData();
        private string groupName = string.Empty;
        private PartyMstData incomeAccount = new PartyMstData();
        private decimal discPerDay = 0;
        private decimal roomRentPerDay = 0;
        private decimal stRate = 0;
        private decimal st = 0;
        private decimal vatRate = 0;
        private decimal vat = 0;
        /// <summary>
        /// These public account-id fields and TaxesResult are plain fields, so assigning them
        /// raises no PropertyChanged and triggers no recalculation.
        /// </summary>
        public long VATAccountId = 0;
        public long STAccountId = 0;
        private CommonMstData taxClass = new CommonMstData();
        private bool inclusive = false;
        private decimal charges = 0;
        private decimal deductions = 0;
        private decimal luxuryTax = 0;
        private decimal luxuryTaxRate = 0;
        public long luxuryTaxAccountId = 0;
        private decimal finalDiscRate = 0;
        private decimal finalDisc = 0;
        public string TaxesResult = string.Empty;
        private decimal vatPerDay = 0;
        private decimal stPerDay = 0;
        private decimal totalAmountPerDay = 0;
        private decimal luxuryTaxPerDay = 0;
        private decimal finalDiscPerDay = 0;
        private decimal amountBeforeTaxes = 0;
        private decimal amountBeforeTaxesPerDay = 0;
        private decimal roomRentPerDayMinusDiscPerDay = 0;
        private decimal assValForLuxTax = 0;
        private decimal advance = 0;
        private CommonMstData currency = new CommonMstData();
        private string cardNo = string.Empty;
        private string checkOutTime = string.Format("{0:HH:mm}", DateTime.Now);
        private DateTime checkOutDate = DateTime.Now.AddDays(1);
        private int availNoofRooms = 0;
        private decimal rate = 0;
        private decimal qty = 0;
        private CommonMstData room = new CommonMstData();
        /// <summary>
        /// Used only by the constructor to read the server's date and time.
        /// </summary>
        ListHelper lh;
        private decimal basicRoomRent = 0;
        private decimal assVal = 0;
        /// <summary>
        /// Starts with an empty delegate, so raising the event needs no subscriber to be present.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        #endregion

        #region Public Properties
        public CommonMstData Room
        {
            get { return room; }
            set
            {
                room = value;
                this.FirePropertyChanged("Room");
            }
        }
        /// <summary>
        /// Rate and Qty feed RoomRentPerDay as their product. For example, Rate 500 and Qty 2 give
        /// RoomRentPerDay 1000.
        /// </summary>
        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                this.FirePropertyChanged("Rate");
            }
        }
        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                this.FirePropertyChanged("Qty");
            }
        }
        /// <summary>
        /// Filled by the view model's GetAvailNoofRoomsCount, which runs when the hall type, the
        /// dates or the times change.
        /// </summary>
        public int AvailNoofRooms
        {
            get { return availNoofRooms; }
            set { availNoofRooms = value; this.FirePropertyChanged("AvailNoofRooms"); }
        }
        public DateTime CheckOutDate
        {
            get { return checkOutDate; }
            set
            {
                checkOutDate = value; this.FirePropertyChanged("CheckOutDate");
            }
        }
        /// <summary>
        /// Formatted from checkOutDate on every read. No change event is ever raised under this
        /// name, so a binding to it is not refreshed when CheckOutDate changes; the same holds for
        /// DateAsString, DateAsddMMyyyy, CheckInDateAsString and CheckInDateddMMyyyy.
        /// </summary>
        public string CheckOutDateAsyyyyMMdd
        {
            get { return checkOutDate.ToString("yyyy-MM-dd"); }
        }
        public string CheckOutTime
        {
            get { return checkOutTime; }
            set { checkOutTime = value; this.FirePropertyChanged("CheckOutTime"); }
        }
        public string CardNo
        {
            get { return cardNo; }
            set { cardNo = value; this.FirePropertyChanged("CardNo"); }
        }
        public CommonMstData Currency
        {
            get { return currency; }
            set
            {
                currency = value;
                this.FirePropertyChanged("Currency");
            }
        }
        public decimal Advance
        {
            get { return advance; }
            set { advance = value; this.FirePropertyChanged("Advance"); }
        }
        public decimal AssValForLuxTax
        {
            get { return assValForLuxTax; }
            set { assValForLuxTax = value; this.FirePropertyChanged("AssValForLuxTax"); }
        }
        /// <summary>
        /// Per-day rent after the line discount. It is the base for the assessable value and for
        /// the per-day total.
        /// </summary>
        public decimal RoomRentPerDayMinusDiscPerDay
        {
            get { return roomRentPerDayMinusDiscPerDay; }
            set { roomRentPerDayMinusDiscPerDay = value; this.FirePropertyChanged("RoomRentPerDayMinusDiscPerDay"); }
        }
        public decimal AmountBeforeTaxesPerDay
        {
            get { return amountBeforeTaxesPerDay; }
            set { amountBeforeTaxesPerDay = value; this.FirePropertyChanged("AmountBeforeTaxesPerDay"); }
        }
        public decimal AmountBeforeTaxes
        {
            get { return amountBeforeTaxes; }
            set { amountBeforeTaxes = value; this.FirePropertyChanged("AmountBeforeTaxes"); }
        }
        public decimal FinalDiscPerDay
        {
            get { return finalDiscPerDay; }
            set { finalDiscPerDay = value; this.FirePropertyChanged("FinalDiscPerDay"); }
        }
        public decimal LuxuryTaxPerDay
        {
            get { return luxuryTaxPerDay; }
            set { luxuryTaxPerDay = value; this.FirePropertyChanged("LuxuryTaxPerDay"); }
        }
        public decimal TotalAmountPerDay
        {
            get { return totalAmountPerDay; }
            set { totalAmountPerDay = value; this.FirePropertyChanged("TotalAmountPerDay"); }
        }
        public decimal STPerDay
        {
            get { return stPerDay; }
            set { stPerDay = value; this.FirePropertyChanged("STPerDay"); }
        }
        public decimal VATPerDay
        {
            get { return vatPerDay; }
            set { vatPerDay = value; this.FirePropertyChanged("VATPerDay"); }
        }
        public decimal FinalDisc
        {
            get { return finalDisc; }
            set { finalDisc = value; this.FirePropertyChanged("FinalDisc"); }
        }
        public decimal FinalDiscRate
        {
            get { return finalDiscRate; }
            set { finalDiscRate = value; this.FirePropertyChanged("FinalDiscRate"); }
        }
        public decimal LuxuryTax
        {
            get { return luxuryTax; }
            set { luxuryTax = value; this.FirePropertyChanged("LuxuryTax"); }
        }
        public decimal LuxuryTaxRate
        {
            get { return luxuryTaxRate; }
            set { luxuryTaxRate = value; this.FirePropertyChanged("LuxuryTaxRate"); }
        }
        public decimal Charges
        {
            get { return charges; }
            set { charges = value; this.FirePropertyChanged("Charges"); }
        }
        public decimal Deductions
        {
            get { return deductions; }
            set { deductions = value; this.FirePropertyChanged("Deductions"); }
        }
        /// <summary>
        /// Changing this property recomputes AssVal. GetAssessableValue and GetTotalAmountPerDay,
        /// however, test the view model header's Inclusive flag, not this one.
        /// </summary>
        public bool Inclusive
        {
            get { return inclusive; }
            set { inclusive = value; this.FirePropertyChanged("Inclusive"); }
        }
        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set { taxClass = value; this.FirePropertyChanged("TaxClass"); }
        }
        public decimal VAT
        {
            get { return vat; }
            set { vat = value; this.FirePropertyChanged("VAT"); }
        }
        public decimal VATRate
        {
            get { return vatRate; }
            set { vatRate = value; this.FirePropertyChanged("VATRate"); }
        }
        public decimal ST
        {
            get { return st; }
            set { st = value; this.FirePropertyChanged("ST"); }
        }
        public decimal STRate
        {
            get { return stRate; }
            set { stRate = value; this.FirePropertyChanged("STRate"); }
        }
        public decimal RoomRentPerDay
        {
            get { return roomRentPerDay; }
            set { roomRentPerDay = value; this.FirePropertyChanged("RoomRentPerDay"); }
        }
        public decimal DiscPerDay
        {
            get { return discPerDay; }
            set { discPerDay = value; this.FirePropertyChanged("DiscPerDay"); }
        }
        public PartyMstData IncomeAccount
        {
            get { return incomeAccount; }
            set { incomeAccount = value; this.FirePropertyChanged("IncomeAccount"); }
        }
        public string GroupName
        {
            get { return groupName; }
            set { groupName = value; this.FirePropertyChanged("GroupName"); }
        }
        public PartyMstData CustomerAccount
        {
            get { return customerAccount; }
            set { customerAccount = value; this.FirePropertyChanged("CustomerAccount"); }
        }
        public PartyMstData CashAccount
        {
            get { return cashAccount; }
            set { cashAccount = value; this.FirePropertyChanged("CashAccount"); }
        }
        public PartyMstData CardAccount
        {
            get { return cardAccount; }
            set { cardAccount = value; this.FirePropertyChanged("CardAccount"); }
        }
        public decimal Cash
        {
            get { return cash; }
            set { cash = value; this.FirePropertyChanged("Cash"); }
        }
        public decimal Card
        {
            get { return card; }
            set { card = value; this.FirePropertyChanged("Card"); }
        }
        public decimal Refund
        {
            get { return refund; }
            set { refund = value; this.FirePropertyChanged("Refund"); }
        }
        public DateTime ReservationDate
        {
            get { return reservationDate; }
            set { reservationDate = value; this.FirePropertyChanged("ReservationDate"); }
        }
        public string RDate
        {
            get { return rDate; }
            set { rDate = value; this.FirePropertyChanged("RDate"); }
        }
        public string ReservationTime
        {
            get { return reservationTime; }
            set { reservationTime = value; this.FirePropertyChanged("ReservationTime"); }
        }
        /// <summary>
        /// Unlike most properties here, this setter and the Status setter raise no PropertyChanged,
        /// so bound controls do not refresh when they are assigned.
        /// </summary>
        public int RNo1
        {
            get { return RNo; }
            set { RNo = value; }
        }
        public string LastVNo
        {
            get { return lastVNo; }
            set { lastVNo = value; this.FirePropertyChanged("LastVNo"); }
        }
        public string ImagePath
        {
            get { return imagePath; }
            set { imagePath = value; this.FirePropertyChanged("ImagePath"); }
        }
        /// <summary>
        /// Auto-properties with no change notification and no part in the recalculations.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }
        public string Status
        {
            get { return status; }
            set { status = value; }
        }
        public DateTime Date
        {
            get { return date; }
            set { date = value; this.FirePropertyChanged("Date"); }
        }
        public string DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }
        public string DateAsddMMyyyy
        {
            get { return date.ToString("dd-MM-yyyy"); }
        }
        public PartyMstData Branch
        {
            get { return branch; }
            set { branch = value; this.FirePropertyChanged("Branch"); }
        }
        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; this.FirePropertyChanged("Executive"); }
        }
        public string Reservation
        {
            get { return reservation; }
            set { reservation = value; this.FirePropertyChanged("Reservation"); }
        }
        public CommonMstData PriceList
        {
            get { return priceList; }
            set { priceList = value; this.FirePropertyChanged("PriceList"); }
        }
        public CommonMstData Agent
        {
            get { return agent; }
            set { agent = value; this.FirePropertyChanged("Agent"); }
        }
        public CommonMstData RoomTypes
        {
            get { return roomTypes; }
            set { roomTypes = value; this.FirePropertyChanged("RoomTypes"); }
        }
        public string Name
        {
            get { return name; }
            set { name = value; this.FirePropertyChanged("Name"); }
        }
        private int age;
        public int Age
        {
            get { return age; }
            set { age = value; this.FirePropertyChanged("Age"); }
        }
        public CommonMstData Gender
        {
            get { return gender; }
            set { gender = value; this.FirePropertyChanged("Gender"); }
        }
        public PartyMstData Company
        {
            get { return company; }
            set { company = value; this.FirePropertyChanged("Company"); }
        }
        public string Address1
        {
            get { return address1; }
            set { address1 = value; this.FirePropertyChanged("Address1"); }
        }
        public string Address2
        {
            get { return address2; }
            set { address2 = value; this.FirePropertyChanged("Address2"); }
        }
        public string City
        {
            get { return city; }
            set { city = value; this.FirePropertyChanged("City"); }
        }
        public string Pin
        {
            get { return pin; }
            set { pin = value; this.FirePropertyChanged("Pin"); }
        }
        public string Phone
        {
            get { return phone; }
            set { phone = value; this.FirePropertyChanged("Phone"); }
        }
        public string Email
        {
            get { return email; }
            set { email = value; this.FirePropertyChanged("Email"); }
        }
        public string Mobile
        {
            get { return mobile; }
            set { mobile = value; this.FirePropertyChanged("Mobile"); }
        }
        public string StayingFor
        {
            get { return stayingFor; }
            set { stayingFor = value; this.FirePropertyChanged("StayingFor"); }
        }
        private int totalNumbers;
        public int TotalNumbers
        {
            get { return totalNumbers; }
            set { totalNumbers = value; this.FirePropertyChanged("TotalNumbers"); }
        }
        public DateTime CheckInDate
        {
            get { return checkInDate; }
            set { checkInDate = value; this.FirePropertyChanged("CheckInDate"); }
        }
        public string CheckInDateAsString
        {
            get { return checkInDate.ToString("yyyy-MM-dd"); }
        }
        public string CheckInDateddMMyyyy
        {
            get { return checkInDate.ToString("dd-MM-yyyy"); }
        }
        /// <summary>
        /// Written only through its own setter; nothing in this class derives it from the check-out
        /// date.
        /// </summary>
        public string CheckOutDateAsString
        {
            get { return checkOutDateAsString; }
            set { checkOutDateAsString = value; this.FirePropertyChanged("CheckOutDateAsString"); }
        }
        public string CheckInTime
        {
            get { return checkInTime; }
            set { checkInTime = value; this.FirePropertyChanged("CheckInTime"); }
        }
        public CommonMstData IdProof
        {
            get { return idProof; }
            set { idProof = value; this.FirePropertyChanged("IdProof"); }
        }
        public string LastName
        {
            get { return lastName; }
            set { lastName = value; this.FirePropertyChanged("LastName"); }
        }
        public HotelRoomTypesMstData ConferenceHallType
        {
            get { return conferenceHallType; }
            set { conferenceHallType = value; this.FirePropertyChanged("ConferenceHallType"); }
        }
        public decimal RoomRent
        {
            get { return roomRent; }
            set { roomRent = value; this.FirePropertyChanged("RoomRent"); }
        }
        public decimal DiscRate
        {
            get { return discRate; }
            set
            {
                discRate = value; this.FirePropertyChanged("DiscRate");
            }
        }
        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value; this.FirePropertyChanged("Disc");
            }
        }
        public decimal ServicesAmount
        {
            get { return servicesAmount; }
            set { servicesAmount = value; this.FirePropertyChanged("ServicesAmount"); }
        }
        public decimal TotalAmount
        {
            get { return totalAmount; }
            set { totalAmount = value; this.FirePropertyChanged("TotalAmount"); }
        }
        public decimal AdvancePaid
        {
            get { return advancePaid; }
            set { advancePaid = value; this.FirePropertyChanged("AdvancePaid"); }
        }
        /// <summary>
        /// Never negative: the TotalAmount and AdvancePaid branches clamp it at zero when the
        /// advance covers or exceeds the total.
        /// </summary>
        public decimal Balance
        {
            get { return balance; }
            set { balance = value; this.FirePropertyChanged("Balance"); }
        }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; this.FirePropertyChanged("Remarks"); }
        }
        /// <summary>
        /// Setting this multiplies every per-day figure again, through the Days branch of
        /// FirePropertyChanged.
        /// </summary>
        public int Days
        {
            get { return days; }
            set { days = value; this.FirePropertyChanged("Days"); }
        }
        public int Select
        {
            get { return select; }
            set { select = value; this.FirePropertyChanged("Select"); }
        }
        public string ResvNo
        {
            get { return resvNo; }
            set { resvNo = value; this.FirePropertyChanged("ResvNo"); }
        }
        public decimal BasicRoomRent
        {
            get { return basicRoomRent; }
            set
            {
                basicRoomRent = value;
                this.FirePropertyChanged("BasicRoomRent");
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
        #endregion

        #region Constructor
        /// <summary>
        /// Fields are assigned directly rather than through properties, so construction fires no
        /// cascade. Days therefore stays 1 even though check-out is set one day after the server
        /// date.
        /// </summary>
        public ConHallBookingData(ConHallBookingViewModel viewModel)
        {
            this._viewModel = viewModel;
            lh = new ListHelper();

            // The booking, reservation and check-in dates all take the server date, and check-out
            // takes the next day.
            DateTime serverDate = lh.GetServerDate();
            date = serverDate;
            reservationDate = serverDate;
            checkInDate = serverDate;
            checkOutDate = serverDate.AddDays(1);

            // The reservation, check-in and check-out times all start at the same server time.
            var serverTime = lh.GetServerTime();
            reservationTime = serverTime;
            checkInTime = serverTime;
            checkOutTime = serverTime;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Central change hook that every notifying setter calls after storing its value. It first
        /// notifies listeners, then normalises nulls, then recalculates dependants. The dependants
        /// are assigned through their properties, so each assignment re-enters this method and the
        /// cascade spreads down the chain. Setters do not compare old and new values, so assigning
        /// an unchanged value still reruns its whole cascade.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            // Take a copy to prevent thread issues
            PropertyChangedEventHandler handler = PropertyChanged;

            if (handler != null)
            {
                // A null or empty name raises nothing and recalculates nothing.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners hear about the new value before any dependent field is
                    // recalculated.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                    // Null-replacement pattern: when a reference property is set to null, it is
                    // replaced with a new empty object. That replacement re-enters this method, so
                    // listeners get a second notification, and the second pass sees a non-null
                    // value and stops.
                    if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Currency")
                    {
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }
                    }
                    else if (propertyName == "PriceList")
                    {
                        // Changing the price list reapplies the rates for the current hall type
                        // through SetRoomRentBasedOnRoomType.
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }
                        SetRoomRentBasedOnRoomType();
                    }
                    else if (propertyName == "ResvNo")
                    {
                        if (ResvNo == null)
                        {
                            ResvNo = string.Empty;
                        }
                    }
                    else if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Agent")
                    {
                        if (Agent == null)
                        {
                            Agent = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Gender")
                    {
                        if (Gender == null)
                        {
                            Gender = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Company")
                    {
                        if (Company == null)
                        {
                            Company = new PartyMstData();
                        }
                    }
                    else if (propertyName == "CashAccount")
                    {
                        if (CashAccount == null)
                        {
                            CashAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "CardAccount")
                    {
                        if (CardAccount == null)
                        {
                            CardAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "CustomerAccount")
                    {
                        if (CustomerAccount == null)
                        {
                            CustomerAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Room")
                    {
                        if (Room == null)
                        {
                            Room = new CommonMstData();
                        }
                    }
                    else if (propertyName == "IncomeAccount")
                    {
                        // An income account change refreshes the service tax rates, but only when
                        // a view model is present.
                        if (IncomeAccount == null)
                        {
                            IncomeAccount = new PartyMstData();
                        }
                        if (this._viewModel != null)
                        {
                            CalculateST();
                        }
                    }
                    else if (propertyName == "RoomTypes")
                    {
                        if (RoomTypes == null)
                        {
                            RoomTypes = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ConferenceHallType")
                    {
                        // A hall type change first asks the view model to refresh the available
                        // count and then reapplies rates. This branch does not check the view
                        // model for null.
                        if (ConferenceHallType == null)
                        {
                            ConferenceHallType = new HotelRoomTypesMstData();
                        }
                        _viewModel.GetAvailNoofRoomsCount();
                        SetRoomRentBasedOnRoomType();
                    }
                    else if (propertyName.Equals("Rate") || propertyName.Equals("Qty"))
                    {
                        // Per-day rent is the product of rate and quantity. For example, 500 × 2 =
                        // 1000.
                        this.RoomRentPerDay = this.Rate * this.Qty;
                    }
                    else if (propertyName.Equals("RoomRentPerDay"))
                    {
                        // With RoomRentPerDay 1000 and DiscRate 10, DiscPerDay becomes 100. That
                        // assignment itself cascades through RoomRentPerDayMinusDiscPerDay,
                        // AssVal, STPerDay and TotalAmountPerDay.
                        DiscPerDay = roomRentPerDay * discRate / 100;
                        FinalDiscPerDay = roomRentPerDay * finalDiscRate / 100;
                        // Assigns the same value already produced through the DiscPerDay cascade.
                        // Because setters do not compare values, this still fires and recomputes
                        // AssVal again.
                        RoomRentPerDayMinusDiscPerDay = roomRentPerDay - discPerDay;
                        CalculateST();
                        // Total rent for the stay. For example, 1000 per day × 3 days = 3000.
                        RoomRent = roomRentPerDay * days;
                    }
                    else if (propertyName.Equals("DiscRate"))
                    {
                        // A new discount percentage is applied to the current per-day rent.
                        // FinalDiscPerDay is not touched here; it only follows FinalDiscRate or
                        // RoomRentPerDay.
                        DiscPerDay = roomRentPerDay * discRate / 100;
                        CalculateST();
                    }
                    else if (propertyName.Equals("DiscPerDay"))
                    {
                        // Net per-day rent and the total discount both follow the per-day
                        // discount. For example, 1000 − 100 = 900 net, and 100 × 3 days = 300
                        // discount.
                        RoomRentPerDayMinusDiscPerDay = roomRentPerDay - discPerDay;
                        Disc = (DiscPerDay * days);
                        CalculateST();
                    }
                    else if (propertyName.Equals("FinalDiscRate"))
                    {
                        // Final discount per day is a percentage of gross per-day rent, not of the
                        // rent after the line discount. For example, 1000 × 5 / 100 = 50.
                        FinalDiscPerDay = roomRentPerDay * this.finalDiscRate / 100;
                    }
                    else if (propertyName.Equals("FinalDiscPerDay"))
                    {
                        // The final discount is multiplied out over the days and subtracted inside
                        // GetTotalAmountPerDay.
                        FinalDisc = finalDiscPerDay * days;
                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName.Equals("RoomRentPerDayMinusDiscPerDay"))
                    {
                        // Net rent changes the assessable value, and from there the service tax
                        // and the daily total.
                        AssVal = GetAssessableValue();
                    }
                    else if (propertyName.Equals("AssVal"))
                    {
                        // STPerDay must be set before TotalAmountPerDay, because
                        // GetTotalAmountPerDay reads the stPerDay field. For example, AssVal 900
                        // at STRate 12.5 gives 112.5 per day.
                        STPerDay = assVal * stRate / 100;
                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        AssVal = GetAssessableValue();
                    }
                    else if (propertyName.Equals("STPerDay"))
                    {
                        // Only the service tax total follows. The daily total was already
                        // refreshed by the AssVal branch that set STPerDay.
                        ST = stPerDay * days;
                    }
                    else if (propertyName.Equals("TotalAmountPerDay"))
                    {
                        // The daily total times days gives TotalAmount, whose own branch then
                        // recalculates Balance.
                        TotalAmount = totalAmountPerDay * days;
                        // Takes the per-day taxes back out of the daily total. For example, 900 +
                        // 112.5 − 0 final discount gives a total of 1012.5 and 900 before taxes.
                        // In inclusive mode the taxes were never added, so this figure ends up
                        // below the net rent.
                        AmountBeforeTaxesPerDay = TotalAmountPerDay - this.stPerDay - this.vatPerDay - this.luxuryTaxPerDay;
                    }
                    else if (propertyName.Equals("TotalAmount"))
                    {
                        // Balance is whatever is still owed, floored at zero. For example, total
                        // 1000 with 1200 paid gives Balance 0, not −200.
                        if ((this.totalAmount - this.advancePaid) > 0)
                        {
                            this.Balance = this.totalAmount - this.advancePaid;
                        }
                        else
                        {
                            this.Balance = 0;
                        }
                    }
                    else if (propertyName.Equals("AmountBeforeTaxesPerDay"))
                    {
                        AmountBeforeTaxes = amountBeforeTaxesPerDay * days;
                    }
                    else if (propertyName.Equals("Cash") || propertyName.Equals("Card"))
                    {
                        // The total paid is the cash and card amounts plus any earlier advance.
                        // For example, 300 + 200 + 100 = 600.
                        AdvancePaid = cash + card + advance;
                    }
                    else if (propertyName.Equals("Advance"))
                    {
                        AdvancePaid = cash + card + advance;
                    }
                    else if (propertyName.Equals("AdvancePaid"))
                    {
                        if ((this.totalAmount - this.advancePaid) > 0)
                        {
                            this.Balance = this.totalAmount - this.advancePaid;
                        }
                        else
                        {
                            this.Balance = 0;
                        }
                    }
                    else if (propertyName.Equals("Days"))
                    {
                        // A change in the number of days re-multiplies every per-day figure.
                        // Nothing in this class computes VATPerDay or LuxuryTaxPerDay; they are
                        // only multiplied here.
                        RoomRent = roomRentPerDay * days;
                        Disc = (DiscPerDay * days);
                        ST = stPerDay * days;
                        VAT = vatPerDay * days;
                        LuxuryTax = luxuryTaxPerDay * days;
                        FinalDisc = finalDiscPerDay * days;
                        // Assigning TotalAmountPerDay again refreshes TotalAmount and Balance for
                        // the new number of days.
                        TotalAmountPerDay = GetTotalAmountPerDay();
                        AmountBeforeTaxes = amountBeforeTaxesPerDay * days;
                    }
                    else if (propertyName == "Inclusive")
                    {
                        // Recomputes AssVal for the current tax mode, then raises a change for
                        // AssValForLuxTax. That name has no branch of its own, so it only notifies
                        // listeners.
                        AssVal = GetAssessableValue();
                        FirePropertyChanged("AssValForLuxTax");
                    }
                    else if (propertyName == "ReservationDate" || propertyName == "CheckOutDate")
                    {
                        // Rates are reapplied first, then Days is recomputed from the reservation
                        // and checkout dates and times. Changing only CheckOutTime or
                        // ReservationTime recomputes Days in the next branch; CheckInDate does not
                        // trigger this branch.
                        SetRoomRentBasedOnRoomType();
                        this.Days = this._viewModel.GetDaysByDateDiffAndTimeDiffForBody(this.CheckOutDate,
                            this.ReservationDate, this.CheckOutTime, this.ReservationTime);
                        _viewModel.GetAvailNoofRoomsCount();
                    }
                    else if (propertyName == "ReservationTime" || propertyName == "CheckOutTime")
                    {
                        // A time change can move the stay across a day boundary. Days is
                        // recomputed from the check-out and reservation dates and times, and the
                        // available count is refreshed.
                        this.Days = this._viewModel.GetDaysByDateDiffAndTimeDiffForBody(this.CheckOutDate,
                            this.ReservationDate, this.CheckOutTime, this.ReservationTime);
                        _viewModel.GetAvailNoofRoomsCount();
                    }
                }
            }
        }

        /// <summary>
        /// Rates are loaded only for a saved hall type, meaning one whose BaseData.Id is above
        /// zero. Otherwise the rent total and discount rate are cleared.
        /// </summary>
        private void SetRoomRentBasedOnRoomType()
        {
            if (ConferenceHallType != null)
            {
                // For a hall type with an Id, the view model assigns the rates, and those
                // assignments flow back through this object's setters.
                if (ConferenceHallType.BaseData.Id > 0)
                {
                    _viewModel.AssignRoomRatesByRoomType(ConferenceHallType);
                }
                else
                {
                    // Clearing DiscRate cascades to DiscPerDay = 0. RoomRentPerDay, Rate and Qty
                    // are left as they were.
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
        /// Assessable Value
        /// </summary>
        /// <returns></returns>
        private decimal GetAssessableValue()
        {
            // Returns 0 when the per-day rent is zero or negative, or when there is no view model.
            if (this.RoomRentPerDay > 0)
            {
                if (this._viewModel != null)
                {
                    // In inclusive mode the net rent already contains service tax, so the tax is
                    // stripped back out.
                    if (this._viewModel._headerData.Inclusive == true)
                    {
                        // For example, net 900 with STRate 12.5 gives 900 × 100 / 112.5 = 800. Tax
                        // on 800 at 12.5% is 100, which adds back to 900.
                        return (this.roomRentPerDayMinusDiscPerDay * 100) / (100 + this.stRate);
                    }
                    else
                    {
                        return (this.roomRentPerDayMinusDiscPerDay);
                    }
                }
            }
            // Also the result when a view model exists but RoomRentPerDay is not positive.
            return 0;
        }

        /// <summary>
        /// Daily payable amount. Without a view model, the exclusive formula is used.
        /// </summary>
        private decimal GetTotalAmountPerDay()
        {
            if (this._viewModel != null)
            {
                // In inclusive mode the taxes are already inside the net rent, so only the final
                // discount is taken off. For example, 900 − 50 = 850.
                if (this._viewModel._headerData.Inclusive == true)
                {
                    return (this.roomRentPerDayMinusDiscPerDay) - this.finalDiscPerDay;
                }
                else
                {
                    // In exclusive mode the per-day service tax, VAT and luxury tax are added on
                    // top. For example, 900 + 112.5 + 0 + 0 − 50 = 962.5.
                    return (this.roomRentPerDayMinusDiscPerDay) + this.stPerDay + this.vatPerDay + this.luxuryTaxPerDay - this.finalDiscPerDay;
                }
            }
            else
            {
                return (this.roomRentPerDayMinusDiscPerDay) + this.stPerDay + this.vatPerDay + this.luxuryTaxPerDay - this.finalDiscPerDay;
            }
        }

        /// <summary>
        /// Asks the view model to reload the service tax rates using the header's TaxesResult.
        /// Without a view model it does nothing.
        /// </summary>
        private void CalculateST()
        {
            if (this._viewModel != null)
            {
                this._viewModel.GetServiceTaxRates(this._viewModel._headerData.TaxesResult);
            }
        }
        #endregion
    }
}
