/*
 * Holds the values of a room check-out as bindable properties. Each notifying setter stores its
 * value and then calls FirePropertyChanged with the property's own name, so a bound view can
 * refresh. The class does no arithmetic of its own: rates, per-day figures, taxes, totals and
 * balances are kept exactly as callers assign them. FirePropertyChanged also replaces a null
 * assigned to one of ten listed reference properties with a fresh default instance. That
 * replacement re-enters the setter and raises a second notification for the same name.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// No setter compares the new value with the old one before storing, so assigning an unchanged
    /// value still raises PropertyChanged, and listeners must tolerate repeated notifications for
    /// the same state.
    /// </summary>
    public class RoomCheckOutBodyDataModify : INotifyPropertyChanged
    {       
        /// <summary>
        /// Starting the event with an anonymous empty delegate gives it a handler that outside code
        /// cannot unsubscribe, so raising it never depends on a subscriber being present.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Defaults to the moment the object is constructed, not the moment it is saved;
        /// DateAsString and DateAsddMMyyyy format this field directly.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Reference fields start as fresh default instances, so bindings to their members find an
        /// object before any real value is assigned.
        /// </summary>
        private PartyMstData branch = new PartyMstData();
        private CommonMstData room = new CommonMstData();
        private CommonMstData roomType = new CommonMstData();
        private CommonMstData purpose = new CommonMstData();
        private CommonMstData executive = new CommonMstData();

        /// <summary>
        /// Text fields start empty rather than null, so string work on them needs no null check
        /// until a caller assigns null.
        /// </summary>
        private String name = String.Empty;
        private String comingFrom = String.Empty;
        private String stayingFor = String.Empty;
        private String mobile = String.Empty;
        private String remarks = String.Empty;
        private String checkOutDate = String.Empty;
        /// <summary>
        /// Numeric fields all start at zero; nothing in this class recalculates them, so a value
        /// stays as set until it is assigned again.
        /// </summary>
        private int checkIndays = 0;
        private decimal totalAmount = 0;
        private decimal advancePaid = 0;
        private decimal balance = 0;

        private String checkInDate = String.Empty;
        private String checkInTime = String.Empty;
        /// <summary>
        /// Captured once at construction as 24-hour hours and minutes, so a quarter past two in the
        /// afternoon becomes "14:15"; it does not advance while the object lives.
        /// </summary>
        private String checkOutTime = string.Format("{0:HH:mm}", DateTime.Now);
        private String status = String.Empty;
        private string lastVNo = String.Empty;

        private int select = 0;
        private int grace = 0;

        private decimal roomRent = 0;
        private decimal discRate = 0;
        private decimal disc = 0;
        private decimal guestCharge = 0;
        private decimal servicesAmount = 0;
        private decimal payment = 0;

        long checkinTransId = 0;
        PartyMstData advanceAccount = new PartyMstData();
        PartyMstData cashAccount = new PartyMstData();
        PartyMstData cardAccount = new PartyMstData();

        decimal cash = 0;
        decimal card = 0;
        decimal refund = 0;
        PartyMstData refundAccount = new PartyMstData();

        PartyMstData customerAccount = new PartyMstData();
        CommonMstData priceList = new CommonMstData();
        string rciVoucherNo = string.Empty;

        PartyMstData incomeAccount = new PartyMstData();
        PartyMstData rsIncomeAccount = new PartyMstData();

        decimal roomRentPerDay = 0;
        decimal discPerDay = 0;
        decimal guestChargePerDay = 0;

        decimal stRate = 0;
        decimal st = 0;
        decimal vatRate = 0;
        decimal vat = 0;

        CommonMstData taxClass = new CommonMstData();
        bool inclusive = false;
        /// <summary>
        /// These are public fields rather than properties, so assigning VATAccountId or STAccountId
        /// raises no PropertyChanged and a bound view will not see the change by itself.
        /// </summary>
        public long VATAccountId = 0;
        public long STAccountId = 0;

        decimal assVal = 0;
        decimal luxuryTax = 0;
        decimal luxuryTaxRate = 0;
        decimal finalDisc = 0;
        decimal finalDiscRate = 0;

        decimal rciFinalDisc = 0;
        decimal rciFinalDiscRate = 0;

        /// <summary>
        /// Like Date, this defaults to the construction time, while IntermediateTime starts empty.
        /// </summary>
        DateTime intermediateDate = DateTime.Now;
        String intermediateTime = String.Empty;

        decimal roomRentPerDayMinusDiscPerDay = 0;
        decimal vatPerDay = 0;
        decimal stPerDay = 0;
        decimal totalAmountPerDay = 0;
        decimal luxuryTaxPerDay = 0;
        decimal finalDiscPerDay = 0;
        /// <summary>
        /// A public int field rather than a notifying property, so any integer can be stored and
        /// setting it raises no event.
        /// </summary>
        public int isRoomTransfer =0;

        CommonMstData occupancyType = new CommonMstData();
        CommonMstData roomPlanning = new CommonMstData();
        decimal complimentaryAmount = 0;

        int extraPersons = 0;
        int extraBeds = 0;
        decimal epCharges = 0;
        decimal ebCharges = 0;

        decimal dayWiseRoomRent = 0;
        int basicDays = 0;
               
        /// <summary>
        /// Public field with no notification; changing it does not alert bound views.
        /// </summary>
        public bool hitDisc = false;
        /// <summary>
        /// Assigned only by the constructor.
        /// </summary>
        RoomCheckOUTViewModel _viewModel;

        /// <summary>
        /// Stores the given view model as is, with no null check. Every other member keeps its
        /// initializer, so a new instance starts with empty text, zero amounts, default reference
        /// objects, and the construction time in Date and CheckOutTime.
        /// </summary>
        public RoomCheckOutBodyDataModify(RoomCheckOUTViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        /// <summary>
        /// Not among the names FirePropertyChanged repairs, so assigning null leaves RoomPlanning
        /// null; the same holds for OccupancyType, TaxClass, PriceList, RefundAccount and Room.
        /// </summary>
        public CommonMstData RoomPlanning
        {
            get { return this.roomPlanning; }
            set
            {
                this.roomPlanning = value;
                FirePropertyChanged("RoomPlanning");
            }
        }

        public CommonMstData OccupancyType
        {
            get { return this.occupancyType; }
            set
            {
                this.occupancyType = value;
                FirePropertyChanged("OccupancyType");
            }
        }

        /// <summary>
        /// Stored as given, with no range check, so a negative or zero amount is accepted.
        /// </summary>
        public decimal ComplimentaryAmount
        {
            get { return this.complimentaryAmount; }
            set
            {
                this.complimentaryAmount = value;
                FirePropertyChanged("ComplimentaryAmount");
            }
        }

        /// <summary>
        /// Any int, negatives included, is stored unchanged; the count is not tied to EPCharges
        /// here, so changing one leaves the other as it was.
        /// </summary>
        public int ExtraPersons
        {
            get { return this.extraPersons; }
            set
            {
                this.extraPersons = value;
                FirePropertyChanged("ExtraPersons");
            }
        }

        /// <summary>
        /// Independent of EBCharges in the same way ExtraPersons is independent of EPCharges.
        /// </summary>
        public int ExtraBeds
        {
            get { return this.extraBeds; }
            set
            {
                this.extraBeds = value;
                FirePropertyChanged("ExtraBeds");
            }
        }

        public decimal EPCharges
        {
            get { return this.epCharges; }
            set
            {
                this.epCharges = value;
                FirePropertyChanged("EPCharges");
            }
        }

        public decimal EBCharges
        {
            get { return this.ebCharges; }
            set
            {
                this.ebCharges = value;
                FirePropertyChanged("EBCharges");
            }
        }
                            
        /// <summary>
        /// Per-day figures are stored separately from their totals; setting FinalDiscPerDay does
        /// not change FinalDisc, and the reverse holds too.
        /// </summary>
        public decimal FinalDiscPerDay
        {
            get { return this.finalDiscPerDay; }
            set
            {
                this.finalDiscPerDay = value;
                FirePropertyChanged("FinalDiscPerDay");
            }
        }

        public decimal LuxuryTaxPerDay
        {
            get { return this.luxuryTaxPerDay; }
            set
            {
                this.luxuryTaxPerDay = value;
                FirePropertyChanged("LuxuryTaxPerDay");
            }
        }

        /// <summary>
        /// Setting this leaves TotalAmount untouched, and no code here multiplies it by CheckIndays
        /// or BasicDays.
        /// </summary>
        public decimal TotalAmountPerDay
        {
            get { return this.totalAmountPerDay; }
            set
            {
                this.totalAmountPerDay = value;
                FirePropertyChanged("TotalAmountPerDay");
            }
        }

        public decimal STPerDay
        {
            get { return this.stPerDay; }
            set
            {
                this.stPerDay = value;
                FirePropertyChanged("STPerDay");
            }
        }

        public decimal VATPerDay
        {
            get { return this.vatPerDay; }
            set
            {
                this.vatPerDay = value;
                FirePropertyChanged("VATPerDay");
            }
        }

        /// <summary>
        /// Stored, not computed: setting RoomRentPerDay to 1500 and DiscPerDay to 200 leaves this
        /// value as it was, so 1300 must be assigned here explicitly.
        /// </summary>
        public decimal RoomRentPerDayMinusDiscPerDay
        {
            get { return this.roomRentPerDayMinusDiscPerDay; }
            set
            {
                this.roomRentPerDayMinusDiscPerDay = value;
                FirePropertyChanged("RoomRentPerDayMinusDiscPerDay");
            }
        }

        public DateTime IntermediateDate
        {
            get { return this.intermediateDate; }
            set
            {
                this.intermediateDate = value;
                FirePropertyChanged("IntermediateDate");
            }
        }

        /// <summary>
        /// Starts empty, unlike CheckOutTime, and its text is not checked against any time format.
        /// </summary>
        public String IntermediateTime
        {
            get { return this.intermediateTime; }
            set
            {
                this.intermediateTime = value;
                FirePropertyChanged("IntermediateTime");
            }
        }

        /// <summary>
        /// Kept apart from FinalDisc; neither is derived from the other or from its rate.
        /// </summary>
        public decimal RCIFinalDisc
        {
            get { return this.rciFinalDisc; }
            set
            {
                this.rciFinalDisc = value;
                FirePropertyChanged("RCIFinalDisc");
            }
        }

        public decimal RCIFinalDiscRate
        {
            get { return this.rciFinalDiscRate; }
            set
            {
                this.rciFinalDiscRate = value;
                FirePropertyChanged("RCIFinalDiscRate");
            }
        }

        public decimal FinalDisc
        {
            get { return this.finalDisc; }
            set
            {
                this.finalDisc = value;
                FirePropertyChanged("FinalDisc");
            }
        }

        /// <summary>
        /// Setting a rate does not recompute the matching amount: with FinalDiscRate at 10 on a
        /// base of 2000, FinalDisc keeps its old value until 200 is assigned to it.
        /// </summary>
        public decimal FinalDiscRate
        {
            get { return this.finalDiscRate; }
            set
            {
                this.finalDiscRate = value;
                FirePropertyChanged("FinalDiscRate");
            }
        }

        public decimal LuxuryTaxRate
        {
            get { return this.luxuryTaxRate; }
            set
            {
                this.luxuryTaxRate = value;
                FirePropertyChanged("LuxuryTaxRate");
            }
        }

        public decimal LuxuryTax
        {
            get { return this.luxuryTax; }
            set
            {
                this.luxuryTax = value;
                FirePropertyChanged("LuxuryTax");
            }
        }

        /// <summary>
        /// Stored as given; changing rates or rents does not update it.
        /// </summary>
        public decimal AssVal
        {
            get { return this.assVal; }
            set
            {
                this.assVal = value;
                FirePropertyChanged("AssVal");
            }
        }

        /// <summary>
        /// A plain flag; nothing in this class reads it to change how the stored amounts are
        /// treated.
        /// </summary>
        public bool Inclusive
        {
            get { return this.inclusive; }
            set
            {
                this.inclusive = value;
                FirePropertyChanged("Inclusive");
            }
        }

        public CommonMstData TaxClass
        {
            get { return this.taxClass; }
            set
            {
                this.taxClass = value;
                FirePropertyChanged("TaxClass");
            }
        }

        /// <summary>
        /// Holds whatever amount is assigned; it is not derived from VATRate or AssVal.
        /// </summary>
        public decimal VAT
        {
            get { return this.vat; }
            set
            {
                this.vat = value;
                FirePropertyChanged("VAT");
            }
        }

        public decimal VATRate
        {
            get { return this.vatRate; }
            set
            {
                this.vatRate = value;
                FirePropertyChanged("VATRate");
            }
        }

        public decimal ST
        {
            get { return this.st; }
            set
            {
                this.st = value;
                FirePropertyChanged("ST");
            }
        }

        /// <summary>
        /// As with VATRate, changing STRate leaves ST unchanged.
        /// </summary>
        public decimal STRate
        {
            get { return this.stRate; }
            set
            {
                this.stRate = value;
                FirePropertyChanged("STRate");
            }
        }

        public decimal GuestChargePerDay
        {
            get { return this.guestChargePerDay; }
            set
            {
                this.guestChargePerDay = value;
                FirePropertyChanged("GuestChargePerDay");
            }
        }

        public decimal DiscPerDay
        {
            get { return this.discPerDay; }
            set
            {
                this.discPerDay = value;
                FirePropertyChanged("DiscPerDay");
            }
        }

        public decimal RoomRentPerDay
        {
            get { return this.roomRentPerDay; }
            set
            {
                this.roomRentPerDay = value;
                FirePropertyChanged("RoomRentPerDay");
            }
        }

        /// <summary>
        /// Assigning null here is undone by FirePropertyChanged, which places a new default
        /// instance instead.
        /// </summary>
        public PartyMstData IncomeAccount
        {
            get { return this.incomeAccount; }
            set
            {
                this.incomeAccount = value;
                FirePropertyChanged("IncomeAccount");
            }
        }

        public PartyMstData RSIncomeAccount
        {
            get { return this.rsIncomeAccount; }
            set
            {
                this.rsIncomeAccount = value;
                FirePropertyChanged("RSIncomeAccount");
            }
        }

        /// <summary>
        /// A free-form string; no format or uniqueness is checked here.
        /// </summary>
        public string RCIVoucherNo
        {
            get { return this.rciVoucherNo; }
            set
            {
                this.rciVoucherNo = value;
                FirePropertyChanged("RCIVoucherNo");
            }
        }

        public CommonMstData PriceList
        {
            get { return this.priceList; }
            set
            {
                this.priceList = value;
                FirePropertyChanged("PriceList");
            }
        }


        /// <summary>
        /// One of the ten properties whose null assignment FirePropertyChanged replaces with a new
        /// default instance.
        /// </summary>
        public PartyMstData CustomerAccount
        {
            get { return this.customerAccount; }
            set
            {
                this.customerAccount = value;
                FirePropertyChanged("CustomerAccount");
            }
        }

        /// <summary>
        /// Not repaired on null, unlike CashAccount and CardAccount, so a null assigned here stays
        /// null.
        /// </summary>
        public PartyMstData RefundAccount
        {
            get { return this.refundAccount; }
            set
            {
                this.refundAccount = value;
                FirePropertyChanged("RefundAccount");
            }
        }

        public PartyMstData CashAccount
        {
            get { return this.cashAccount; }
            set
            {
                this.cashAccount = value;
                FirePropertyChanged("CashAccount");
            }
        }

        public PartyMstData CardAccount
        {
            get { return this.cardAccount; }
            set
            {
                this.cardAccount = value;
                FirePropertyChanged("CardAccount");
            }
        }

        /// <summary>
        /// Cash, Card and Refund are independent; nothing here checks that they add up to Payment
        /// or Balance.
        /// </summary>
        public decimal Cash
        {
            get { return this.cash; }
            set
            {
                this.cash = value;
                FirePropertyChanged("Cash");
            }
        }

        public decimal Card
        {
            get { return this.card; }
            set
            {
                this.card = value;
                FirePropertyChanged("Card");
            }
        }

        public decimal Refund
        {
            get { return this.refund; }
            set
            {
                this.refund = value;
                FirePropertyChanged("Refund");
            }
        }

        public PartyMstData AdvanceAccount
        {
            get { return this.advanceAccount; }
            set
            {
                this.advanceAccount = value;
                FirePropertyChanged("AdvanceAccount");
            }
        }

        /// <summary>
        /// Starts at zero until a caller assigns a real identifier.
        /// </summary>
        public long CheckinTransId
        {
            get { return this.checkinTransId; }
            set
            {
                this.checkinTransId = value;
                FirePropertyChanged("CheckinTransId");
            }
        }

        public int Grace
        {
            get { return this.grace; }
            set
            {
                this.grace = value;
                FirePropertyChanged("Grace");
            }
        }

        /// <summary>
        /// Stored as plain text with no parsing, unlike CheckOutTime, which is prefilled in HH:mm
        /// form.
        /// </summary>
        public String CheckInTime
        {
            get { return this.checkInTime; }
            set
            {
                this.checkInTime = value;
                FirePropertyChanged("CheckInTime");
            }
        }

        public String CheckOutTime
        {
            get { return this.checkOutTime; }
            set
            {
                this.checkOutTime = value;
                FirePropertyChanged("CheckOutTime");
            }
        }

        /// <summary>
        /// Any int is accepted; no range is enforced here.
        /// </summary>
        public int Select
        {
            get { return this.select; }
            set
            {
                this.select = value;
                FirePropertyChanged("Select");
            }
        }

       
        public String LastVNo
        {
            get { return this.lastVNo; }
            set
            {
                this.lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }

        public CommonMstData RoomType
        {
            get { return this.roomType; }
            set
            {
                this.roomType = value;
                FirePropertyChanged("RoomType");
            }
        }

        /// <summary>
        /// The three voucher members are auto-properties: they start as null, 0 and null, and
        /// setting them raises no PropertyChanged.
        /// </summary>
        public string VoucherSeries { get; set; }

        public int VoucherNo { get; set; }

        public string VoucherSeriesNo { get; set; }

        /// <summary>
        /// Changing Date notifies only the name "Date"; DateAsString and DateAsddMMyyyy get no
        /// notification of their own, so a view bound only to them shows stale text until it
        /// re-reads them.
        /// </summary>
        public DateTime Date
        {
            get { return this.date; }
            set
            {
                this.date = value;
                FirePropertyChanged("Date");
            }
        }

        public String DateAsString
        {
            // Year, month and day in that order with two-digit month and day, so these strings
            // sort in date order.
            get { return date.ToString("yyyy-MM-dd"); }
        }

        public String DateAsddMMyyyy
        {
            // Day first, then month, then four-digit year, dash-separated; this string does not
            // sort in date order.
            get { return date.ToString("dd-MM-yyyy"); }
        }

        /// <summary>
        /// Assigning null here leads to two Branch notifications: the first while the value is
        /// still null, the second after FirePropertyChanged installs a new default instance.
        /// </summary>
        public PartyMstData Branch
        {
            get { return this.branch; }
            set
            {
                this.branch = value;
                FirePropertyChanged("Branch");
            }
        }

        public CommonMstData Executive
        {
            get { return this.executive; }
            set
            {
                this.executive = value;
                FirePropertyChanged("Executive");
            }
        }

        public String Name
        {
            get { return this.name; }
            set
            {
                this.name = value;
                FirePropertyChanged("Name");
            }
        }

        public String Status
        {
            get { return this.status; }
            set
            {
                this.status = value;
                FirePropertyChanged("Status");
            }
        }

        /// <summary>
        /// A string with no parsing or validation, so any text is accepted.
        /// </summary>
        public String CheckInDate
        {
            get { return this.checkInDate; }
            set
            {
                this.checkInDate = value;
                FirePropertyChanged("CheckInDate");
            }
        }

        public String CheckOutDate
        {
            get { return this.checkOutDate; }
            set
            {
                this.checkOutDate = value;
                FirePropertyChanged("CheckOutDate");
            }
        }

        public String Mobile
        {
            get { return this.mobile; }
            set
            {
                this.mobile = value;
                FirePropertyChanged("Mobile");
            }
        }

        public String ComingFrom
        {
            get { return this.comingFrom; }
            set
            {
                this.comingFrom = value;
                FirePropertyChanged("ComingFrom");
            }
        }

        public String StayingFor
        {
            get { return this.stayingFor; }
            set
            {
                this.stayingFor = value;
                FirePropertyChanged("StayingFor");
            }
        }

        public CommonMstData Room
        {
            get { return this.room; }
            set
            {
                this.room = value;
                FirePropertyChanged("Room");
            }
        }

        public CommonMstData Purpose
        {
            get { return this.purpose; }
            set
            {
                this.purpose = value;
                FirePropertyChanged("Purpose");
            }
        }


        /// <summary>
        /// Not computed from CheckInDate and CheckOutDate; it holds whatever count the caller
        /// assigns.
        /// </summary>
        public int CheckIndays
        {
            get { return this.checkIndays; }
            set
            {
                this.checkIndays = value;
                FirePropertyChanged("CheckIndays");
            }
        }

        /// <summary>
        /// Stored as given; changes to rent, discounts, taxes or services do not update it.
        /// </summary>
        public decimal TotalAmount
        {
            get { return this.totalAmount; }
            set
            {
                this.totalAmount = value;
                FirePropertyChanged("TotalAmount");
            }
        }

        public decimal RoomRent
        {
            get { return this.roomRent; }
            set
            {
                this.roomRent = value;
                FirePropertyChanged("RoomRent");
            }
        }

        public decimal Disc
        {
            get { return this.disc; }
            set
            {
                this.disc = value;
                FirePropertyChanged("Disc");
            }
        }

        public decimal DiscRate
        {
            get { return this.discRate; }
            set
            {
                this.discRate = value;
                FirePropertyChanged("DiscRate");
            }
        }

        public decimal GuestCharge
        {
            get { return this.guestCharge; }
            set
            {
                this.guestCharge = value;
                FirePropertyChanged("GuestCharge");
            }
        }

        public decimal ServicesAmount
        {
            get { return this.servicesAmount; }
            set
            {
                this.servicesAmount = value;
                FirePropertyChanged("ServicesAmount");
            }
        }

        public decimal AdvancePaid
        {
            get { return this.advancePaid; }
            set
            {
                this.advancePaid = value;
                FirePropertyChanged("AdvancePaid");
            }
        }

        public decimal Payment
        {
            get { return this.payment; }
            set
            {
                this.payment = value;
                FirePropertyChanged("Payment");
            }
        }
        /// <summary>
        /// Stored, not derived: with TotalAmount at 5000 and AdvancePaid at 2000, Balance stays at
        /// its old value until 3000 or another figure is assigned.
        /// </summary>
        public decimal Balance
        {
            get { return this.balance; }
            set
            {
                this.balance = value;
                FirePropertyChanged("Balance");
            }
        }

        /// <summary>
        /// Kept apart from RoomRent and RoomRentPerDay; none of the three updates another.
        /// </summary>
        public decimal DayWiseRoomRent
        {
            get { return this.dayWiseRoomRent; }
            set
            {
                this.dayWiseRoomRent = value;
                FirePropertyChanged("DayWiseRoomRent");
            }
        }

        /// <summary>
        /// Independent of CheckIndays; neither is derived from the other here.
        /// </summary>
        public int BasicDays
        {
            get { return this.basicDays; }
            set
            {
                this.basicDays = value;
                FirePropertyChanged("BasicDays");
            }
        }

        public String Remarks
        {
            get { return this.remarks; }
            set
            {
                this.remarks = value;
                FirePropertyChanged("Remarks");
            }
        }

        /// <summary>
        /// Public, so callers can raise a notification for any name, including names with no
        /// notifying setter such as the two formatted date strings. A null or empty name raises
        /// nothing.
        /// </summary>
        public void FirePropertyChanged(String propertyName)
        {
            // The empty delegate from the declaration keeps this check true unless code in this
            // class sets the event to null.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {                   
                    // Raised before the null repair below, so handlers first receive the null
                    // value.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // For the ten listed names, a null value is replaced through the property's
                    // setter. That setter calls back into this method with the same name, which
                    // raises a second event and then finds the value non-null, so the recursion
                    // ends there. Unlisted properties keep null if assigned it.
                    if (propertyName == "Branch")
                    { if (Branch == null) { Branch = new PartyMstData(); } }
                    else if (propertyName == "RoomType")
                    { if (RoomType == null) { RoomType = new CommonMstData(); } }
                    else if (propertyName == "Purpose")
                    { if (Purpose == null) { Purpose = new CommonMstData(); } }
                    else if (propertyName == "Executive")
                    { if (Executive == null) { Executive = new CommonMstData(); } }
                    else if (propertyName == "AdvanceAccount")
                    { if (AdvanceAccount == null) { AdvanceAccount = new PartyMstData(); } }
                    else if (propertyName == "CashAccount")
                    { if (CashAccount == null) { CashAccount = new PartyMstData(); } }
                    else if (propertyName == "CardAccount")
                    { if (CardAccount == null) { CardAccount = new PartyMstData(); } }
                    else if (propertyName == "IncomeAccount")
                    { if (IncomeAccount == null) { IncomeAccount = new PartyMstData(); } }
                    else if (propertyName == "RSIncomeAccount")
                    { if (RSIncomeAccount == null) { RSIncomeAccount = new PartyMstData(); } }
                    else if (propertyName == "CustomerAccount")
                    { if (CustomerAccount == null) { CustomerAccount = new PartyMstData(); } }
                }
            }
        }               
    }
}
