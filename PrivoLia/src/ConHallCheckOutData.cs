/*
 * Holds the editable values of a convention hall check-out (guest details, room, taxes, discounts,
 * ledger accounts and the cash and card split) and raises PropertyChanged from every setter so a
 * bound view can follow them. Each setter stores its field and calls FirePropertyChanged, which
 * notifies listeners and then either replaces a null reference with a new empty instance or
 * recomputes dependent amounts. The amounts move along one chain: Room, then AmountBeforeRoundoff,
 * then TotalAmount and Roundoff, then AmountDue, then Card and Cash, then Payment, Refund and
 * Balance. The chain reads two values from the view model passed to the constructor.
 */
using System;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    /// <summary>
    /// Change notification and all recalculation live in FirePropertyChanged, not in the setters.
    /// Each setter assigns its field and fires its own name with no check for an unchanged value,
    /// so assigning the same value again still runs the whole dependent chain.
    /// </summary>
    public class ConHallCheckOutData : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Created by the constructor and used there to read the server date and time that seed the
        /// date fields and CheckOutTime.
        /// </summary>
        ListHelper lh;
        /// <summary>
        /// Holds the view model passed to the constructor. The TotalAmount and AmountDue branches
        /// of FirePropertyChanged read its menu item id and edit-mode-filling flag, so it must be
        /// set before any amount is assigned through a property.
        /// </summary>
        ConHallCheckOutViewModel _viewModel;

        #region VariableDeclaration
        /// <summary>
        /// Starts at the local clock, but the constructor overwrites it, and also checkOutDate and
        /// intermediateDate, with the server date before any listener can see them.
        /// </summary>
        DateTime date = System.DateTime.Now;
        PartyMstData branch = new PartyMstData();
        CommonMstData room = new CommonMstData();
        CommonMstData roomType = new CommonMstData();
        CommonMstData executive = new CommonMstData();
        string address1 = string.Empty;
        string address2 = string.Empty;
        string city = string.Empty;
        string pin = string.Empty;
        string phone = string.Empty;
        string mobile = string.Empty;
        string stayingFor = string.Empty;
        string name = string.Empty;
        string email = string.Empty;
        CommonMstData gender = new CommonMstData();
        string lastName = string.Empty;
        int singleOccupancy = 0;
        string remarks = string.Empty;
        DateTime checkOutDate = System.DateTime.Now;
        int checkIndays = 0;
        decimal totalAmount = 0;
        decimal advancePaid = 0;
        decimal balance = 0;
        string checkInDate = string.Empty;
        string checkInTime = string.Empty;
        /// <summary>
        /// Formatted as a 24-hour hours:minutes string, for example "14:05". The constructor then
        /// replaces it with the server time from ListHelper.
        /// </summary>
        string checkOutTime = String.Format("{0:HH:mm}", DateTime.Now);
        string status = string.Empty;
        string lastVNo = string.Empty;
        int select = 0;
        int grace = 0;
        decimal roomRent = 0;
        decimal discRate = 0;
        decimal disc = 0;
        decimal payment = 0;
        long checkinTransId = 0;
        PartyMstData advanceAccount = new PartyMstData();
        PartyMstData party = new PartyMstData();
        PartyMstData cashAccount = new PartyMstData();
        PartyMstData cardAccount = new PartyMstData();
        decimal cash = 0;
        decimal card = 0;
        decimal refund = 0;
        PartyMstData customerAccount = new PartyMstData();
        CommonMstData priceList = new CommonMstData();
        string rciVoucherNo = string.Empty;
        PartyMstData incomeAccount = new PartyMstData();
        PartyMstData rsIncomeAccount = new PartyMstData();
        string receivableVNo = string.Empty;
        int receivables = 0;
        decimal stRate = 0;
        decimal st = 0;
        decimal vatRate = 0;
        decimal vat = 0;
        CommonMstData taxClass = new CommonMstData();
        bool inclusive = false;
        decimal pendingAmount = 0;
        /// <summary>
        /// These four ids are public fields, not properties, so assigning them raises no
        /// PropertyChanged and starts no recalculation.
        /// </summary>
        public long VATAccountId = 0;
        public long STAccountId = 0;
        decimal luxuryTax = 0;
        decimal luxuryTaxRate = 0;
        decimal finalDisc = 0;
        decimal finalDiscRate = 0;
        DateTime intermediateDate = System.DateTime.Now;
        string intermediateTime = string.Empty;
        string rcoVoucherNo = string.Empty;
        string nameForPrinting = string.Empty;
        decimal amoutBeforeServices = 0;
        public long CurrentRoomId = 0;
        public long TransferRoomId = 0;
        /// <summary>
        /// Starts as a new instance so RoundoffCalculationUsingRoundoffType can read its Name
        /// before anything is assigned. Whatever that Name is, any value other than the four names
        /// tested there rounds to the nearest rupee.
        /// </summary>
        MstType roundoffType = new MstType();
        decimal roundoff = 0;
        decimal amountBeforeRoundoff = 0;
        decimal amountDue = 0;
        int cardChecked = 0;
        CommonMstData currency = new CommonMstData();
        int lV = 0;
        /// <summary>
        /// Has no initializer, so it starts at the int default of 0 like the explicitly zeroed
        /// fields.
        /// </summary>
        int age;
        int billFormat = 0;
        int totalNumbers = 0;
        decimal charges = 0;
        decimal deductions = 0;
        string cardNo = string.Empty;
        decimal lastDisc = 0;
        decimal dayWiseRoomRent = 0;
        int basicDays = 0;
        /// <summary>
        /// A public field: writes to it bypass FirePropertyChanged and trigger nothing in this
        /// class.
        /// </summary>
        public bool hitDisc = false;
        #endregion

        #region propertiesWithoutCalculation

        /// <summary>
        /// Assigning this starts the chain at AmountDue directly, skipping the rounding step, so
        /// TotalAmount and Roundoff stay as they are.
        /// </summary>
        public decimal LastDisc
        {
            get { return this.lastDisc; }
            set
            {
                this.lastDisc = value;
                FirePropertyChanged("LastDisc");
            }
        }

        public string CardNo
        {
            get { return this.cardNo; }
            set
            {
                this.cardNo = value;
                FirePropertyChanged("CardNo");
            }
        }
        /// <summary>
        /// Each assignment re-runs the rounding through FirePropertyChanged, which resets
        /// TotalAmount, Roundoff and, further down the chain, AmountDue and the payment split.
        /// </summary>
        public decimal Charges
        {
            get { return this.charges; }
            set
            {
                this.charges = value;
                FirePropertyChanged("Charges");
            }
        }
        /// <summary>
        /// Subtracted after Charges is added to AmountBeforeRoundoff. For example 9400.40 + 250 -
        /// 100 = 9550.40 goes into rounding.
        /// </summary>
        public decimal Deductions
        {
            get { return this.deductions; }
            set
            {
                this.deductions = value;
                FirePropertyChanged("Deductions");
            }
        }
        public int TotalNumbers
        {
            get { return this.totalNumbers; }
            set
            {
                this.totalNumbers = value;
                FirePropertyChanged("TotalNumbers");
            }
        }
        public int LV
        {
            get { return this.lV; }
            set
            {
                this.lV = value;
                FirePropertyChanged("LV");
            }
        }
        public int BillFormat
        {
            get { return this.billFormat; }
            set
            {
                this.billFormat = value;
                FirePropertyChanged("BillFormat");
            }
        }
        public CommonMstData Currency
        {
            get { return this.currency; }
            set
            {
                this.currency = value;
                FirePropertyChanged("Currency");
            }
        }
        /// <summary>
        /// Only the value 1 puts the whole due amount on Card. Any other value clears Card, which
        /// moves the due amount to Cash.
        /// </summary>
        public int CardChecked
        {
            get { return this.cardChecked; }
            set
            {
                this.cardChecked = value;
                FirePropertyChanged("CardChecked");
            }
        }
        /// <summary>
        /// Assigning this re-splits the due amount between Card and Cash unless the view model's
        /// edit-mode-filling flag is set.
        /// </summary>
        public decimal AmountDue
        {
            get { return this.amountDue; }
            set
            {
                this.amountDue = value;
                FirePropertyChanged("AmountDue");
            }
        }
        /// <summary>
        /// Assigning null is undone at once: FirePropertyChanged replaces it with a new MstType and
        /// then reruns the rounding with that instance.
        /// </summary>
        public MstType RoundoffType
        {
            get { return this.roundoffType; }
            set
            {
                this.roundoffType = value;
                FirePropertyChanged("RoundoffType");
            }
        }
        /// <summary>
        /// A signed difference, TotalAmount minus the unrounded amount. It is negative when
        /// rounding went down, for example -0.40 for 9550.40 rounded to 9550.
        /// </summary>
        public decimal Roundoff
        {
            get { return this.roundoff; }
            set
            {
                this.roundoff = value;
                FirePropertyChanged("Roundoff");
            }
        }
        //Amount Before Round Off
        public decimal AmountBeforeRoundoff
        {
            get { return this.amountBeforeRoundoff; }
            // Assigning this runs the rounding: it is added to Charges, Deductions is subtracted,
            // and RoundoffType is applied to give TotalAmount.
            set
            {
                this.amountBeforeRoundoff = value;
                FirePropertyChanged("AmountBeforeRoundoff");
            }
        }
        /// <summary>
        /// Computed in the Room branch of FirePropertyChanged. Assigning it directly raises only
        /// its own name and does not pass the value on to AmountBeforeRoundoff.
        /// </summary>
        public decimal AmoutBeforeServices
        {
            set
            {
                this.amoutBeforeServices = value;
                FirePropertyChanged("AmoutBeforeServices");
            }
            get
            {
                return this.amoutBeforeServices;
            }
        }
        public String NameForPrinting
        {
            set
            {
                this.nameForPrinting = value;
                FirePropertyChanged("NameForPrinting");
            }
            get
            {
                return this.nameForPrinting;
            }
        }
        public String RCOVoucherNo
        {
            set
            {
                this.rcoVoucherNo = value;
                FirePropertyChanged("RCOVoucherNo");
            }
            get
            {
                return this.rcoVoucherNo;
            }
        }
        public DateTime IntermediateDate
        {
            set
            {
                this.intermediateDate = value;
                FirePropertyChanged("IntermediateDate");
            }
            get
            {
                return this.intermediateDate;
            }
        }
        public String IntermediateTime
        {
            set
            {
                this.intermediateTime = value;
                FirePropertyChanged("IntermediateTime");
            }
            get
            {
                return this.intermediateTime;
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
        public decimal FinalDiscRate
        {
            get { return this.finalDiscRate; }
            set
            {
                this.finalDiscRate = value;
                FirePropertyChanged("FinalDiscRate");
            }
        }
        /// <summary>
        /// No calculation in this class reads the rate. Only the LuxuryTax amount enters the
        /// inclusive formula in the Room branch.
        /// </summary>
        public decimal LuxuryTaxRate
        {
            set
            {
                this.luxuryTaxRate = value;
                FirePropertyChanged("LuxuryTaxRate");
            }
            get
            {
                return this.luxuryTaxRate;
            }
        }
        public decimal LuxuryTax
        {
            set
            {
                this.luxuryTax = value;
                FirePropertyChanged("LuxuryTax");
            }
            get
            {
                return this.luxuryTax;
            }
        }
        public int Age
        {
            get { return this.age; }
            set
            {
                this.age = value;
                FirePropertyChanged("Age");
            }
        }
        public int SingleOccupancy
        {
            get { return this.singleOccupancy; }
            set
            {
                this.singleOccupancy = value;
                FirePropertyChanged("SingleOccupancy");
            }
        }
        public CommonMstData Gender
        {
            get { return this.gender; }
            set
            {
                this.gender = value;
                FirePropertyChanged("Gender");
            }
        }
        public string LastName
        {
            get { return this.lastName; }
            set
            {
                this.lastName = value;
                FirePropertyChanged("LastName");
            }
        }
        public string Address1
        {
            get { return this.address1; }
            set
            {
                this.address1 = value;
                FirePropertyChanged("Address1");
            }
        }
        public string Address2
        {
            get { return this.address2; }
            set
            {
                this.address2 = value;
                FirePropertyChanged("Address2");
            }
        }
        public string City
        {
            get { return this.city; }
            set
            {
                this.city = value;
                FirePropertyChanged("City");
            }
        }
        public string Pin
        {
            get { return this.pin; }
            set
            {
                this.pin = value;
                FirePropertyChanged("Pin");
            }
        }
        public string Phone
        {
            get { return this.phone; }
            set
            {
                this.phone = value;
                FirePropertyChanged("Phone");
            }
        }
        public string Email
        {
            get { return this.email; }
            set
            {
                this.email = value;
                FirePropertyChanged("Email");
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
        public decimal PendingAmount
        {
            get { return this.pendingAmount; }
            set
            {
                this.pendingAmount = value;
                FirePropertyChanged("PendingAmount");
            }
        }
        public PartyMstData Party
        {
            get { return this.party; }
            set
            {
                this.party = value;
                FirePropertyChanged("Party");
            }
        }
        /// <summary>
        /// Chooses which formula the Room branch uses. Changing it does not recompute anything
        /// until Room is assigned again.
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
        /// Added to the room amount only when Inclusive is true. Otherwise it takes no part in any
        /// total computed here.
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
        public decimal STRate
        {
            get { return this.stRate; }
            set
            {
                this.stRate = value;
                FirePropertyChanged("STRate");
            }
        }
        public int Receivables
        {
            get { return this.receivables; }
            set
            {
                this.receivables = value;
                FirePropertyChanged("Receivables");
            }
        }
        public string ReceivableVNo
        {
            get { return this.receivableVNo; }
            set
            {
                this.receivableVNo = value;
                FirePropertyChanged("ReceivableVNo");
            }
        }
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
        public String RCIVoucherNo
        {
            set
            {
                this.rciVoucherNo = value;
                FirePropertyChanged("RCIVoucherNo");
            }
            get
            {
                return this.rciVoucherNo;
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
        public PartyMstData CustomerAccount
        {
            get { return this.customerAccount; }
            set
            {
                this.customerAccount = value;
                FirePropertyChanged("CustomerAccount");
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
        /// Each assignment recomputes Payment as Cash plus Card, and sets either Refund or Balance
        /// from the gap to AmountDue.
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
        /// <summary>
        /// Each assignment recomputes Cash as the part of AmountDue not covered by the card, except
        /// when Card is negative, which leaves Cash and Payment unchanged.
        /// </summary>
        public decimal Card
        {
            get { return this.card; }
            set
            {
                this.card = value;
                FirePropertyChanged("Card");
            }
        }
        /// <summary>
        /// Set only from the Cash branch. It is the amount by which Payment exceeds AmountDue, and
        /// 0 otherwise.
        /// </summary>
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
        public string CheckInTime
        {
            get { return this.checkInTime; }
            set
            {
                this.checkInTime = value;
                FirePropertyChanged("CheckInTime");
            }
        }
        public string CheckOutTime
        {
            get { return this.checkOutTime; }
            set
            {
                this.checkOutTime = value;
                FirePropertyChanged("CheckOutTime");
            }
        }
        public int Select
        {
            get { return this.select; }
            set
            {
                this.select = value;
                FirePropertyChanged("Select");
            }
        }
        public string LastVNo
        {
            get { return this.lastVNo; }
            set
            {
                this.lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }

        #endregion

        #region PropertiesWithCalculation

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
        /// Auto-properties: assigning these three raises no PropertyChanged, so a bound view does
        /// not see new values unless it reads them again.
        /// </summary>
        public String VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public String VoucherSeriesNo { get; set; }
        public DateTime Date
        {
            get { return this.date; }
            set
            {
                this.date = value;
                FirePropertyChanged("Date");
            }
        }
        /// <summary>
        /// Derived from Date in a fixed year-month-day pattern. Setting Date raises only "Date", so
        /// no notification carries this name.
        /// </summary>
        public String DateAsString
        {
            get
            {
                return Date.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Day-month-year form of Date. Like DateAsString, it has no change notification of its
        /// own.
        /// </summary>
        public String DateAsddMMyyyy
        {
            get
            {
                return Date.ToString("dd-MM-yyyy");
            }
        }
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
        public string Name
        {
            get { return this.name; }
            set
            {
                this.name = value;
                FirePropertyChanged("Name");
            }
        }
        public string Status
        {
            get { return this.status; }
            set
            {
                this.status = value;
                FirePropertyChanged("Status");
            }
        }
        public string CheckInDate
        {
            get { return this.checkInDate; }
            set
            {
                this.checkInDate = value;
                FirePropertyChanged("CheckInDate");
            }
        }
        public DateTime CheckOutDate
        {
            get { return this.checkOutDate; }
            set
            {
                this.checkOutDate = value;
                FirePropertyChanged("CheckOutDate");
            }
        }
        /// <summary>
        /// Year-month-day form of CheckOutDate. Setting CheckOutDate raises only its own name, so
        /// no notification carries this name.
        /// </summary>
        public String CheckOutDateAsString
        {
            get
            {
                return CheckOutDate.ToString("yyyy-MM-dd");
            }
        }
        public String CheckOutDateAsddMMyyyy
        {
            get
            {
                return CheckOutDate.ToString("dd-MM-yyyy");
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
        /// <summary>
        /// Assigning this (even to the same room) recomputes AmoutBeforeServices from the current
        /// rent, discounts and taxes, so those values must be set first.
        /// </summary>
        public CommonMstData Room
        {
            get { return this.room; }
            set
            {
                this.room = value;
                FirePropertyChanged("Room");
            }
        }
        public int CheckIndays
        {
            get { return this.checkIndays; }
            set
            {
                this.checkIndays = value;
                FirePropertyChanged("CheckIndays");
            }
        }
        public decimal TotalAmount
        {
            get { return this.totalAmount; }
            set
            {
                this.totalAmount = value;
                FirePropertyChanged("TotalAmount");
            }
        }
        /// <summary>
        /// Changing the rent alone recomputes nothing. The new value reaches the totals only when
        /// Room is assigned afterwards.
        /// </summary>
        public decimal RoomRent
        {
            set
            {
                this.roomRent = value;
                FirePropertyChanged("RoomRent");
            }
            get
            {
                return this.roomRent;
            }
        }
        public decimal Disc
        {
            set
            {
                this.disc = value;
                FirePropertyChanged("Disc");
            }
            get
            {
                return this.disc;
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
        /// <summary>
        /// Subtracted when AmountDue is recomputed from TotalAmount or LastDisc. Assigning it alone
        /// leaves AmountDue unchanged.
        /// </summary>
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
        /// Set only from the Cash branch. It is the part of AmountDue that Payment does not cover,
        /// and 0 otherwise.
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
        public decimal DayWiseRoomRent
        {
            get { return this.dayWiseRoomRent; }
            set
            {
                dayWiseRoomRent = value;
                FirePropertyChanged("DayWiseRoomRent");
            }
        }
        public int BasicDays
        {
            get { return this.basicDays; }
            set
            {
                this.basicDays = value;
                FirePropertyChanged("BasicDays");
            }
        }
        public string Remarks
        {
            get { return this.remarks; }
            set
            {
                this.remarks = value;
                FirePropertyChanged("Remarks");
            }
        }

        #endregion

        /// <summary>
        /// Starts with an empty handler, so raising the event has a target even before any view
        /// subscribes.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Assigns the date and time fields directly instead of through their properties, so
        /// construction raises no notifications and runs none of the dependent calculations.
        /// </summary>
        public ConHallCheckOutData(ConHallCheckOutViewModel viewModel)
        {
            _viewModel = viewModel;
            lh = new ListHelper();
            // One server read feeds all three dates, so Date, CheckOutDate and IntermediateDate
            // start equal.
            var serverDate = lh.GetServerDate();
            this.date = serverDate;
            this.checkOutDate = serverDate;
            this.intermediateDate = serverDate;
            this.checkOutTime = lh.GetServerTime();
        }

        /// <summary>
        /// Called by every notifying setter. It raises PropertyChanged, then dispatches on the
        /// name: reference properties get a null replaced, and amount properties cascade into
        /// further property assignments, each of which re-enters this method with its own name.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and runs no branch.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are notified before the null checks below. After a null assignment
                    // they see the null value first, then a second notification once the
                    // replacement instance is in place.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Branch")
                    {
                        // Reassigning through the property fires this method again with the same
                        // name. The second pass finds a non-null value and stops.
                        if (Branch == null)
                        {
                            Branch = new PartyMstData();
                        }
                    }
                    else if (propertyName == "RoomType")
                    {
                        if (RoomType == null)
                        {
                            RoomType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Currency")
                    {
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TaxClass")
                    {
                        if (TaxClass == null)
                        {
                            TaxClass = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Party")
                    {
                        if (Party == null)
                        {
                            Party = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Gender")
                    {
                        if (Gender == null)
                        {
                            Gender = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Charges") || propertyName.Equals("Deductions"))
                    {
                        // Charges and Deductions feed rounding directly, with no null check on
                        // RoundoffType. The RoundoffType setter never leaves it null, because the
                        // branch below replaces a null at once.
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName == "AdvanceAccount")
                    {
                        if (AdvanceAccount == null)
                        {
                            AdvanceAccount = new PartyMstData();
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
                    else if (propertyName == "IncomeAccount")
                    {
                        if (IncomeAccount == null)
                        {
                            IncomeAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "RSIncomeAccount")
                    {
                        if (RSIncomeAccount == null)
                        {
                            RSIncomeAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "CustomerAccount")
                    {
                        if (CustomerAccount == null)
                        {
                            CustomerAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "PriceList")
                    {
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Room")
                    {
                        if (Room == null)
                        {
                            Room = new CommonMstData();
                        }
                        // Inclusive adds the tax amounts to the discounted rent. Example with rent
                        // 10000, disc 500, st 600, vat 0, luxuryTax 0, finalDisc 100: inclusive
                        // gives 10000 - 500 + 600 - 100 = 10000, exclusive gives 9400.
                        if (Inclusive)
                            AmoutBeforeServices = roomRent - disc + st + vat + luxuryTax - finalDisc;
                        else
                            AmoutBeforeServices = roomRent - disc - finalDisc;
                        // Assigning through the property carries the new amount on into rounding,
                        // TotalAmount and AmountDue.
                        AmountBeforeRoundoff = amoutBeforeServices;
                    }
                    else if (propertyName.Equals("AmountBeforeRoundoff") || propertyName.Equals("RoundoffType"))
                    {
                        // RoundoffCalculationUsingRoundoffType reads RoundoffType.Name, so a null
                        // is replaced before the calculation runs.
                        if (RoundoffType == null)
                        {
                            RoundoffType = new MstType();
                        }
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("TotalAmount"))
                    {
                        // For the convention hall allotment menu item, TotalAmount changes stop
                        // here and AmountDue keeps its previous value. Otherwise, for example,
                        // 9550 - 0 - 5000 gives AmountDue 4550.
                        if (!_viewModel._menuItemId.Equals(Convert.ToInt32(MenuItemId.ConventionHallAllotment)))
                        {
                            AmountDue = totalAmount - lastDisc - advancePaid;
                        }
                    }
                    else if (propertyName.Equals("AmountDue"))
                    {
                        // While the view model's edit-mode-filling flag is set, Card and Cash keep
                        // their current values when AmountDue changes.
                        if (!_viewModel._isEditModeFilling)
                        {
                            if (amountDue > 0)
                            {
                                if (cardChecked == 1)
                                {
                                    // Card takes the whole due amount. The Card branch then sets
                                    // Cash to 0, so Payment equals AmountDue.
                                    Card = amountDue;
                                }
                                else
                                {
                                    // Card = 0 runs the Card branch, which sets Cash to the full
                                    // due. Example: due 2800 with cash 3000 ends with Cash 2800,
                                    // Payment 2800 and Refund 0.
                                    if (cash >= amountDue)
                                    {
                                        Card = 0;
                                    }
                                    else
                                    {
                                        // Card keeps its value, and reassigning it runs the Card
                                        // branch, which sets Cash to the rest of the due. Example:
                                        // due 3000, card 500 gives Cash 2500, Payment 3000.
                                        Card = card;
                                    }
                                }
                            }
                            else
                            {
                                // A due of zero or less clears both tenders. With a due of -200
                                // (advance 5200 against a total of 5000), Payment is 0, so Refund
                                // becomes 200 and Balance 0.
                                Card = 0;
                                Cash = 0;
                            }
                        }
                    }
                    else if (propertyName.Equals("LastDisc"))
                    {
                        // The last discount is taken off without looking at the menu item. A later
                        // TotalAmount change recomputes AmountDue with lastDisc still taken off.
                        // Example: 5000 - 200 - 2000 = 2800.
                        AmountDue = totalAmount - lastDisc - AdvancePaid;
                    }
                    else if (propertyName.Equals("Cash"))
                    {
                        // Computed from the card field as it stands when Cash is assigned. The
                        // Card branch always finishes setting card before it assigns Cash.
                        Payment = cash + card;
                        if (payment > amountDue)
                        {
                            // Example: due 2800, cash 2000, card 1000 gives Payment 3000 and
                            // Refund 200. Refund and Balance are never both above zero.
                            Refund = payment - amountDue;
                        }
                        else
                        {
                            Refund = 0;
                        }
                        if (amountDue > payment)
                        {
                            Balance = amountDue - payment;
                        }
                        else
                        {
                            Balance = 0;
                        }
                    }

                    // Starts a separate if chain. Neither "Card" nor "CardChecked" matches any
                    // name tested above, so these branches run only for those two names.
                    if (propertyName.Equals("Card"))
                    {
                        // A positive card always ends in an assignment to Cash, which recomputes
                        // Payment. A negative card matches neither this test nor the zero test
                        // below, so nothing is recalculated.
                        if (card > 0)
                        {
                            if (card >= amountDue)
                            {
                                Cash = 0;
                            }
                            if (card < amountDue)
                            {
                                // Example: due 2800 with card 1000 gives Cash 1800, and through
                                // the Cash branch Payment 2800 and Balance 0.
                                Cash = amountDue - card;
                            }
                            // Runs after the two checks above, so when Card also exceeds
                            // TotalAmount this zero replaces the amountDue - card value. Each Cash
                            // assignment recomputes Payment, Refund and Balance again.
                            if (card > totalAmount)
                            {
                                Cash = 0;
                            }
                        }
                        else if (Card == 0)
                        {
                            // With no card, cash is set to cover the full due, or cleared when
                            // nothing is due.
                            if (amountDue > 0)
                            {
                                Cash = amountDue;
                            }
                            else
                            {
                                Cash = 0;
                            }
                        }
                    }
                    else if (propertyName.Equals("CardChecked"))
                    {
                        // Checking card moves a positive due amount wholly to Card. With a due of
                        // zero or less, nothing changes.
                        if (CardChecked == 1)
                        {
                            if (amountDue > 0)
                            {
                                Card = amountDue;
                            }
                        }
                        else
                        {
                            // Clearing Card runs the Card branch, which moves the whole positive
                            // due amount to Cash.
                            Card = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds Charges to AmountBeforeRoundoff, subtracts Deductions, and rounds by the name on
        /// RoundoffType. It always sets TotalAmount before Roundoff, so the AmountDue cascade fired
        /// by TotalAmount runs while Roundoff still holds its previous value.
        /// </summary>
        private void RoundoffCalculationUsingRoundoffType()
        {
            decimal BeforeRoundOff = 0.00M;
            // Example: 9400.40 + 250 - 100 = 9550.40. Fields are read directly, so the values
            // already stored are used.
            BeforeRoundOff = (amountBeforeRoundoff + charges) - deductions;
            if (RoundoffType.Name == "Nearest Rupee")
            {
                // Midpoints go away from zero: 9550.40 gives 9550 with Roundoff -0.40, and 9550.50
                // gives 9551 with Roundoff 0.50.
                TotalAmount = Math.Round(BeforeRoundOff, 0, MidpointRounding.AwayFromZero);
                Roundoff = totalAmount - BeforeRoundOff;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                // Any fraction goes up: 9550.40 gives 9551 with Roundoff 0.60. A whole amount is
                // unchanged, with Roundoff 0.
                TotalAmount = Math.Ceiling(BeforeRoundOff);
                Roundoff = totalAmount - BeforeRoundOff;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                // Any fraction is dropped: 9550.90 gives 9550 with Roundoff -0.90.
                TotalAmount = Math.Floor(BeforeRoundOff);
                Roundoff = totalAmount - BeforeRoundOff;
            }
            else if (RoundoffType.Name == "None")
            {
                // The amount passes through unrounded, with its decimals, and Roundoff is set to
                // exactly 0.
                TotalAmount = BeforeRoundOff;
                Roundoff = 0;
            }
            else
            {
                // Any other name, including one that is empty, rounds like "Nearest Rupee":
                // 9550.50 gives 9551.
                TotalAmount = Math.Round(BeforeRoundOff, 0, MidpointRounding.AwayFromZero);
                Roundoff = totalAmount - BeforeRoundOff;
            }
        }
    }
}
