/*
 * Holds the editable state of one room check-in (guest details, stay dates, room, rates,
 * discounts, taxes and payments) and keeps its derived amounts current by reacting to its own
 * change notifications. Most property setters store the value and call FirePropertyChanged. That
 * method raises PropertyChanged and then, by property name, reassigns dependent properties, so one
 * edit ripples through a chain such as RoomRentPerDay, DiscPerDay, RoomRentPerDayMinusDiscPerDay,
 * AssVal, STPerDay, TotalAmountPerDay, TotalAmount and Balance. Per-day figures are the base, and
 * stay totals are per-day values times Days. Room rates come from MasterPropertiesHelper and
 * charges from ListHelper. Tax rates and floor data are refreshed through calls into the owning
 * RoomCheckINViewModel, whose header Inclusive flag chooses between tax-inclusive and
 * tax-exclusive arithmetic.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Setters fire their notification even when the new value equals the old one, so reassigning
    /// the same value still reruns the whole recalculation for that property.
    /// </summary>
    public class RoomCheckINData : INotifyPropertyChanged
    {
        /// <summary>
        /// May be null. In that case GetAssessableValue and GetAssessableValueForLT return zero,
        /// CalculateLT, CalculateST and the floor lookup do nothing, and GetTotalAmountPerDay uses
        /// the tax-exclusive formula.
        /// </summary>
        private RoomCheckINViewModel _viewModel = null;
        /// <summary>
        /// Writes the fields directly rather than through the properties, so no notifications or
        /// recalculations run during construction. Check-out starts one day after the server date,
        /// which agrees with the initial days value of 1.
        /// </summary>
        public RoomCheckINData(RoomCheckINViewModel viewModel)
        {
            this._viewModel = viewModel;
            // Created before any property can be set, because the RoomPlanning, ExtraPersons and
            // ExtraBeds branches of FirePropertyChanged call through it; the field initializer
            // leaves it null.
            lh = new ListHelper();
            var serverDt = lh.GetServerDate();
            date = serverDt;
            reservationDate = serverDt;
            checkInDate = serverDt;
            checkOutDate = serverDt.AddDays(1);
            // GetServerTime supplies text here, since the time fields are strings rather than
            // DateTime values.
            var serverTime = lh.GetServerTime();
            checkInTime = serverTime;
            checkOutTime = serverTime;
            reservationTime = serverTime;
        }

        /// <summary>
        /// Starts with an empty handler, so raising the event works before any view has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// The local-clock defaults for the date and time fields are replaced with server values in
        /// the constructor body.
        /// </summary>
        private DateTime date = DateTime.Now;
        private PartyMstData branch = new PartyMstData();
        private CommonMstData executive = new CommonMstData();
        private CommonMstData priceList = new CommonMstData();
        private CommonMstData agent = new CommonMstData();
        private CommonMstData purpose = new CommonMstData();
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
        private string comingFrom = string.Empty;
        private string stayingFor = string.Empty;
        private DateTime reservationDate = DateTime.Now;
        private string reservationTime = string.Format("{0:HH:mm}", DateTime.Now);
        private DateTime checkInDate = DateTime.Now;
        /// <summary>
        /// Stored separately from checkOutDate; nothing in this class updates either one from the
        /// other.
        /// </summary>
        private string checkOutDateAsString = string.Empty;
        private string checkInTime = string.Format("{0:HH:mm}", DateTime.Now);
        private CommonMstData room = new CommonMstData();
        private CommonMstData roomType = new CommonMstData();
        private string singleOccupancy = string.Empty;
        /// <summary>
        /// These are stay totals. RoomRent, Disc and TotalAmount are rebuilt from their per-day
        /// counterparts times days, so a direct assignment to them is overwritten by the next
        /// change to the per-day value or to Days.
        /// </summary>
        private decimal roomRent = 0;
        private decimal discRate = 0;
        private decimal disc = 0;
        private decimal guestCharge = 0;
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
        /// Starts at 1, so each total equals its per-day value until a stay length is set. A value
        /// of 0 zeroes every total, and the Days branch then sets GuestChargePerDay to 0 instead of
        /// dividing.
        /// </summary>
        private int days = 1;
        private int select = 0;
        private string resvNo = string.Empty;
        private string status = string.Empty;
        private string lastVNo = string.Empty;
        private int RNo = 0;
        private decimal cash = 0;
        private decimal card = 0;
        private decimal refund = 0;
        private PartyMstData customerAccount = new PartyMstData();
        private string groupName = string.Empty;
        private PartyMstData incomeAccount = new PartyMstData();
        /// <summary>
        /// Per-day values drive everything else: when either the per-day value or Days changes,
        /// FirePropertyChanged recomputes most matching totals as the per-day value times days.
        /// </summary>
        private decimal discPerDay = 0;
        private decimal roomRentPerDay = 0;

        /// <summary>
        /// Tax and discount rates are percentages; a rate of 12 means 12 per cent, as the division
        /// by 100 in each calculation shows.
        /// </summary>
        private decimal stRate = 0;
        private decimal st = 0;
        private decimal vatRate = 0;
        private decimal vat = 0;
        /// <summary>
        /// These account ids, and luxuryTaxAccountId below, are plain public fields rather than
        /// properties, so assigning them raises no notification and triggers no recalculation.
        /// </summary>
        public long VATAccountId = 0;
        public long STAccountId = 0;

        private CommonMstData taxClass = new CommonMstData();
        /// <summary>
        /// Read only by GetAssessableValueForLT when isIGST is true. GetAssessableValue and
        /// GetTotalAmountPerDay read the view model header's Inclusive flag instead, so changing
        /// this flag alone does not switch those formulas.
        /// </summary>
        private bool inclusive = false;
        private decimal charges = 0;
        private decimal deductions = 0;
        private decimal luxuryTax = 0;
        private decimal luxuryTaxRate = 0;
        public long luxuryTaxAccountId = 0;
        /// <summary>
        /// The final discount does not lower either assessable value. It is subtracted only at the
        /// end of GetTotalAmountPerDay, after the taxes.
        /// </summary>
        private decimal finalDiscRate = 0;
        private decimal finalDisc = 0;
        private decimal vatPerDay = 0;
        private decimal stPerDay = 0;
        private decimal totalAmountPerDay = 0;
        private decimal luxuryTaxPerDay = 0;
        private decimal finalDiscPerDay = 0;
        /// <summary>
        /// Derived as TotalAmountPerDay minus the per-day service, VAT and luxury taxes, then
        /// scaled by days.
        /// </summary>
        private decimal amountBeforeTaxes = 0;
        private decimal amountBeforeTaxesPerDay = 0;
        private decimal roomRentPerDayMinusDiscPerDay = 0;
        /// <summary>
        /// The branch for this name ignores the stored value and recomputes the base through
        /// GetAssessableValueForLT before applying the luxury tax rate.
        /// </summary>
        private decimal assValForLuxTax = 0;
        /// <summary>
        /// Added to Cash and Card to form AdvancePaid.
        /// </summary>
        private decimal advance = 0;
        private decimal guestChargePerDay = 0;

        private CommonMstData currency = new CommonMstData();
        private CommonMstData occupancyType = new CommonMstData();
        private CommonMstData roomPlanning = new CommonMstData();

        private string cardNo = string.Empty;
        private string pickupDetails = string.Empty;
        /// <summary>
        /// Comes from the selected room plan. It is added per day to both assessable values and to
        /// the day total.
        /// </summary>
        private decimal complimentaryAmount = 0;
        private string checkOutTime = string.Format("{0:HH:mm}", DateTime.Now);
        private DateTime checkOutDate = DateTime.Now.AddDays(1);
        private int extraPersons = 0;
        private int extraBeds = 0;
        private decimal epCharges = 0;
        private decimal ebCharges = 0;
        private int availNoofRooms = 0;
        private string capturedImagePath = string.Empty;
        private long gciTransId = 0;
        private int gciRno = 1;
        private string gSTNumber = string.Empty;
        private string floor = string.Empty;
        private string floorCode = string.Empty;
        private string floorDescription = string.Empty;

        /// <summary>
        /// Chooses the branch in GetAssessableValueForLT. Changing it asks the view model to reload
        /// the luxury and service tax rates.
        /// </summary>
        private bool isIGST = false;
        private bool isIGSTForConfiguration = false;
        private int manualVoucher = 0;
        private decimal basicRoomRent = 0;
        /// <summary>
        /// The per-day base for service tax, produced by GetAssessableValue.
        /// </summary>
        private decimal assVal = 0;
        public int ManualVoucher { get { return manualVoucher; } set { manualVoucher = value; FirePropertyChanged("ManualVoucher"); } }
        public bool IsIGSTForConfiguration { get { return isIGSTForConfiguration; } set { isIGSTForConfiguration = value; FirePropertyChanged("IsIGSTForConfiguration"); } }
        public bool IsIGST { get { return isIGST; } set { isIGST = value; FirePropertyChanged("IsIGST"); } }
        public string FloorDescription { get { return floorDescription; } set { floorDescription = value; FirePropertyChanged("FloorDescription"); } }
        public string FloorCode { get { return floorCode; } set { floorCode = value; FirePropertyChanged("FloorCode"); } }
        public string Floor { get { return floor; } set { floor = value; FirePropertyChanged("Floor"); } }
        public string GSTNumber { get { return gSTNumber; } set { gSTNumber = value; FirePropertyChanged("GSTNumber"); } }
        public long GCITransId { get { return gciTransId; } set { gciTransId = value; FirePropertyChanged("GCITransId"); } }
        public int GCIRNo { get { return gciRno; } set { gciRno = value; FirePropertyChanged("GCIRNo"); } }
        public string CapturedImagePath { get { return capturedImagePath; } set { capturedImagePath = value; FirePropertyChanged("CapturedImagePath"); } }
        public int AvailNoofRooms { get { return availNoofRooms; } set { availNoofRooms = value; FirePropertyChanged("AvailNoofRooms"); } }
        public int ExtraPersons { get { return extraPersons; } set { extraPersons = value; FirePropertyChanged("ExtraPersons"); } }
        public int ExtraBeds { get { return extraBeds; } set { extraBeds = value; FirePropertyChanged("ExtraBeds"); } }
        public decimal EPCharges { get { return epCharges; } set { epCharges = value; FirePropertyChanged("EPCharges"); } }
        public decimal EBCharges { get { return ebCharges; } set { ebCharges = value; FirePropertyChanged("EBCharges"); } }
        public DateTime CheckOutDate { get { return checkOutDate; } set { checkOutDate = value; FirePropertyChanged("CheckOutDate"); } }
        /// <summary>
        /// Computed on read, so no notification is raised for it when CheckOutDate changes.
        /// </summary>
        public string CheckOutDateAsyyyyMMdd { get { return checkOutDate.ToString("yyyy-MM-dd"); } }
        public string CheckOutTime { get { return checkOutTime; } set { checkOutTime = value; FirePropertyChanged("CheckOutTime"); } }
        public decimal ComplimentaryAmount { get { return complimentaryAmount; } set { complimentaryAmount = value; FirePropertyChanged("ComplimentaryAmount"); } }
        public string CardNo { get { return cardNo; } set { cardNo = value; FirePropertyChanged("CardNo"); } }
        public string PickupDetails { get { return pickupDetails; } set { pickupDetails = value; FirePropertyChanged("PickupDetails"); } }
        /// <summary>
        /// Its Id is matched against each rate's Unit.Id in SetRateForGivenRoomTypeAndPriceList, so
        /// the occupancy type selects which rate row applies.
        /// </summary>
        public CommonMstData OccupancyType { get { return occupancyType; } set { occupancyType = value; FirePropertyChanged("OccupancyType"); } }
        public CommonMstData RoomPlanning { get { return roomPlanning; } set { roomPlanning = value; FirePropertyChanged("RoomPlanning"); } }
        public CommonMstData RoomType { get { return roomType; } set { roomType = value; FirePropertyChanged("RoomType"); } }
        public CommonMstData Currency { get { return currency; } set { currency = value; FirePropertyChanged("Currency"); } }
        public decimal Advance { get { return advance; } set { advance = value; FirePropertyChanged("Advance"); } }
        public decimal GuestChargePerDay { get { return guestChargePerDay; } set { guestChargePerDay = value; FirePropertyChanged("GuestChargePerDay"); } }

        public decimal AssValForLuxTax { get { return assValForLuxTax; } set { assValForLuxTax = value; FirePropertyChanged("AssValForLuxTax"); } }
        public decimal RoomRentPerDayMinusDiscPerDay { get { return roomRentPerDayMinusDiscPerDay; } set { roomRentPerDayMinusDiscPerDay = value; FirePropertyChanged("RoomRentPerDayMinusDiscPerDay"); } }
        public decimal AmountBeforeTaxesPerDay { get { return amountBeforeTaxesPerDay; } set { amountBeforeTaxesPerDay = value; FirePropertyChanged("AmountBeforeTaxesPerDay"); } }
        public decimal AmountBeforeTaxes { get { return amountBeforeTaxes; } set { amountBeforeTaxes = value; FirePropertyChanged("AmountBeforeTaxes"); } }
        public decimal FinalDiscPerDay { get { return finalDiscPerDay; } set { finalDiscPerDay = value; FirePropertyChanged("FinalDiscPerDay"); } }
        public decimal LuxuryTaxPerDay { get { return luxuryTaxPerDay; } set { luxuryTaxPerDay = value; FirePropertyChanged("LuxuryTaxPerDay"); } }
        public decimal TotalAmountPerDay { get { return totalAmountPerDay; } set { totalAmountPerDay = value; FirePropertyChanged("TotalAmountPerDay"); } }
        public decimal STPerDay { get { return stPerDay; } set { stPerDay = value; FirePropertyChanged("STPerDay"); } }
        public decimal VATPerDay { get { return vatPerDay; } set { vatPerDay = value; FirePropertyChanged("VATPerDay"); } }
        public decimal FinalDisc { get { return finalDisc; } set { finalDisc = value; FirePropertyChanged("FinalDisc"); } }
        public decimal FinalDiscRate { get { return finalDiscRate; } set { finalDiscRate = value; FirePropertyChanged("FinalDiscRate"); } }
        public decimal LuxuryTax { get { return luxuryTax; } set { luxuryTax = value; FirePropertyChanged("LuxuryTax"); } }
        public decimal LuxuryTaxRate { get { return luxuryTaxRate; } set { luxuryTaxRate = value; FirePropertyChanged("LuxuryTaxRate"); } }
        public decimal Charges { get { return charges; } set { charges = value; FirePropertyChanged("Charges"); } }
        public decimal Deductions { get { return deductions; } set { deductions = value; FirePropertyChanged("Deductions"); } }
        public bool Inclusive { get { return inclusive; } set { inclusive = value; FirePropertyChanged("Inclusive"); } }
        public CommonMstData TaxClass { get { return taxClass; } set { taxClass = value; FirePropertyChanged("TaxClass"); } }
        public decimal VAT { get { return vat; } set { vat = value; FirePropertyChanged("VAT"); } }
        public decimal VATRate { get { return vatRate; } set { vatRate = value; FirePropertyChanged("VATRate"); } }
        public decimal ST { get { return st; } set { st = value; FirePropertyChanged("ST"); } }
        public decimal STRate { get { return stRate; } set { stRate = value; FirePropertyChanged("STRate"); } }
        public decimal RoomRentPerDay { get { return roomRentPerDay; } set { roomRentPerDay = value; FirePropertyChanged("RoomRentPerDay"); } }
        public decimal DiscPerDay { get { return discPerDay; } set { discPerDay = value; FirePropertyChanged("DiscPerDay"); } }
        public PartyMstData IncomeAccount { get { return incomeAccount; } set { incomeAccount = value; FirePropertyChanged("IncomeAccount"); } }
        public string GroupName { get { return groupName; } set { groupName = value; FirePropertyChanged("GroupName"); } }
        public PartyMstData CustomerAccount { get { return customerAccount; } set { customerAccount = value; FirePropertyChanged("CustomerAccount"); } }
        public PartyMstData CashAccount { get { return cashAccount; } set { cashAccount = value; FirePropertyChanged("CashAccount"); } }
        public PartyMstData CardAccount { get { return cardAccount; } set { cardAccount = value; FirePropertyChanged("CardAccount"); } }
        public decimal Cash { get { return cash; } set { cash = value; FirePropertyChanged("Cash"); } }
        public decimal Card { get { return card; } set { card = value; FirePropertyChanged("Card"); } }
        public decimal Refund { get { return refund; } set { refund = value; FirePropertyChanged("Refund"); } }
        public DateTime ReservationDate { get { return reservationDate; } set { reservationDate = value; FirePropertyChanged("ReservationDate"); } }
        public string ReservationTime { get { return reservationTime; } set { reservationTime = value; FirePropertyChanged("ReservationTime"); } }
        /// <summary>
        /// Wraps the RNo field without any notification.
        /// </summary>
        public int RNo1 { get { return RNo; } set { RNo = value; } }
        public string LastVNo { get { return lastVNo; } set { lastVNo = value; FirePropertyChanged("LastVNo"); } }
        public string ImagePath { get { return imagePath; } set { imagePath = value; FirePropertyChanged("ImagePath"); } }
        /// <summary>
        /// These auto-properties, and Status below, raise no notification, so bound views are not
        /// told when they change in code.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }
        public string Status { get { return status; } set { status = value; } }

        public DateTime Date { get { return date; } set { date = value; FirePropertyChanged("Date"); } }
        /// <summary>
        /// Year-month-day and day-month-year text derived on each read from the Date value.
        /// </summary>
        public string DateAsString { get { return date.ToString("yyyy-MM-dd"); } }
        public string DateAsddMMyyyy { get { return date.ToString("dd-MM-yyyy"); } }

        public PartyMstData Branch { get { return branch; } set { branch = value; FirePropertyChanged("Branch"); } }
        public CommonMstData Executive { get { return executive; } set { executive = value; FirePropertyChanged("Executive"); } }
        public CommonMstData PriceList { get { return priceList; } set { priceList = value; FirePropertyChanged("PriceList"); } }
        public CommonMstData Agent { get { return agent; } set { agent = value; FirePropertyChanged("Agent"); } }
        public string Name { get { return name; } set { name = value; FirePropertyChanged("Name"); } }
        public int Age { get { return age; } set { age = value; FirePropertyChanged("Age"); } }
        public CommonMstData Gender { get { return gender; } set { gender = value; FirePropertyChanged("Gender"); } }
        public PartyMstData Company { get { return company; } set { company = value; FirePropertyChanged("Company"); } }
        public string Address1 { get { return address1; } set { address1 = value; FirePropertyChanged("Address1"); } }
        public string Address2 { get { return address2; } set { address2 = value; FirePropertyChanged("Address2"); } }
        public string City { get { return city; } set { city = value; FirePropertyChanged("City"); } }
        public string Pin { get { return pin; } set { pin = value; FirePropertyChanged("Pin"); } }
        public string Phone { get { return phone; } set { phone = value; FirePropertyChanged("Phone"); } }
        public string Email { get { return email; } set { email = value; FirePropertyChanged("Email"); } }
        public string Mobile { get { return mobile; } set { mobile = value; FirePropertyChanged("Mobile"); } }
        public string ComingFrom { get { return comingFrom; } set { comingFrom = value; FirePropertyChanged("ComingFrom"); } }
        public string StayingFor { get { return stayingFor; } set { stayingFor = value; FirePropertyChanged("StayingFor"); } }
        private int age = 0;
        private int gents = 0;
        private int ladies = 0;
        private int children = 0;
        private int totalNumbers = 0;
        /// <summary>
        /// A change to any of these three setters recomputes TotalNumbers. A direct assignment to
        /// TotalNumbers is overwritten by the next change to gents, ladies or children.
        /// </summary>
        public int Gents { get { return gents; } set { gents = value; FirePropertyChanged("Gents"); } }
        public int Ladies { get { return ladies; } set { ladies = value; FirePropertyChanged("Ladies"); } }
        public int Children { get { return children; } set { children = value; FirePropertyChanged("Children"); } }
        public int TotalNumbers { get { return totalNumbers; } set { totalNumbers = value; FirePropertyChanged("TotalNumbers"); } }

        public DateTime CheckInDate { get { return checkInDate; } set { checkInDate = value; FirePropertyChanged("CheckInDate"); } }
        public string CheckInDateAsString { get { return checkInDate.ToString("yyyy-MM-dd"); } }
        public string CheckInDateddMMyyyy { get { return checkInDate.ToString("dd-MM-yyyy"); } }
        /// <summary>
        /// Unlike the other date strings, this one is stored text and is not derived from
        /// checkOutDate.
        /// </summary>
        public string CheckOutDateAsString
        {
            get
            {
                return checkOutDateAsString;
            }
            set
            {
                checkOutDateAsString = value;
                FirePropertyChanged("CheckOutDateAsString");
            }
        }
        public string CheckInTime { get { return checkInTime; } set { checkInTime = value; FirePropertyChanged("CheckInTime"); } }
        public CommonMstData Room { get { return room; } set { room = value; FirePropertyChanged("Room"); } }
        public CommonMstData Purpose { get { return purpose; } set { purpose = value; FirePropertyChanged("Purpose"); } }
        public CommonMstData IdProof { get { return idProof; } set { idProof = value; FirePropertyChanged("IdProof"); } }
        public string LastName { get { return lastName; } set { lastName = value; FirePropertyChanged("LastName"); } }
        public string SingleOccupancy { get { return singleOccupancy; } set { singleOccupancy = value; FirePropertyChanged("SingleOccupancy"); } }
        /// <summary>
        /// Has no branch of its own in FirePropertyChanged, so setting it changes nothing else.
        /// </summary>
        public decimal RoomRent { get { return roomRent; } set { roomRent = value; FirePropertyChanged("RoomRent"); } }
        public decimal DiscRate { get { return discRate; } set { discRate = value; FirePropertyChanged("DiscRate"); } }
        public decimal Disc { get { return disc; } set { disc = value; FirePropertyChanged("Disc"); } }
        public decimal ServicesAmount { get { return servicesAmount; } set { servicesAmount = value; FirePropertyChanged("ServicesAmount"); } }
        public decimal GuestCharge { get { return guestCharge; } set { guestCharge = value; FirePropertyChanged("GuestCharge"); } }
        /// <summary>
        /// A change here recomputes Balance against AdvancePaid.
        /// </summary>
        public decimal TotalAmount { get { return totalAmount; } set { totalAmount = value; FirePropertyChanged("TotalAmount"); } }
        public decimal AdvancePaid { get { return advancePaid; } set { advancePaid = value; FirePropertyChanged("AdvancePaid"); } }
        public decimal Balance { get { return balance; } set { balance = value; FirePropertyChanged("Balance"); } }
        public string Remarks { get { return remarks; } set { remarks = value; FirePropertyChanged("Remarks"); } }
        public int Days { get { return days; } set { days = value; FirePropertyChanged("Days"); } }
        public int Select { get { return select; } set { select = value; FirePropertyChanged("Select"); } }
        public string ResvNo { get { return resvNo; } set { resvNo = value; FirePropertyChanged("ResvNo"); } }
        public decimal BasicRoomRent { get { return basicRoomRent; } set { basicRoomRent = value; FirePropertyChanged("BasicRoomRent"); } }
        public decimal AssVal { get { return assVal; } set { assVal = value; FirePropertyChanged("AssVal"); } }

        private string passportNo = string.Empty;
        private string visaNo = string.Empty;
        private string placeOfIssue = string.Empty;
        private string country = string.Empty;
        /// <summary>
        /// Passport and visa dates start at the session's default date. Their setters store the
        /// value without notifying, and the string forms are derived on read.
        /// </summary>
        private DateTime issueDate = LoginUserSession._defaultDate;
        private DateTime validDate = LoginUserSession._defaultDate;
        private DateTime visaIssueDate = LoginUserSession._defaultDate;
        private DateTime visaValidDate = LoginUserSession._defaultDate;
        private DateTime arrivalDateInIndia = LoginUserSession._defaultDate;
        private DateTime expDepDateFromIndia = LoginUserSession._defaultDate;
        /// <summary>
        /// Re-entrancy guards. Setting DiscRate computes DiscPerDay, and setting DiscPerDay
        /// computes DiscRate, so without the flag each branch would re-enter the other without end.
        /// hitFinalDisc does the same for FinalDiscRate and FinalDiscPerDay.
        /// </summary>
        private bool hitDisc = false;
        private bool hitFinalDisc = false;

        public string PassportNo { get { return passportNo; } set { passportNo = value; FirePropertyChanged("PassportNo"); } }
        public string PlaceOfIssue { get { return placeOfIssue; } set { placeOfIssue = value; FirePropertyChanged("PlaceOfIssue"); } }
        public string Country { get { return country; } set { country = value; FirePropertyChanged("Country"); } }
        public string VisaNo { get { return visaNo; } set { visaNo = value; FirePropertyChanged("VisaNo"); } }
        public DateTime IssueDate { get { return issueDate; } set { issueDate = value; } }
        public string IssueDateAsString { get { return IssueDate.ToString("yyyy-MM-dd"); } }
        public string IssueDateddMMyyyy { get { return IssueDate.ToString("dd-MM-yyyy"); } }
        public DateTime ValidDate { get { return validDate; } set { validDate = value; } }
        public string ValidDateAsString { get { return ValidDate.ToString("yyyy-MM-dd"); } }
        public string ValidDateddMMyyyy { get { return ValidDate.ToString("dd-MM-yyyy"); } }
        public DateTime VisaIssueDate { get { return visaIssueDate; } set { visaIssueDate = value; } }
        public string VisaIssueDateAsString { get { return VisaIssueDate.ToString("yyyy-MM-dd"); } }
        public string VisaIssueDateddMMyyyy { get { return VisaIssueDate.ToString("dd-MM-yyyy"); } }
        public DateTime VisaValidDate { get { return visaValidDate; } set { visaValidDate = value; } }
        public string VisaValidDateAsString { get { return VisaValidDate.ToString("yyyy-MM-dd"); } }
        public string VisaValidDateddMMyyyy { get { return VisaValidDate.ToString("dd-MM-yyyy"); } }
        public DateTime ArrivalDateInIndia { get { return arrivalDateInIndia; } set { arrivalDateInIndia = value; } }
        public string ArrivalDateInIndiaAsString { get { return ArrivalDateInIndia.ToString("yyyy-MM-dd"); } }
        public string ArrivalDateInIndiaddMMyyyy { get { return ArrivalDateInIndia.ToString("dd-MM-yyyy"); } }
        public DateTime ExpDepDateFromIndia { get { return expDepDateFromIndia; } set { expDepDateFromIndia = value; } }
        public string ExpDepDateFromIndiaAsString { get { return ExpDepDateFromIndia.ToString("yyyy-MM-dd"); } }
        public string ExpDepDateFromIndiaddMMyyyy { get { return ExpDepDateFromIndia.ToString("dd-MM-yyyy"); } }

        ListHelper lh = null;

        /// <summary>
        /// Raises PropertyChanged first and then runs the branch for that name. Branches assign
        /// other properties through their setters, which call this method again, so one change runs
        /// a depth-first cascade that finishes before the original setter returns. Only the first
        /// matching branch runs, names without a branch only notify, and a null or empty name does
        /// nothing. Because it is public, a caller can rerun a branch without changing a value, as
        /// the Inclusive branch does for AssValForLuxTax.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // For the reference-typed selections below, a null assignment is first
                    // reported as null and then replaced with an empty object, which fires a
                    // second notification. Later code therefore reads an empty object rather than
                    // null.
                    if (propertyName == "Executive")
                    {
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
                    else if (propertyName == "OccupancyType")
                    {
                        // A null here is replaced through the setter, which re-enters this branch.
                        // The rate lookup then runs once in the nested call and again on the line
                        // after the null check.
                        if (OccupancyType == null)
                        {
                            OccupancyType = new CommonMstData();
                        }
                        SetRateForGivenRoomTypeAndPriceList();
                    }
                    else if (propertyName == "RoomPlanning")
                    {
                        if (RoomPlanning == null)
                        {
                            RoomPlanning = new CommonMstData();
                        }
                        // Setting ComplimentaryAmount reruns AssVal and the luxury tax through its
                        // own branch. The day total is then rebuilt with the new complimentary
                        // amount in place.
                        ComplimentaryAmount = lh.GetComplimentaryAmountByRoomPlanningMst(roomPlanning.Id);
                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName == "PriceList")
                    {
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }
                        if (PriceList != null)
                        {
                            SetRateForGivenRoomTypeAndPriceList();
                        }
                    }
                    else if (propertyName == "ResvNo")
                    {
                        // A null reservation number becomes an empty string through the setter, so
                        // readers get empty text rather than null.
                        if (this.ResvNo == null)
                        {
                            this.ResvNo = string.Empty;
                        }
                    }
                    else if (propertyName == "Branch")
                    {
                        if (this.Branch == null)
                        {
                            this.Branch = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Agent")
                    {
                        if (this.Agent == null)
                        {
                            this.Agent = new CommonMstData();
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
                            // Exact, case-sensitive name match. For example, "Male" gives Gents 1
                            // and Ladies 0, and through their branches TotalNumbers becomes 1 plus
                            // children. Any other name leaves the counts as they were.
                            if (Gender.Name == "Male")
                            {
                                Gents = 1;
                                Ladies = 0;
                            }
                            else if (Gender.Name == "Female")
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
                        if (Company != null)
                        {
                            // Fetches the registration record for the selected company's base id
                            // and copies its GST number. Choosing a company therefore overwrites
                            // any GSTNumber entered earlier, and this also runs for the empty
                            // company substituted for null.
                            AccountRegistrationInfoData accountRegistrationInfoData = new MasterPropertiesHelper().GetMstRegistrationInfoDataByGivenId(Company.BaseData.Id);
                            this.GSTNumber = accountRegistrationInfoData.GST;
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
                    else if (propertyName == "Purpose")
                    {
                        if (Purpose == null)
                        {
                            Purpose = new CommonMstData();
                        }
                    }
                    else if (propertyName == "IncomeAccount")
                    {
                        if (IncomeAccount == null)
                        {
                            IncomeAccount = new PartyMstData();
                        }
                        // Asks the view model to reload the luxury and service tax rates for the
                        // new income account; this is skipped when there is no view model.
                        if (_viewModel != null)
                        {
                            CalculateLT();
                            CalculateST();
                        }

                    }
                    else if (propertyName == "Room")
                    {
                        if (Room == null)
                        {
                            Room = new CommonMstData();
                        }
                        // Lets the view model refresh the floor fields for the chosen room.
                        if (_viewModel != null)
                            _viewModel.GetRoomFloorData();
                    }
                    else if (propertyName == "Currency")
                    {
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }
                    }
                    else if (propertyName == "RoomType")
                    {
                        if (RoomType == null)
                        {
                            RoomType = new CommonMstData();
                        }
                        if (RoomType != null)
                        {
                            SetRateForGivenRoomTypeAndPriceList();
                        }
                    }
                    else if (propertyName.Equals("Gents") || propertyName.Equals("Ladies") || propertyName.Equals("Children"))
                    {
                        // Reads the fields, which already hold the new value. For example, 2
                        // gents, 1 lady and 1 child give 4.
                        TotalNumbers = gents + ladies + children;
                    }
                    else if (propertyName.Equals("RoomRentPerDay"))
                    {
                        // Uses the current discount rates, so a new rent keeps its percentage
                        // discounts and rescales their amounts. For example, rent 2000 with
                        // discRate 10 gives DiscPerDay 200 and a net of 1800. When hitDisc is
                        // false, setting DiscPerDay also runs its branch, which derives DiscRate
                        // again from the same numbers and updates Disc.
                        DiscPerDay = (roomRentPerDay * discRate) / 100;
                        FinalDiscPerDay = (roomRentPerDay * finalDiscRate) / 100;
                        RoomRentPerDayMinusDiscPerDay = roomRentPerDay - discPerDay;
                        CalculateLT();
                        CalculateST();
                        // RoomRent has no branch, so setting it last changes only the stored stay
                        // total.
                        RoomRent = roomRentPerDay * days;

                    }
                    else if (propertyName.Equals("DiscRate") && !hitDisc)
                    {
                        // Example: rent 2000, DiscRate 15 and days 3 give DiscPerDay 300, a net of
                        // 1700 and Disc 900. Setting the net drives AssVal, service tax and the
                        // totals before Disc is assigned.
                        hitDisc = true;
                        DiscPerDay = (roomRentPerDay * discRate) / 100;
                        RoomRentPerDayMinusDiscPerDay = roomRentPerDay - discPerDay;
                        Disc = discPerDay * days;
                        CalculateST();
                        CalculateLT();
                        hitDisc = false;
                    }
                    else if (propertyName.Equals("DiscPerDay") && !hitDisc)
                    {
                        // Reverse of the rate branch. For example, a discount of 250 on 2000 gives
                        // DiscRate 12.5. With zero rent the rate is left as it was rather than
                        // divided by zero.
                        hitDisc = true;
                        if (roomRentPerDay > 0)
                            DiscRate = (discPerDay * 100) / roomRentPerDay;
                        RoomRentPerDayMinusDiscPerDay = roomRentPerDay - discPerDay;
                        Disc = discPerDay * days;
                        CalculateST();
                        CalculateLT();
                        hitDisc = false;
                    }
                    else if (propertyName.Equals("FinalDiscRate") && !hitFinalDisc)
                    {
                        // Based on the gross per-day rent, not the net. For example, rent 2000 at
                        // 5 per cent gives 100 per day and 200 for 2 days, and the day total is
                        // then rebuilt.
                        hitFinalDisc = true;
                        FinalDiscPerDay = (roomRentPerDay * finalDiscRate) / 100;
                        FinalDisc = finalDiscPerDay * days;
                        TotalAmountPerDay = GetTotalAmountPerDay();
                        hitFinalDisc = false;
                    }
                    else if (propertyName.Equals("FinalDiscPerDay") && !hitFinalDisc)
                    {
                        hitFinalDisc = true;
                        // Zero rent leaves FinalDiscRate unchanged, avoiding a division by zero.
                        if (roomRentPerDay > 0)
                            FinalDiscRate = (finalDiscPerDay * 100) / roomRentPerDay;
                        FinalDisc = finalDiscPerDay * days;
                        TotalAmountPerDay = GetTotalAmountPerDay();
                        hitFinalDisc = false;
                    }
                    else if (propertyName.Equals("GuestCharge"))
                    {
                        // GuestCharge is a stay total split per day; for example, 300 over 3 days
                        // gives 100. With days at 0 this branch leaves GuestChargePerDay as it
                        // was.
                        if (days > 0)
                            GuestChargePerDay = guestCharge / days;
                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName.Equals("RoomRentPerDayMinusDiscPerDay"))
                    {
                        // Both setters run their own branches. AssVal updates service tax and the
                        // day total, and AssValForLuxTax updates the luxury tax.
                        AssVal = GetAssessableValue();
                        AssValForLuxTax = GetAssessableValueForLT();
                    }
                    else if (propertyName.Equals("AssVal"))
                    {
                        // With this option, tax is charged on the gross rent. For example, rent
                        // 2000 with a 200 discount at 12 per cent gives 240 instead of 216.
                        if (LoginUserOptions.DoNotConsiderDiscountForGST)
                        {
                            STPerDay = (roomRentPerDay * stRate) / 100;
                        }
                        else
                        {
                            STPerDay = (assVal * stRate) / 100;
                        }
                        // STPerDay is set first so the rebuilt day total includes the new tax.
                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        // The inclusive formula in GetAssessableValue divides by 100 plus stRate,
                        // so a rate change alters the base as well as the tax.
                        AssVal = GetAssessableValue();
                    }
                    else if (propertyName.Equals("STPerDay"))
                    {
                        // Only the stay total is updated here; the day total is rebuilt by the
                        // AssVal branch that set STPerDay.
                        ST = stPerDay * days;
                    }
                    else if(propertyName.Equals("LuxuryTaxRate")) 
                    {
                        decimal assValLT = GetAssessableValueForLT();
                        // Rounded to 2 decimals. For example, a base of 1999.99 at 12 per cent
                        // gives 239.9988, stored as 240.00.
                        LuxuryTaxPerDay = Math.Round((assValLT * luxuryTaxRate) / 100, 2);
                    }
                    else if (propertyName.Equals("AssValForLuxTax"))
                    {
                        // The stored AssValForLuxTax is not used; the base is recomputed from the
                        // current rent, discount and complimentary amount.
                        decimal assValLT = GetAssessableValueForLT();
                        LuxuryTaxPerDay = Math.Round((assValLT * luxuryTaxRate) / 100, 2);
                    }
                    
                    else if (propertyName.Equals("LuxuryTaxPerDay"))
                    {
                        // Scales the per-day luxury tax to the stay, then rebuilds the day total,
                        // which includes this tax in exclusive mode.
                        LuxuryTax = luxuryTaxPerDay * days;

                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName.Equals("ComplimentaryAmount"))
                    {
                        // The complimentary amount enters both the service-tax base and the
                        // luxury-tax base, so both are recalculated.
                        AssVal = GetAssessableValue();
                        decimal assValLT = GetAssessableValueForLT();
                        LuxuryTaxPerDay = Math.Round((assValLT * luxuryTaxRate) / 100, 2);

                    }
                    else if (propertyName.Equals("TotalAmountPerDay"))
                    {
                        // Example: a day total of 2116 over 3 days gives 6348. With STPerDay 216
                        // and no VAT or luxury tax, AmountBeforeTaxesPerDay becomes 1900.
                        TotalAmount = totalAmountPerDay * days;
                        AmountBeforeTaxesPerDay = TotalAmountPerDay - stPerDay - vatPerDay - luxuryTaxPerDay;
                    }
                    else if (propertyName.Equals("TotalAmount"))
                    {
                        // Balance never goes below zero. For example, a total of 6348 with 2000
                        // paid leaves 4348, and with 7000 paid it leaves 0.
                        if (totalAmount - advancePaid > 0)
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
                        AmountBeforeTaxes = amountBeforeTaxesPerDay * days;
                    }
                    else if (propertyName.Equals("Cash") || propertyName.Equals("Card"))
                    {
                        // Example: cash 1000, card 500 and a prior advance of 2000 give
                        // AdvancePaid 3500, which in turn recomputes Balance.
                        AdvancePaid = cash + card + advance;
                    }
                    else if(propertyName.Equals("Advance"))
                    {
                        AdvancePaid = cash + card + advance;
                    }
                    else if(propertyName.Equals("AdvancePaid"))
                    {
                        if (totalAmount - advancePaid > 0)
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
                        // Rescales every stay total from its per-day value. For example, changing
                        // days from 3 to 2 with RoomRentPerDay 2000 gives RoomRent 4000.
                        // GuestChargePerDay is split again from the stay's guest charge.
                        RoomRent = roomRentPerDay * days;
                        Disc = discPerDay * days;
                        ST = stPerDay * days;
                        VAT = vatPerDay * days;
                        LuxuryTax = luxuryTaxPerDay * days;
                        FinalDisc = finalDiscPerDay * days;
                        if(days > 0)
                            GuestChargePerDay = guestCharge/days;
                        else
                            GuestChargePerDay = 0;
                        TotalAmountPerDay = GetTotalAmountPerDay();
                        AmountBeforeTaxes = amountBeforeTaxesPerDay * days;
                    }
                    else if (propertyName == "Inclusive")
                    {
                        // Calling FirePropertyChanged directly notifies listeners and reruns the
                        // luxury tax branch without changing the stored AssValForLuxTax.
                        AssVal = GetAssessableValue();
                        FirePropertyChanged("AssValForLuxTax");
                    }
                    else if (propertyName == "ExtraPersons")
                    {
                        // The charge comes from ListHelper for the person count, and the EPCharges
                        // branch then rebuilds the day total.
                        EPCharges = lh.GetExtraPersonChargesInRS(ExtraPersons);
                    }
                    else if (propertyName == "ExtraBeds")
                    {
                        // Same pattern for extra beds, through the EBCharges branch.
                        EBCharges = lh.GetExtraBedChargesInRS(ExtraBeds);
                    }
                    else if (propertyName == "EPCharges")
                    {
                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName == "EBCharges")
                    {
                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if (propertyName == "CheckInDate")
                    {
                        // Rates are filtered by effective date, so a new check-in date can select
                        // a different rate row.
                        SetRateForGivenRoomTypeAndPriceList();
                    }
                    else if (propertyName == "IsIGST")
                    {
                        // IGST changes which tax applies, so the view model reloads both rate
                        // sets.
                        CalculateLT();
                        CalculateST();
                    }
                }
            }
        }
        /// <summary>
        /// Looks up the per-day rate and discount percentage for the current room type, price list
        /// and occupancy type. PriceList.Id and RoomType.Id must both be positive; otherwise rent
        /// and discount reset to 0, and the same happens when the room type has no rates. When
        /// rates exist but none match, the current values are kept. RoomRentPerDay is set before
        /// DiscRate, so the rent branch first runs with the old discount rate and the DiscRate
        /// branch then replaces it.
        /// </summary>
        void SetRateForGivenRoomTypeAndPriceList()
        {
            if (PriceList.Id > 0 && RoomType.Id > 0)
            {
                var ratesList = new MasterPropertiesHelper().GetMstRatesDataByGivenId(RoomType.Id);
                if (ratesList.Count > 0)
                {
                    // Takes the newest rate whose EffectiveFrom is on or before CheckInDate.
                    // Example: rates from the 1st and the 15th with CheckInDate on the 10th give
                    // the rate from the 1st.
                    var r = from rd in ratesList.OrderByDescending(rd => rd.EffectiveFrom)
                            where
                            rd.EffectiveFrom <= this.CheckInDate
                            && rd.PriceList.Id == (PriceList.Id)
                            && rd.Unit.Id == (OccupancyType.Id)
                            select rd;
                    // Because of the descending order, the first element is the most recent
                    // matching rate.
                    var sList = r.ToList();
                    if (sList.Count > 0)
                    {
                        RoomRentPerDay = sList[0].Rate;
                        DiscRate = sList[0].DiscRate;
                    }
                }
                else
                {
                    RoomRentPerDay = 0;
                    DiscRate = 0;
                }
            }
            else
            {
                RoomRentPerDay = 0;
                DiscRate = 0;
            }
        }
        /// <summary>
        /// Returns the per-day base for service tax. For example, a net of 1800 with no
        /// complimentary amount gives 1800 in exclusive mode. In inclusive mode at stRate 12 it
        /// gives 1800 * 100 / 112, about 1607.14, taking the tax out of the price. It returns zero
        /// when the rent is not positive or there is no view model.
        /// </summary>
        decimal GetAssessableValue()
        {
            if (RoomRentPerDay > 0)
            {
                if (_viewModel != null)
                {
                    if (_viewModel._headerData.Inclusive)
                    {
                        return (roomRentPerDayMinusDiscPerDay + complimentaryAmount) * 100 / (100 + stRate);
                    }
                    else
                    {
                        return roomRentPerDayMinusDiscPerDay + complimentaryAmount;
                    }

                }

            }
            return decimal.Zero;
        }

        /// <summary>
        /// Returns the per-day base for luxury tax. Without IGST it uses the gross rent plus the
        /// complimentary amount, ignoring the discount; for example, 2000 plus 0 gives 2000. With
        /// IGST it uses the net rent plus the complimentary amount, divided by 100 plus
        /// luxuryTaxRate when this object's Inclusive is set. It returns zero without a view model
        /// or when the non-IGST sum is not positive.
        /// </summary>
        decimal GetAssessableValueForLT()
        {
            if (_viewModel != null)
            {
                if (isIGST == false)
                {
                    if ((RoomRentPerDay + complimentaryAmount) > 0)
                    {
                        return roomRentPerDay + complimentaryAmount;
                    }
                }
                else
                {
                    if (Inclusive)
                        return (roomRentPerDayMinusDiscPerDay + complimentaryAmount) * 100 / (100 + luxuryTaxRate);
                    else
                        return roomRentPerDayMinusDiscPerDay + complimentaryAmount;
                }

            }
            else
                return decimal.Zero;
            return decimal.Zero;
        }

        /// <summary>
        /// In inclusive mode the rent already contains the taxes, so they are not added again.
        /// Exclusive example: net 1800, STPerDay 216, guest charge 100 and no other items give
        /// 2116.
        /// </summary>
        decimal GetTotalAmountPerDay()
        {
            if (_viewModel != null)
            {
                if (_viewModel._headerData.Inclusive)
                {
                    return roomRentPerDayMinusDiscPerDay + guestChargePerDay + complimentaryAmount + epCharges + ebCharges - finalDiscPerDay;
                }
                else
                {
                    return roomRentPerDayMinusDiscPerDay + stPerDay + vatPerDay + luxuryTaxPerDay + guestChargePerDay + complimentaryAmount + epCharges + ebCharges - finalDiscPerDay;
                }
            }
            else
                return roomRentPerDayMinusDiscPerDay + stPerDay + vatPerDay + luxuryTaxPerDay + guestChargePerDay + complimentaryAmount + epCharges + ebCharges - finalDiscPerDay;
        }

        /// <summary>
        /// Luxury tax rates are reloaded by the view model; without one, nothing happens.
        /// </summary>
        void CalculateLT()
        {
            if (_viewModel != null)
            {
                _viewModel.GetLuxuryTaxRates();
            }
        }
        /// <summary>
        /// Service tax rates are reloaded by the view model; without one, nothing happens.
        /// </summary>
        void CalculateST()
        {
            if (_viewModel != null)
            {
                _viewModel.GetServiceTaxRates();
            }
        }

        /// <summary>
        /// Gross rent plus the complimentary amount, with the luxury tax taken out when the view
        /// model header is inclusive. For example, 2240 at a rate of 12 gives 2000.
        /// </summary>
        decimal GetAssessableValueForLTPerDay()
        {
            if (_viewModel != null && _viewModel._headerData.Inclusive)
            {
                return (roomRentPerDay + complimentaryAmount) * 100 / (100 + luxuryTaxRate);
            }
            else
                return roomRentPerDay + complimentaryAmount;
        }
    }
}
