/*
 * Holds one editable checkout record for data binding: room rent, discount, tax rates and amounts,
 * guest details, dates, ledger accounts and how payment is split. Most values sit in a private
 * field behind a property whose setter stores the value and then calls FirePropertyChanged with
 * that property's name. FirePropertyChanged raises PropertyChanged. For ten reference properties
 * it also replaces a null value with a new empty object, assigning it back through the same
 * setter. The setters compute nothing, so derived amounts such as totals and balances change only
 * when a caller assigns them.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Implements INotifyPropertyChanged so a bound view refreshes when a notifying property is
    /// assigned. No setter compares the old and new values, so assigning the same value again still
    /// raises the event.
    /// </summary>
    public class ConHallCheckOutBodyDataModify : INotifyPropertyChanged
    {
        /// <summary>
        /// Set once by the constructor; nothing in this class reassigns it.
        /// </summary>
        private ConHallCheckOutViewModel _viewModel;
        #region Property Model
        /// <summary>
        /// Date, IntermediateDate and CheckOutDate take the local clock time at construction, not
        /// at first read. A record built earlier and shown later keeps that older value until it is
        /// assigned.
        /// </summary>
        private DateTime date = DateTime.Now;
        private decimal rate;
        /// <summary>
        /// Rate, Qty and the other decimal properties store whatever is assigned, with no rounding,
        /// sign check or range check. Related values are not recalculated, so setting Qty leaves
        /// TotalAmountPerDay and TotalAmount unchanged.
        /// </summary>
        public decimal Rate { get { return rate; } set { rate = value; FirePropertyChanged("Rate"); } }
        private decimal qty;
        public decimal Qty { get { return qty; } set { qty = value; FirePropertyChanged("Qty"); } }
        private decimal finalDiscPerDay;
        public decimal FinalDiscPerDay { get { return finalDiscPerDay; } set { finalDiscPerDay = value; FirePropertyChanged("FinalDiscPerDay"); } }
        private decimal luxuryTaxPerDay;
        public decimal LuxuryTaxPerDay { get { return luxuryTaxPerDay; } set { luxuryTaxPerDay = value; FirePropertyChanged("LuxuryTaxPerDay"); } }
        private decimal totalAmountPerDay;
        public decimal TotalAmountPerDay { get { return totalAmountPerDay; } set { totalAmountPerDay = value; FirePropertyChanged("TotalAmountPerDay"); } }

        private decimal stPerDay;
        public decimal STPerDay { get { return stPerDay; } set { stPerDay = value; FirePropertyChanged("STPerDay"); } }

        private decimal vatPerDay;
        public decimal VATPerDay { get { return vatPerDay; } set { vatPerDay = value; FirePropertyChanged("VATPerDay"); } }

        private decimal roomRentPerDayMinusDiscPerDay;
        public decimal RoomRentPerDayMinusDiscPerDay { get { return roomRentPerDayMinusDiscPerDay; } set { roomRentPerDayMinusDiscPerDay = value; FirePropertyChanged("RoomRentPerDayMinusDiscPerDay"); } }
        public DateTime Date { get { return date; } set { date = value; FirePropertyChanged("Date"); } }
        private DateTime intermediateDate = DateTime.Now;
        public DateTime IntermediateDate { get { return intermediateDate; } set { intermediateDate = value; FirePropertyChanged("IntermediateDate"); } }
        private string intermediateTime = string.Empty;
        /// <summary>
        /// Starts as an empty string, unlike CheckOutTime, which is filled from the clock. A record
        /// that is never assigned here yields an empty string rather than a time.
        /// </summary>
        public string IntermediateTime { get { return intermediateTime; } set { intermediateTime = value; FirePropertyChanged("IntermediateTime"); } }
        private decimal rciFinalDisc;
        public decimal RCIFinalDisc { get { return rciFinalDisc; } set { rciFinalDisc = value; FirePropertyChanged("RCIFinalDisc"); } }
        private decimal rciFinalDiscRate;
        public decimal RCIFinalDiscRate { get { return rciFinalDiscRate; } set { rciFinalDiscRate = value; FirePropertyChanged("RCIFinalDiscRate"); } }
        private decimal finalDisc;
        public decimal FinalDisc { get { return finalDisc; } set { finalDisc = value; FirePropertyChanged("FinalDisc"); } }
        private decimal finalDiscRate;
        public decimal FinalDiscRate { get { return finalDiscRate; } set { finalDiscRate = value; FirePropertyChanged("FinalDiscRate"); } }
        private decimal luxuryTaxRate;
        public decimal LuxuryTaxRate { get { return luxuryTaxRate; } set { luxuryTaxRate = value; FirePropertyChanged("LuxuryTaxRate"); } }
        private decimal luxuryTax;
        public decimal LuxuryTax { get { return luxuryTax; } set { luxuryTax = value; FirePropertyChanged("LuxuryTax"); } }
        private decimal assVal;
        public decimal AssVal { get { return assVal; } set { assVal = value; FirePropertyChanged("AssVal"); } }
        private bool inclusive;
        public bool Inclusive { get { return inclusive; } set { inclusive = value; FirePropertyChanged("Inclusive"); } }
        /// <summary>
        /// TaxClass, PriceList, Room, RoomType's sibling RefundAccount and similar objects are not
        /// guarded unless named in FirePropertyChanged. Assigning null to TaxClass, PriceList, Room
        /// or RefundAccount leaves them null, while the same assignment to Branch or a guarded
        /// account is undone at once.
        /// </summary>
        private CommonMstData taxClass = new CommonMstData();
        public CommonMstData TaxClass { get { return taxClass; } set { taxClass = value; FirePropertyChanged("TaxClass"); } }
        private decimal vat;
        public decimal VAT { get { return vat; } set { vat = value; FirePropertyChanged("VAT"); } }
        private decimal vatRate;
        public decimal VATRate { get { return vatRate; } set { vatRate = value; FirePropertyChanged("VATRate"); } }
        /// <summary>
        /// VATAccountId and STAccountId are public fields, not properties. Changing them raises no
        /// PropertyChanged, so a bound view keeps showing the old value.
        /// </summary>
        public long VATAccountId = 0;
        private decimal st;
        public decimal ST { get { return st; } set { st = value; FirePropertyChanged("ST"); } }
        private decimal stRate;
        public decimal STRate { get { return stRate; } set { stRate = value; FirePropertyChanged("STRate"); } }
        public long STAccountId = 0;
        private decimal discPerDay;
        public decimal DiscPerDay { get { return discPerDay; } set { discPerDay = value; FirePropertyChanged("DiscPerDay"); } }
        private decimal roomRentPerDay;
        public decimal RoomRentPerDay { get { return roomRentPerDay; } set { roomRentPerDay = value; FirePropertyChanged("RoomRentPerDay"); } }
        private PartyMstData branch = new PartyMstData();
        public PartyMstData Branch { get { return branch; } set { branch = value; FirePropertyChanged("Branch"); } }
        private CommonMstData executive = new CommonMstData();
        public CommonMstData Executive { get { return executive; } set { executive = value; FirePropertyChanged("Executive"); } }
        private PartyMstData incomeAccount = new PartyMstData();
        public PartyMstData IncomeAccount { get { return incomeAccount; } set { incomeAccount = value; FirePropertyChanged("IncomeAccount"); } }
        private PartyMstData rsIncomeAccount = new PartyMstData();
        public PartyMstData RSIncomeAccount { get { return rsIncomeAccount; } set { rsIncomeAccount = value; FirePropertyChanged("RSIncomeAccount"); } }
        private string name = string.Empty;
        public string Name { get { return name; } set { name = value; FirePropertyChanged("Name"); } }
        private string comingFrom = string.Empty;
        public string ComingFrom { get { return comingFrom; } set { comingFrom = value; FirePropertyChanged("ComingFrom"); } }
        private string stayingFor = string.Empty;
        public string StayingFor { get { return stayingFor; } set { stayingFor = value; FirePropertyChanged("StayingFor"); } }
        private string mobile = string.Empty;
        public string Mobile { get { return mobile; } set { mobile = value; FirePropertyChanged("Mobile"); } }
        private string remarks = string.Empty;
        public string Remarks { get { return remarks; } set { remarks = value; FirePropertyChanged("Remarks"); } }
        private string status = string.Empty;
        public string Status { get { return status; } set { status = value; FirePropertyChanged("Status"); } }
        /// <summary>
        /// CheckInDate and CheckInTime are plain strings, so no format is enforced on them.
        /// CheckOutDate, by contrast, is a DateTime with formatted string views below.
        /// </summary>
        private string checkInDate = string.Empty;
        public string CheckInDate { get { return checkInDate; } set { checkInDate = value; FirePropertyChanged("CheckInDate"); } }
        private DateTime checkOutDate = DateTime.Now;
        public DateTime CheckOutDate { get { return checkOutDate; } set { checkOutDate = value; FirePropertyChanged("CheckOutDate"); } }
        private int checkIndays = 0;
        public int CheckIndays { get { return checkIndays; } set { checkIndays = value; FirePropertyChanged("CheckIndays"); } }
        private decimal totalAmount = 0.00M;
        public decimal TotalAmount { get { return totalAmount; } set { totalAmount = value; FirePropertyChanged("TotalAmount"); } }
        private decimal advancePaid = 0.00M;
        public decimal AdvancePaid { get { return advancePaid; } set { advancePaid = value; FirePropertyChanged("AdvancePaid"); } }
        private decimal balance = 0.00M;
        public decimal Balance { get { return balance; } set { balance = value; FirePropertyChanged("Balance"); } }
        private string checkInTime = string.Empty;
        public string CheckInTime { get { return checkInTime; } set { checkInTime = value; FirePropertyChanged("CheckInTime"); } }
        /// <summary>
        /// Formatted once at construction with a 24-hour pattern, so a record created at 2:05 in
        /// the afternoon starts with "14:05". The value does not follow the clock afterwards.
        /// </summary>
        private string checkOutTime = string.Format("{0:HH:mm}", DateTime.Now);
        public string CheckOutTime { get { return checkOutTime; } set { checkOutTime = value; FirePropertyChanged("CheckOutTime"); } }
        private int select = 0;
        public int Select { get { return select; } set { select = value; FirePropertyChanged("Select"); } }
        private string lastVNo = string.Empty;
        public string LastVNo { get { return lastVNo; } set { lastVNo = value; FirePropertyChanged("LastVNo"); } }
        private int grace = 0;
        public int Grace { get { return grace; } set { grace = value; FirePropertyChanged("Grace"); } }
        private decimal roomRent = 0.00M;
        public decimal RoomRent { get { return roomRent; } set { roomRent = value; FirePropertyChanged("RoomRent"); } }
        private decimal discRate = 0.00M;
        public decimal DiscRate { get { return discRate; } set { discRate = value; FirePropertyChanged("DiscRate"); } }
        private decimal disc = 0.00M;
        public decimal Disc { get { return disc; } set { disc = value; FirePropertyChanged("Disc"); } }
        private decimal servicesAmount = 0.00M;
        public decimal ServicesAmount { get { return servicesAmount; } set { servicesAmount = value; FirePropertyChanged("ServicesAmount"); } }
        private decimal payment = 0.00M;
        public decimal Payment { get { return payment; } set { payment = value; FirePropertyChanged("Payment"); } }
        private long checkinTransId = 0;
        public long CheckinTransId { get { return checkinTransId; } set { checkinTransId = value; FirePropertyChanged("CheckinTransId"); } }
        private PartyMstData advanceAccount = new PartyMstData();
        public PartyMstData AdvanceAccount { get { return advanceAccount; } set { advanceAccount = value; FirePropertyChanged("AdvanceAccount"); } }
        private PartyMstData cashAccount = new PartyMstData();
        public PartyMstData CashAccount { get { return cashAccount; } set { cashAccount = value; FirePropertyChanged("CashAccount"); } }
        private PartyMstData cardAccount = new PartyMstData();
        public PartyMstData CardAccount { get { return cardAccount; } set { cardAccount = value; FirePropertyChanged("CardAccount"); } }
        private decimal cash = 0.00M;
        public decimal Cash { get { return cash; } set { cash = value; FirePropertyChanged("Cash"); } }
        private decimal card = 0.00M;
        public decimal Card { get { return card; } set { card = value; FirePropertyChanged("Card"); } }
        private decimal refund = 0.00M;
        public decimal Refund { get { return refund; } set { refund = value; FirePropertyChanged("Refund"); } }
        private PartyMstData refundAccount = new PartyMstData();
        public PartyMstData RefundAccount { get { return refundAccount; } set { refundAccount = value; FirePropertyChanged("RefundAccount"); } }
        private PartyMstData customerAccount = new PartyMstData();
        public PartyMstData CustomerAccount { get { return customerAccount; } set { customerAccount = value; FirePropertyChanged("CustomerAccount"); } }
        private CommonMstData priceList = new CommonMstData();
        public CommonMstData PriceList { get { return priceList; } set { priceList = value; FirePropertyChanged("PriceList"); } }
        private string rciVoucherNo = string.Empty;
        public string RCIVoucherNo { get { return rciVoucherNo; } set { rciVoucherNo = value; FirePropertyChanged("RCIVoucherNo"); } }
        private CommonMstData room = new CommonMstData();
        public CommonMstData Room { get { return room; } set { room = value; FirePropertyChanged("Room"); } }
        private CommonMstData roomType = new CommonMstData();
        public CommonMstData RoomType { get { return roomType; } set { roomType = value; FirePropertyChanged("RoomType"); } }
        private CommonMstData purpose = new CommonMstData();
        public CommonMstData Purpose { get { return purpose; } set { purpose = value; FirePropertyChanged("Purpose"); } }
        /// <summary>
        /// Like the account ids above, isRoomTransfer and hitDisc are public fields, so changing
        /// them raises no event.
        /// </summary>
        public int isRoomTransfer = 0;
        #endregion
        #region Properties
        /// <summary>
        /// VoucherSeries, VoucherNo and VoucherSeriesNo are auto-properties, so assigning them
        /// raises no PropertyChanged. VoucherSeriesNo is not built from the other two here, so
        /// callers set all three.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }
        /// <summary>
        /// The read-only date strings are computed from the backing field on each read and never
        /// raise PropertyChanged under their own names. A view bound only to one of them does not
        /// refresh when Date or CheckOutDate changes.
        /// </summary>
        public string DateAsString
        {
            // yyyy-MM-dd gives a four-digit year, then a two-digit month and day joined by
            // hyphens, so the strings sort correctly as text. DateAsddMMyyyy reverses the order
            // for display.
            get { return date.ToString("yyyy-MM-dd"); }
        }

        public string DateAsddMMyyyy
        {
            get { return date.ToString("dd-MM-yyyy"); }
        }

        /// <summary>
        /// Same two formats as above, but read from checkOutDate, so they reflect the checkout date
        /// rather than Date.
        /// </summary>
        public string CheckOutDateAsString
        {
            get { return checkOutDate.ToString("yyyy-MM-dd"); }
        }

        public string CheckOutDateAsddMMyyyy
        {
            get { return checkOutDate.ToString("dd-MM-yyyy"); }
        }


        /// <summary>
        /// DayWiseRoomRent and BasicDays notify like the model properties even though they sit in
        /// this region. Both start at zero.
        /// </summary>
        private decimal dayWiseRoomRent = 0;
        public decimal DayWiseRoomRent { get { return dayWiseRoomRent; } set { dayWiseRoomRent = value; FirePropertyChanged("DayWiseRoomRent"); } }
        private int basicDays = 0;
        public int BasicDays { get { return basicDays; } set { basicDays = value; FirePropertyChanged("BasicDays"); } }
        public bool hitDisc = false;
        #endregion
        /// <summary>
        /// Only the view model is stored. Every other member keeps its field initializer, so a
        /// fresh record has zero amounts, empty strings, current-time dates and non-null
        /// master-data objects.
        /// </summary>
        public ConHallCheckOutBodyDataModify(ConHallCheckOutViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        /// <summary>
        /// Initialized with an empty delegate, so invoking the event never meets a null delegate,
        /// even before any view subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Raise property change
        /// </summary>
        /// <param name="propertyName">Property name</param>
        public void FirePropertyChanged(string propertyName)
        {
            // Called from each notifying setter after the field is updated, so handlers read the
            // new value. A null or empty name raises nothing and skips the null replacement below.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event goes out before any null replacement, so a listener briefly sees
                    // null. Example: Branch = null stores null and raises "Branch". This method
                    // then finds Branch null and assigns a new PartyMstData, whose setter calls
                    // this method again. That second call raises "Branch" once more and stops
                    // because the value is no longer null. One null assignment therefore yields
                    // two notifications.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Names are matched as exact, case-sensitive strings. Renaming one of these
                    // properties means changing both its setter's literal and the matching branch
                    // here; otherwise the null guard stops applying.
                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            // Assigning through the property rather than the field lets the view
                            // see the replacement. Writing the field directly would leave bound
                            // controls showing the null they read during the first event.
                            Branch = new PartyMstData();
                        }
                    }
                    else if (propertyName == "RoomType")
                    {
                        // RoomType, Purpose and Executive hold CommonMstData, so they are refilled
                        // with an empty CommonMstData rather than a PartyMstData.
                        if (RoomType == null)
                        {
                            RoomType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Purpose")
                    {
                        if (Purpose == null)
                        {
                            Purpose = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "AdvanceAccount")
                    {
                        // The account properties below follow the same pattern with PartyMstData.
                        // Each replacement goes through the setter and so triggers the second,
                        // non-null notification described above.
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
                        // CustomerAccount is the last guarded name. Any other property name,
                        // including RefundAccount, raises only the event.
                        if (CustomerAccount == null)
                        {
                            CustomerAccount = new PartyMstData();
                        }
                    }
                }
            }
        }
    }
}
