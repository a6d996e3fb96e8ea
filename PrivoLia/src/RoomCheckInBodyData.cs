/*
 * Holds the entry state of one room check-in (guest details, dates, accounts and a per-day price
 * breakdown) and keeps the price figures in step as they are edited. Each notifying setter stores
 * its value and calls FirePropertyChanged. That method raises PropertyChanged and then acts on the
 * property name: it either replaces a null reference with a new instance, or recomputes dependent
 * figures by assigning other properties, which re-enter the same method. Per-day values are the
 * inputs, and stay totals are those values times _viewModel._headerData.Days.
 * _viewModel._headerData.Inclusive chooses whether ST is backed out of the rent or ST and luxury
 * tax are added on top. The Get helpers read the stored fields and the header, so they give
 * correct results only after the per-day fields they use have been written, which the order of the
 * branch steps provides.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Timers;

namespace PrivoLia
{
    /// <summary>
    /// Check-in form state for one room. Setting a price field runs a chain of recalculations in
    /// FirePropertyChanged, so setters must not be called before _viewModel is assigned.
    /// </summary>
    public class RoomCheckInBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Read by every price branch for Days and Inclusive at the moment of the change; this
        /// class re-reads those header values only when one of its own branches runs.
        /// </summary>
        private RoomCheckINViewModel _viewModel;

        /// <summary>
        /// viewModel must not be null. The price branches of FirePropertyChanged read
        /// _viewModel._headerData and would throw NullReferenceException without it.
        /// </summary>
        public RoomCheckInBodyData(RoomCheckINViewModel viewModel)
        {
            // Stored without a check, so a bad argument shows up only later, when the first price
            // property is set.
            _viewModel = viewModel;
        }

        //Header

        private DateTime date = DateTime.Now;
        /// <summary>
        /// Reference fields start as empty instances rather than null, matching the null
        /// replacement in FirePropertyChanged, so their members can be read at once.
        /// </summary>
        private PartyMstData branch = new PartyMstData();
        private CommonMstData executive = new CommonMstData();
        private CommonMstData priceList = new CommonMstData();
        CommonMstData agent = new CommonMstData();
        CommonMstData purpose = new CommonMstData();
        CommonMstData idProof = new CommonMstData();
        string lastName = string.Empty;

        //Body
        string name = string.Empty;
        private int age;
        CommonMstData gender = new CommonMstData();
        PartyMstData company = new PartyMstData();
        string address1 = string.Empty;
        string address2 = string.Empty;
        string city = string.Empty;
        string pin = string.Empty;
        string phone = string.Empty;
        string mobile = string.Empty;
        /// <summary>
        /// Gents and Ladies are overwritten with 1 and 0 whenever Gender is set; nothing in this
        /// class derives children or totalNumbers from the other counts.
        /// </summary>
        private int gents;
        private int ladies;
        private int children;
        private int totalNumbers;
        string comingFrom = string.Empty;
        string stayingFor = string.Empty;

        /// <summary>
        /// Holds the full current date and time; the AsString and Asddmmyyyy properties print only
        /// the date part.
        /// </summary>
        DateTime reservationDate = DateTime.Now;
        /// <summary>
        /// Captured once, as "HH:mm" text, when the object is built. It does not follow the clock
        /// afterwards.
        /// </summary>
        string reservationTime = String.Format("{0:HH:mm}", DateTime.Now);

        /// <summary>
        /// The check-in date is a DateTime while the check-out date is kept only as text, and the
        /// check-in time is separate "HH:mm" text; nothing here combines them.
        /// </summary>
        DateTime checkInDate = DateTime.Now;
        string checkOutDateAsString = string.Empty;
        string checkInTime = String.Format("{0:HH:mm}", DateTime.Now);

        CommonMstData room = new CommonMstData();
        HotelRoomTypesMstData roomType = new HotelRoomTypesMstData();
        string singleOccupancy = string.Empty;

        /// <summary>
        /// roomRent, disc, guestCharge and totalAmount are outputs, written as per-day value times
        /// header Days; discRate is an input percentage; servicesAmount is stored but used in no
        /// calculation here.
        /// </summary>
        decimal roomRent = 0;
        decimal discRate = 0;
        decimal disc = 0;
        decimal guestCharge = 0;
        decimal totalAmount = 0;
        decimal servicesAmount = 0;

        PartyMstData cashAccount = new PartyMstData();
        PartyMstData cardAccount = new PartyMstData();
        /// <summary>
        /// Stored only; no branch computes balance from the total or the advance.
        /// </summary>
        decimal advancePaid = 0;
        decimal balance = 0;
        string remarks = string.Empty;
        string imagePath = string.Empty;
        string email = string.Empty;
        /// <summary>
        /// Setting Days only triggers a rescale. The multiplier used everywhere is
        /// _viewModel._headerData.Days, not this field.
        /// </summary>
        int days = 1;
        int select = 0;

        string resvNo = string.Empty;
        string status = string.Empty;
        string lastVNo = string.Empty;

        CommonMstData roomTypes = new CommonMstData();
        /// <summary>
        /// Exposed through RNo1, whose setter, unlike most here, raises no change event.
        /// </summary>
        int RNo = 0;

        /// <summary>
        /// Stored only; none of these payment figures enters the price chain.
        /// </summary>
        decimal cash = 0;
        decimal card = 0;
        decimal refund = 0;
        PartyMstData customerAccount = new PartyMstData();
        string groupName = string.Empty;
        PartyMstData incomeAccount = new PartyMstData();
        /// <summary>
        /// The two main inputs of the price chain; almost every per-day figure below is derived
        /// from them and the rates.
        /// </summary>
        decimal discPerDay = 0;
        decimal roomRentPerDay = 0;

        /// <summary>
        /// Rates are percentages, so 18 means 18 per cent. No branch reacts to vatRate or vat, so
        /// VAT never enters a total.
        /// </summary>
        decimal stRate = 0;
        decimal st = 0;
        decimal vatRate = 0;
        decimal vat = 0;
        /// <summary>
        /// Plain public fields, so assigning them raises no change event.
        /// </summary>
        public long VATAccountId = 0;
        public long STAccountId = 0;

        /// <summary>
        /// Unlike the other reference properties, taxClass is not replaced with a new instance when
        /// set to null.
        /// </summary>
        CommonMstData taxClass = new CommonMstData();
        decimal luxuryTax = 0;
        decimal luxuryTaxRate = 0;
        public long luxuryTaxAccountId = 0;

        /// <summary>
        /// Per-day tax amounts. stPerDay is turned into st and luxuryTaxPerDay into luxuryTax by
        /// matching branches; vatPerDay has no branch.
        /// </summary>
        decimal vatPerDay = 0;
        decimal stPerDay = 0;

        decimal totalAmountPerDay = 0;
        decimal luxuryTaxPerDay = 0;

        /// <summary>
        /// finalDiscPerDay is subtracted in GetTotalAmountPerDay; totalWithOutTaxes and its per-day
        /// value are stored only and not computed here.
        /// </summary>
        decimal finalDiscPerDay = 0;
        decimal totalWithOutTaxes = 0;
        decimal totalWithOutTaxesPerDay = 0;
        decimal roomRentPerDayMinusDiscPerDay = 0;

        /// <summary>
        /// Luxury-tax base, kept apart from assVal because it is the rent before discount and skips
        /// the inclusive ST back-out.
        /// </summary>
        decimal assValForLuxTax = 0;

        decimal guestChargePerDay = 0;

        decimal finalDiscRate = 0;
        decimal finalDisc = 0;

        /// <summary>
        /// Stored only; no branch reads or writes it.
        /// </summary>
        decimal basicRoomRent = 0;

        /// <summary>
        /// Per-day ST base from GetAssessableValue; writing it is what drives STPerDay, ST and the
        /// per-day total.
        /// </summary>
        decimal assVal = 0;
        /// <summary>
        /// Public list that starts empty and is never read or changed by this class.
        /// </summary>
        public List<RoomCheckINData> selectedList = new List<RoomCheckINData>();

        /// <summary>
        /// Percentage of the undiscounted per-day rent; its branch turns it into FinalDiscPerDay,
        /// which then sets FinalDisc and the per-day total.
        /// </summary>
        public decimal FinalDiscRate
        {
            get { return finalDiscRate; }
            set { finalDiscRate = value; FirePropertyChanged("FinalDiscRate"); }
        }
        public decimal FinalDisc
        {
            get { return finalDisc; }
            set { finalDisc = value; FirePropertyChanged("FinalDisc"); }
        }

        /// <summary>
        /// The input for guest charges; its branch writes GuestCharge and refreshes the per-day
        /// total.
        /// </summary>
        public decimal GuestChargePerDay
        {
            get { return guestChargePerDay; }
            set { guestChargePerDay = value; FirePropertyChanged("GuestChargePerDay"); }
        }

        public decimal AssValForLuxTax
        {
            get { return assValForLuxTax; }
            set { assValForLuxTax = value; FirePropertyChanged("AssValForLuxTax"); }
        }
        /// <summary>
        /// Written by the RoomRentPerDay and DiscPerDay branches as rent minus discount, e.g. 2000
        /// - 200 = 1800; its own branch then refreshes AssVal.
        /// </summary>
        public decimal RoomRentPerDayMinusDiscPerDay
        {
            get { return roomRentPerDayMinusDiscPerDay; }
            set { roomRentPerDayMinusDiscPerDay = value; FirePropertyChanged("RoomRentPerDayMinusDiscPerDay"); }
        }

        public decimal TotalWithOutTaxesPerDay
        {
            get { return totalWithOutTaxesPerDay; }
            set { totalWithOutTaxesPerDay = value; FirePropertyChanged("TotalWithOutTaxesPerDay"); }
        }

        public decimal TotalWithOutTaxes
        {
            get { return totalWithOutTaxes; }
            set { totalWithOutTaxes = value; FirePropertyChanged("TotalWithOutTaxes"); }
        }

        public decimal FinalDiscPerDay
        {
            get { return finalDiscPerDay; }
            set { finalDiscPerDay = value; FirePropertyChanged("FinalDiscPerDay"); }
        }
        public decimal LuxuryTaxPerDay
        {
            get { return luxuryTaxPerDay; }
            set { luxuryTaxPerDay = value; FirePropertyChanged("LuxuryTaxPerDay"); }
        }
        /// <summary>
        /// Its branch multiplies by header Days into TotalAmount, so every writer of this property
        /// also refreshes the stay total.
        /// </summary>
        public decimal TotalAmountPerDay
        {
            get { return totalAmountPerDay; }
            set { totalAmountPerDay = value; FirePropertyChanged("TotalAmountPerDay"); }
        }
        public decimal STPerDay
        {
            get { return stPerDay; }
            set { stPerDay = value; FirePropertyChanged("STPerDay"); }
        }
        public decimal VATPerDay
        {
            get { return vatPerDay; }
            set { vatPerDay = value; FirePropertyChanged("VATPerDay"); }
        }
        public decimal LuxuryTax
        {
            get { return luxuryTax; }
            set { luxuryTax = value; FirePropertyChanged("LuxuryTax"); }
        }
        public decimal LuxuryTaxRate
        {
            get { return luxuryTaxRate; }
            set { luxuryTaxRate = value; FirePropertyChanged("LuxuryTaxRate"); }
        }
        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set { taxClass = value; FirePropertyChanged("TaxClass"); }
        }

        public decimal VAT
        {
            get { return vat; }
            set { vat = value; FirePropertyChanged("VAT"); }
        }
        public decimal VATRate
        {
            get { return vatRate; }
            set { vatRate = value; FirePropertyChanged("VATRate"); }
        }
        public decimal ST
        {
            get { return st; }
            set { st = value; FirePropertyChanged("ST"); }
        }
        public decimal STRate
        {
            get { return stRate; }
            set { stRate = value; FirePropertyChanged("STRate"); }
        }

        /// <summary>
        /// Full trace, exclusive, Days 3, discount 200, ST 18, LT 10, guest 300, final discount
        /// 100, set to 2000: difference 1800, AssVal 1800, STPerDay 324, ST 972, AssValForLuxTax
        /// 2000, LuxuryTaxPerDay 200, LuxuryTax 600, TotalAmountPerDay 2524, TotalAmount 7572,
        /// RoomRent 6000.
        /// </summary>
        public decimal RoomRentPerDay
        {
            get { return roomRentPerDay; }
            set { roomRentPerDay = value; FirePropertyChanged("RoomRentPerDay"); }
        }
        /// <summary>
        /// Set directly, its branch writes DiscRate, whose branch writes this amount back from the
        /// new rate, so the DiscPerDay chain runs twice; with rent not positive the rate is left as
        /// it was.
        /// </summary>
        public decimal DiscPerDay
        {
            get { return discPerDay; }
            set { discPerDay = value; FirePropertyChanged("DiscPerDay"); }
        }

        public PartyMstData IncomeAccount
        {
            get { return incomeAccount; }
            set { incomeAccount = value; FirePropertyChanged("IncomeAccount"); }
        }

        public string GroupName
        {
            get { return groupName; }
            set { groupName = value; FirePropertyChanged("GroupName"); }
        }

        public PartyMstData CustomerAccount
        {
            get { return customerAccount; }
            set { customerAccount = value; FirePropertyChanged("CustomerAccount"); }
        }
        public PartyMstData CashAccount
        {
            get { return cashAccount; }
            set { cashAccount = value; FirePropertyChanged("CashAccount"); }
        }
        public PartyMstData CardAccount
        {
            get { return cardAccount; }
            set { cardAccount = value; FirePropertyChanged("CardAccount"); }
        }
        public decimal Cash
        {
            get { return cash; }
            set { cash = value; FirePropertyChanged("Cash"); }
        }
        public decimal Card
        {
            get { return card; }
            set { card = value; FirePropertyChanged("Card"); }
        }
        public decimal Refund
        {
            get { return refund; }
            set { refund = value; FirePropertyChanged("Refund"); }
        }
        public DateTime ReservationDate
        {
            get { return reservationDate; }
            set { reservationDate = value; FirePropertyChanged("ReservationDate"); }
        }
        /// <summary>
        /// Computed on each read; setting ReservationDate raises an event only under that name, not
        /// under this one.
        /// </summary>
        public string ReservationDateAsString
        {
            get { return reservationDate.ToString("yyyy-MM-dd"); }
        }
        public string ReservationDateAsddMMyyyy
        {
            get { return reservationDate.ToString("dd-MM-yyyy"); }
        }
        /// <summary>
        /// Free text; nothing here parses or checks it.
        /// </summary>
        public string ReservationTime
        {
            get { return reservationTime; }
            set { reservationTime = value; FirePropertyChanged("ReservationTime"); }
        }

        public int RNo1
        {
            get { return RNo; }
            set { RNo = value; }
        }
        public string LastVNo
        {
            get { return lastVNo; }
            set { lastVNo = value; FirePropertyChanged("LastVNo"); }
        }

        public string ImagePath
        {
            get { return imagePath; }
            set { imagePath = value; FirePropertyChanged("ImagePath"); }
        }

        /// <summary>
        /// Auto-properties without notification; VoucherSeries and VoucherSeriesNo start null,
        /// unlike the string fields above, which start empty.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }
        /// <summary>
        /// The setter raises no change event.
        /// </summary>
        public string Status { get => status; set => status = value; }
        /// <summary>
        /// The two string forms that follow are read-only and raise no event of their own when Date
        /// changes.
        /// </summary>
        public DateTime Date { get => date; set { date = value; FirePropertyChanged("Date"); } }
        public string DateAsString { get => date.ToString("yyyy-MM-dd"); }
        public string DateAsddMMyyyy { get => date.ToString("dd-MM-yyyy"); }
        public PartyMstData Branch { get => branch; set { branch = value; FirePropertyChanged("Branch"); } }
        public CommonMstData Executive { get => executive; set { executive = value; FirePropertyChanged("Executive"); } }
        public CommonMstData PriceList { get => priceList; set { priceList = value; FirePropertyChanged("PriceList"); } }
        public CommonMstData Agent { get => agent; set { agent = value; FirePropertyChanged("Agent"); } }
        public CommonMstData RoomTypes { get => roomTypes; set { roomTypes = value; FirePropertyChanged("RoomTypes"); } }
        public string Name { get => name; set { name = value; FirePropertyChanged("Name"); } }
        public int Age { get => age; set { age = value; FirePropertyChanged("Age"); } }
        /// <summary>
        /// Setting this also rewrites Gents and Ladies through the Gender branch.
        /// </summary>
        public CommonMstData Gender { get => gender; set { gender = value; FirePropertyChanged("Gender"); } }
        public PartyMstData Company { get => company; set { company = value; FirePropertyChanged("Company"); } }
        public string Address1 { get => address1; set { address1 = value; FirePropertyChanged("Address1"); } }
        public string Address2 { get => address2; set { address2 = value; FirePropertyChanged("Address2"); } }
        public string City { get => city; set { city = value; FirePropertyChanged("City"); } }
        public string Pin { get => pin; set { pin = value; FirePropertyChanged("Pin"); } }
        public string Phone { get => phone; set { phone = value; FirePropertyChanged("Phone"); } }
        public string Email { get => email; set { email = value; FirePropertyChanged("Email"); } }
        public string Mobile { get => mobile; set { mobile = value; FirePropertyChanged("Mobile"); } }
        public string ComingFrom { get => comingFrom; set { comingFrom = value; FirePropertyChanged("ComingFrom"); } }
        public string StayingFor { get => stayingFor; set { stayingFor = value; FirePropertyChanged("StayingFor"); } }
        public int Gents { get => gents; set { gents = value; FirePropertyChanged("Gents"); } }
        public int Ladies { get => ladies; set { ladies = value; FirePropertyChanged("Ladies"); } }
        public int Children { get => children; set { children = value; FirePropertyChanged("Children"); } }
        /// <summary>
        /// Set only from outside; the Gents and Ladies rewrite from Gender does not update it.
        /// </summary>
        public int TotalNumbers { get => totalNumbers; set { totalNumbers = value; FirePropertyChanged("TotalNumbers"); } }
        public DateTime CheckInDate { get => checkInDate; set { checkInDate = value; FirePropertyChanged("CheckInDate"); } }
        public string CheckOutDateAsString { get => checkOutDateAsString; set { checkOutDateAsString = value; FirePropertyChanged("CheckOutDateAsString"); } }

        public string CheckInDateAsString
        {
            get { return checkInDate.ToString("yyyy-MM-dd"); }
        }
        public string CheckInDateAsddMMyyyy
        {
            get { return checkInDate.ToString("dd-MM-yyyy"); }
        }
        public string CheckInTime { get => checkInTime; set { checkInTime = value; FirePropertyChanged("CheckInTime"); } }
        public CommonMstData Room { get => room; set { room = value; FirePropertyChanged("Room"); } }
        public CommonMstData Purpose { get => purpose; set { purpose = value; FirePropertyChanged("Purpose"); } }
        public CommonMstData IdProof { get => idProof; set { idProof = value; FirePropertyChanged("IdProof"); } }
        public string LastName { get => lastName; set { lastName = value; FirePropertyChanged("LastName"); } }
        /// <summary>
        /// Replaced with a new HotelRoomTypesMstData when set to null.
        /// </summary>
        public HotelRoomTypesMstData RoomType { get => roomType; set { roomType = value; FirePropertyChanged("RoomType"); } }
        public string SingleOccupancy { get => singleOccupancy; set { singleOccupancy = value; FirePropertyChanged("SingleOccupancy"); } }
        /// <summary>
        /// An output of the RoomRentPerDay and Days branches; a direct write runs no branch and is
        /// overwritten by the next per-day change.
        /// </summary>
        public decimal RoomRent { get => roomRent; set { roomRent = value; FirePropertyChanged("RoomRent"); } }
        /// <summary>
        /// Input percentage; its branch is skipped while hitDisc is true.
        /// </summary>
        public decimal DiscRate { get => discRate; set { discRate = value; FirePropertyChanged("DiscRate"); } }
        /// <summary>
        /// Written from DiscPerDay times header Days; a direct write runs no branch.
        /// </summary>
        public decimal Disc { get => disc; set { disc = value; FirePropertyChanged("Disc"); } }
        public decimal ServicesAmount { get => servicesAmount; set { servicesAmount = value; FirePropertyChanged("ServicesAmount"); } }
        /// <summary>
        /// Written from GuestChargePerDay times header Days.
        /// </summary>
        public decimal GuestCharge { get => guestCharge; set { guestCharge = value; FirePropertyChanged("GuestCharge"); } }
        /// <summary>
        /// Written from TotalAmountPerDay times header Days; a direct write triggers no
        /// recalculation.
        /// </summary>
        public decimal TotalAmount { get => totalAmount; set { totalAmount = value; FirePropertyChanged("TotalAmount"); } }
        public decimal AdvancePaid { get => advancePaid; set { advancePaid = value; FirePropertyChanged("AdvancePaid"); } }
        public decimal Balance { get => balance; set { balance = value; FirePropertyChanged("Balance"); } }
        public string Remarks { get => remarks; set { remarks = value; FirePropertyChanged("Remarks"); } }
        /// <summary>
        /// Any write, even of the same number, runs the rescale branch.
        /// </summary>
        public int Days { get => days; set { days = value; FirePropertyChanged("Days"); } }
        public int Select { get => select; set { select = value; FirePropertyChanged("Select"); } }
        public string ResvNo { get => resvNo; set { resvNo = value; FirePropertyChanged("ResvNo"); } }

        public decimal BasicRoomRent { get => basicRoomRent; set { basicRoomRent = value; FirePropertyChanged("BasicRoomRent"); } }
        public decimal AssVal { get => assVal; set { assVal = value; FirePropertyChanged("AssVal"); } }

        /// <summary>
        /// Starts with a no-op handler, so the event always has at least one subscriber and raising
        /// it needs no listeners.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = (c, g) => { };

        /// <summary>
        /// Breaks the DiscRate -&gt; DiscPerDay -&gt; DiscRate loop. Setters have no equality
        /// check, so without it each branch would set the other until the stack overflows.
        /// </summary>
        bool hitDisc = false;
        /// <summary>
        /// Raises the event first, then reacts to the property by name. Reference properties set to
        /// null are replaced with a fresh instance. Price properties push their change down the
        /// chain: per-day value, then assessable value, then tax, then per-day total, then stay
        /// total.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            // The event starts with a no-op handler, so this test is true unless the event field
            // is set to null inside the class.
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and runs no branch.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Subscribers see the new value before any dependent figure is updated, so for
                    // a moment they can read stale totals.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

                    // Names are matched exactly and case-sensitively. The price branches use
                    // nameof, while the reference branches use literal strings that must match the
                    // property names.
                    if (propertyName == "Executive")
                    {
                        // This assignment re-enters FirePropertyChanged with the same name. The
                        // second pass finds a non-null value and stops. The same pattern repeats
                        // for each reference property below.
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "IdProof")
                    {
                        if (IdProof == null)
                        {
                            IdProof = new CommonMstData();
                        }
                    }
                    else if (propertyName == "PriceList")
                    {
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }
                    }                        
                    else if (propertyName == "ResvNo")
                    {
                        // A null voucher text becomes empty rather than a new instance.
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
                        else
                        {
                            // Any name other than exactly "Male" counts as ladies. Both counts are
                            // overwritten with 1/0, replacing whatever was entered. A replacement
                            // instance created just above also passes through this test on
                            // re-entry.
                            if (Gender.Name == "Male")
                            {
                                // Each of these setters raises its own event but has no branch, so
                                // nothing further cascades.
                                Gents = 1;
                                Ladies = 0;
                            }
                            else
                            {
                                Ladies = 1;
                                Gents = 0;
                            }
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
                    else if (propertyName == "IncomeAccount")
                    {
                        if (IncomeAccount == null)
                        {
                            IncomeAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Room")
                    {
                        if (Room == null)
                        {
                            Room = new CommonMstData();
                        }
                    }
                    else if (propertyName == "RoomType")
                    {
                        if (RoomType == null)
                        {
                            RoomType = new HotelRoomTypesMstData();
                        }
                    }
                    else if (propertyName.Equals(nameof(RoomRentPerDay)))
                    {
                        // Changing the rent keeps DiscPerDay as an amount and does not re-apply
                        // DiscRate. DiscRate is re-derived only when DiscPerDay itself changes.
                        // Setting the difference cascades into AssVal, STPerDay, ST and the
                        // totals.
                        RoomRentPerDayMinusDiscPerDay = roomRentPerDay - discPerDay;
                            CalculateLT();
                            CalculateST();
                            // The luxury-tax base is the undiscounted rent, so it is refreshed
                            // here separately from AssVal.
                            AssValForLuxTax = GetAssessableValueForLT();
                        // E.g. 2000 per day with header Days 3 gives RoomRent 6000.
                        RoomRent = roomRentPerDay * _viewModel._headerData.Days;
                    }
                    else if (propertyName.Equals(nameof(DiscRate)) && !hitDisc)
                    {
                        // Set before DiscPerDay so that the DiscRate write-back in the DiscPerDay
                        // branch is ignored on re-entry.
                        hitDisc = true;
                        // E.g. rent 2000 at 10 gives DiscPerDay 200. The DiscPerDay branch then
                        // computes the rate as 100 * 200 / 2000 = 10.
                        DiscPerDay = (roomRentPerDay * discRate) / 100;
                        CalculateST();
                        // Cleared only after the whole cascade returns. If a handler throws, it
                        // stays true and later DiscRate edits are ignored.
                        hitDisc = false;
                    }
                    else if (propertyName.Equals(nameof(FinalDiscRate)))
                    {
                        // A second discount taken off the total, not the rent. E.g. 2000 at 5
                        // gives FinalDiscPerDay 100. It does not change AssVal or the taxes.
                        FinalDiscPerDay = (roomRentPerDay * finalDiscRate) / 100;
                    }
                    else if (propertyName.Equals(nameof(FinalDiscPerDay)))
                    {
                        // Uses header Days; the Days branch below does not rescale FinalDisc.
                        FinalDisc = finalDiscPerDay * _viewModel._headerData.Days;
                        // Recomputed so that the new final discount is subtracted.
                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName.Equals(nameof(DiscPerDay)))
                    {
                        // Same difference as in the RoomRentPerDay branch; its own branch already
                        // refreshes AssVal and the ST chain before the AssVal line below runs.
                        RoomRentPerDayMinusDiscPerDay = roomRentPerDay - discPerDay;
                        CalculateST();
                        AssVal = GetAssessableValue();

                        // E.g. 200 per day over 3 days gives Disc 600.
                        Disc = discPerDay * _viewModel._headerData.Days;

                        // Keeps the rate in step when a discount amount is typed directly. The
                        // guard avoids decimal division by zero, which throws.
                        if (RoomRentPerDay > 0)
                            DiscRate = 100 * discPerDay / roomRentPerDay;
                    }
                    else if (propertyName.Equals(nameof(RoomRentPerDayMinusDiscPerDay)))
                    {
                        AssVal = GetAssessableValue();
                    }
                    else if (propertyName.Equals(nameof(AssVal)))
                    {
                        // E.g. AssVal 1800 at STRate 18 gives STPerDay 324.
                        STPerDay = assVal * stRate / 100;
                        // Runs after STPerDay is stored, so the total includes the new tax.
                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName.Equals(nameof(STRate)))
                    {
                        // The inclusive assessable value divides by (100 + stRate), so a new rate
                        // changes the base as well as the tax.
                        AssVal = GetAssessableValue();
                    }
                    else if (propertyName.Equals(nameof(STPerDay)))
                    {
                        // E.g. 324 per day over 3 days gives ST 972.
                        ST = stPerDay * _viewModel._headerData.Days;
                    }
                    else if (propertyName.Equals(nameof(GuestChargePerDay)))
                    {
                        // E.g. 300 per day over 3 days gives GuestCharge 900.
                        GuestCharge = guestChargePerDay * _viewModel._headerData.Days;
                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName.Equals(nameof(LuxuryTaxRate)))
                    {
                        // A rate change alone keeps the current rent base; the tax itself is
                        // recomputed in the AssValForLuxTax branch.
                        AssValForLuxTax = GetAssessableValueForLT();
                    }
                    else if (propertyName.Equals(nameof(AssValForLuxTax)))
                    {
                        // E.g. 2000 at LuxuryTaxRate 10 gives 200 per day. The value is computed
                        // even in inclusive mode, where the total ignores it.
                        LuxuryTaxPerDay = assValForLuxTax * luxuryTaxRate / 100;
                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName.Equals(nameof(LuxuryTaxPerDay)))
                    {
                        // E.g. 200 per day over 3 days gives LuxuryTax 600.
                        LuxuryTax = luxuryTaxPerDay * _viewModel._headerData.Days;
                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName.Equals(nameof(TotalAmountPerDay)))
                    {
                        // E.g. 2524 per day over 3 days gives TotalAmount 7572.
                        TotalAmount = totalAmountPerDay * _viewModel._headerData.Days;
                    }
                    else if (propertyName.Equals(nameof(Days)))
                    {
                        // Rescales the stored per-day values. The stay length always comes from
                        // _viewModel._headerData.Days.
                        RoomRent = roomRentPerDay * _viewModel._headerData.Days;
                        // GuestCharge and FinalDisc are not among the figures rescaled here.
                        Disc = discPerDay * _viewModel._headerData.Days;
                        ST = stPerDay * _viewModel._headerData.Days;
                        LuxuryTax = luxuryTaxPerDay * _viewModel._headerData.Days;
                        TotalAmount = totalAmountPerDay * _viewModel._headerData.Days;
                    }
                }
            }
        }

        void CalculateLT()
        {
            if (_viewModel != null)
            {
            }
        }
        void CalculateST()
        {
            if (_viewModel != null)
            {
            }
        }

        /// <summary>
        /// Base for ST. When the rate is inclusive, tax is backed out of the discounted rent: 1180
        /// at 18 gives 1180 * 100 / 118 = 1000. When exclusive, the discounted rent is used as is.
        /// Returns 0 when rent is zero or negative.
        /// </summary>
        decimal GetAssessableValue()
        {

            // Reads the property, which returns the same field; with rent zero or below, the base
            // is 0 even when a discount is set.
            if (RoomRentPerDay > 0)
            {
                if (_viewModel._headerData.Inclusive)
                {
                    // stRate 0 leaves the value unchanged. The result is not rounded, e.g. 1000 at
                    // 18 gives 847.457...
                    return roomRentPerDayMinusDiscPerDay * 100 / (100 + stRate);
                }
                else
                {
                    // If the discount exceeds the rent, this is negative, and so is the ST
                    // computed from it.
                    return roomRentPerDayMinusDiscPerDay;
                }
            }
            else
                return 0;
        }
        /// <summary>
        /// Base for luxury tax. Uses the rent before any discount, and 0 when rent is not positive.
        /// </summary>
        decimal GetAssessableValueForLT()
        {
            if (RoomRentPerDay > 0)
            {
                    return roomRentPerDay;
            }
            else
                return 0;
        }

        /// <summary>
        /// When the rate is inclusive, the taxes are already inside the rent and are not added.
        /// Exclusive example: 1800 net rent + 324 ST + 200 LT + 300 guest charge - 100 final
        /// discount = 2524. Inclusive, the same inputs give 1800 + 300 - 100 = 2000.
        /// </summary>
        private decimal GetTotalAmountPerDay()
        {
            // The Inclusive flag is read at call time, so a later header change affects only
            // totals computed afterwards.
            if (_viewModel._headerData.Inclusive)
            {
                return roomRentPerDayMinusDiscPerDay + guestChargePerDay - finalDiscPerDay;
            }
            else
            {
                    // VAT is not part of this sum.
                    return roomRentPerDayMinusDiscPerDay + stPerDay + luxuryTaxPerDay + guestChargePerDay - finalDiscPerDay;
            }
        }
    }
}
