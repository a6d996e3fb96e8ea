/*
 * Holds the editable state of a room check-out as bindable properties, where each setter stores
 * its value and calls FirePropertyChanged with the property's name. FirePropertyChanged first
 * raises PropertyChanged and then reacts to a few names. For a nulled selection it swaps in a
 * fresh empty instance, when Room is assigned it recomputes the totals before round-off, and for
 * Cash, Card and CardChecked it keeps the payment split consistent with AmountDue. These reactions
 * go back through setters, so one assignment can cascade: CardChecked sets Card, Card sets Cash,
 * and Cash sets Payment, Refund and Balance. AmountDue, TotalAmount and the tax and discount
 * amounts must be set before the triggering assignment, because changing them later recomputes
 * nothing.
 */
using System;
using System.ComponentModel;
using System.Linq;
using TalleTor;
using TalleTor.Constants;

namespace PrivoLia
{
    public class RoomCheckOutDataModify : INotifyPropertyChanged
    {
        private RoomCheckOUTViewModel _viewModel;
        private int age;

        /// <summary>
        /// Only stores the view model. Every other member starts from its field initializer, so
        /// Date, CheckOutDate, IntermediateDate and the check-out time reflect the moment of
        /// construction, the selection fields start as empty instances rather than null, and most
        /// strings start empty.
        /// </summary>
        public RoomCheckOutDataModify(RoomCheckOUTViewModel viewModel)
        {
            this._viewModel = viewModel;
        }

        /// <summary>
        /// Initialised with an empty delegate, so the event is non-null from construction on and
        /// raising it works with no subscriber attached.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Assigning CardChecked re-runs the card logic in FirePropertyChanged. A value of 1 fills
        /// Card with AmountDue when AmountDue is positive, and any other value zeroes Card; either
        /// way the change flows on to Cash and Payment.
        /// </summary>
        public int CardChecked
        {
            get
            {
                return cardChecked;
            }
            set
            {
                cardChecked = value;
                FirePropertyChanged("CardChecked");
            }
        }

        /// <summary>
        /// This is the target the payment split is measured against. The Cash, Card and CardChecked
        /// branches of FirePropertyChanged read it, but assigning it triggers no recalculation, so
        /// it must be set before Card, Cash or CardChecked.
        /// </summary>
        public decimal AmountDue
        {
            get
            {
                return amountDue;
            }
            set
            {
                amountDue = value;
                FirePropertyChanged("AmountDue");
            }
        }

        /// <summary>
        /// Unlike the CommonMstData and PartyMstData selections, a null assigned here is kept,
        /// because FirePropertyChanged has no replacement case for this name.
        /// </summary>
        public MstType RoundoffType
        {
            get
            {
                return roundoffType;
            }
            set
            {
                roundoffType = value;
                FirePropertyChanged("RoundoffType");
            }
        }

        public decimal Roundoff
        {
            get
            {
                return roundoff;
            }
            set
            {
                roundoff = value;
                FirePropertyChanged("Roundoff");
            }
        }

        /// <summary>
        /// Written by FirePropertyChanged when Room is assigned, as AmoutBeforeServices plus
        /// ServicesAmount. No round-off is applied to it anywhere in this class.
        /// </summary>
        public decimal AmountBeforeRoundoff
        {
            get
            {
                return amountBeforeRoundoff;
            }
            set
            {
                amountBeforeRoundoff = value;
                FirePropertyChanged("AmountBeforeRoundoff");
            }
        }

        /// <summary>
        /// Also recomputed on every Room assignment, so a value assigned here directly is
        /// overwritten the next time Room is set.
        /// </summary>
        public decimal AmoutBeforeServices
        {
            get
            {
                return amoutBeforeServices;
            }
            set
            {
                amoutBeforeServices = value;
                FirePropertyChanged("AmoutBeforeServices");
            }
        }

        public string NameForPrinting
        {
            get
            {
                return nameForPrinting;
            }
            set
            {
                nameForPrinting = value;
                FirePropertyChanged("NameForPrinting");
            }
        }

        public string RCOVoucherNo
        {
            get
            {
                return rcoVoucherNo;
            }
            set
            {
                rcoVoucherNo = value;
                FirePropertyChanged("RCOVoucherNo");
            }
        }

        /// <summary>
        /// Defaults to the construction time. The time of day is carried separately as text in
        /// IntermediateTime.
        /// </summary>
        public DateTime IntermediateDate
        {
            get
            {
                return intermediateDate;
            }
            set
            {
                intermediateDate = value;
                FirePropertyChanged("IntermediateDate");
            }
        }

        public string IntermediateTime
        {
            get
            {
                return intermediateTime;
            }
            set
            {
                intermediateTime = value;
                FirePropertyChanged("IntermediateTime");
            }
        }

        /// <summary>
        /// Subtracted last in the Room-triggered total. FinalDiscRate is not applied anywhere in
        /// this class, so FinalDisc must already hold an amount.
        /// </summary>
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

        public decimal LuxuryTaxRate
        {
            get
            {
                return luxuryTaxRate;
            }
            set
            {
                luxuryTaxRate = value;
                FirePropertyChanged("LuxuryTaxRate");
            }
        }

        /// <summary>
        /// Added into AmoutBeforeServices on Room assignment. As with VAT and ST, the amount is
        /// used there and the rate is not.
        /// </summary>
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

        /// <summary>
        /// Plain public fields rather than properties, so writing them raises no PropertyChanged
        /// and triggers none of the logic in FirePropertyChanged.
        /// </summary>
        public long VATAccountId = 0;
        public long STAccountId = 0;

        public int Age
        {
            get { return age; }
            set
            {
                age = value;
                FirePropertyChanged("Age");
            }
        }

        public int SingleOccupancy
        {
            get { return singleOccupancy; }
            set
            {
                singleOccupancy = value;
                FirePropertyChanged("SingleOccupancy");
            }
        }

        /// <summary>
        /// A null assigned here reaches listeners as null once, and FirePropertyChanged then
        /// replaces it with an empty CommonMstData, so Gender is non-null by the time the setter
        /// returns.
        /// </summary>
        public CommonMstData Gender
        {
            get { return gender; }
            set
            {
                gender = value;
                FirePropertyChanged("Gender");
            }
        }

        public string LastName
        {
            get { return lastName; }
            set
            {
                lastName = value;
                FirePropertyChanged("LastName");
            }
        }

        public string Address1
        {
            get { return address1; }
            set
            {
                address1 = value;
                FirePropertyChanged("Address1");
            }
        }

        public string Address2
        {
            get { return address2; }
            set
            {
                address2 = value;
                FirePropertyChanged("Address2");
            }
        }

        public string City
        {
            get { return city; }
            set
            {
                city = value;
                FirePropertyChanged("City");
            }
        }

        public string Pin
        {
            get { return pin; }
            set
            {
                pin = value;
                FirePropertyChanged("Pin");
            }
        }

        public string Phone
        {
            get { return phone; }
            set
            {
                phone = value;
                FirePropertyChanged("Phone");
            }
        }

        public string Email
        {
            get { return email; }
            set
            {
                email = value;
                FirePropertyChanged("Email");
            }
        }

        public string ComingFrom
        {
            get { return comingFrom; }
            set
            {
                comingFrom = value;
                FirePropertyChanged("ComingFrom");
            }
        }

        public string StayingFor
        {
            get { return stayingFor; }
            set
            {
                stayingFor = value;
                FirePropertyChanged("StayingFor");
            }
        }

        public decimal PendingAmount
        {
            get { return pendingAmount; }
            set
            {
                pendingAmount = value;
                FirePropertyChanged("PendingAmount");
            }
        }

        /// <summary>
        /// Same null replacement as Gender, using a new PartyMstData.
        /// </summary>
        public PartyMstData Party
        {
            get { return party; }
            set
            {
                party = value;
                FirePropertyChanged("Party");
            }
        }

        public bool Inclusive
        {
            get { return inclusive; }
            set
            {
                inclusive = value;
                FirePropertyChanged("Inclusive");
            }
        }

        /// <summary>
        /// A null is replaced by an empty CommonMstData. Nothing in this class derives VAT or ST
        /// from the selected class.
        /// </summary>
        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set
            {
                taxClass = value;
                FirePropertyChanged("TaxClass");
            }
        }

        /// <summary>
        /// The amount, not VATRate, is what the Room-triggered total adds in.
        /// </summary>
        public decimal VAT
        {
            get { return vat; }
            set
            {
                vat = value;
                FirePropertyChanged("VAT");
            }
        }

        public decimal VATRate
        {
            get { return vatRate; }
            set
            {
                vatRate = value;
                FirePropertyChanged("VATRate");
            }
        }

        public decimal ST
        {
            get { return st; }
            set
            {
                st = value;
                FirePropertyChanged("ST");
            }
        }

        public decimal STRate
        {
            get { return stRate; }
            set
            {
                stRate = value;
                FirePropertyChanged("STRate");
            }
        }

        public int Receivables
        {
            get { return receivables; }
            set
            {
                receivables = value;
                FirePropertyChanged("Receivables");
            }
        }

        public string ReceivableVNo
        {
            get { return receivableVNo; }
            set
            {
                receivableVNo = value;
                FirePropertyChanged("ReceivableVNo");
            }
        }

        /// <summary>
        /// IncomeAccount, RSIncomeAccount, CustomerAccount, CashAccount, CardAccount and
        /// AdvanceAccount all get the same null replacement with a new PartyMstData.
        /// </summary>
        public PartyMstData IncomeAccount
        {
            get { return incomeAccount; }
            set
            {
                incomeAccount = value;
                FirePropertyChanged("IncomeAccount");
            }
        }

        public PartyMstData RSIncomeAccount
        {
            get { return rsIncomeAccount; }
            set
            {
                rsIncomeAccount = value;
                FirePropertyChanged("RSIncomeAccount");
            }
        }

        public string RCIVoucherNo
        {
            get { return rciVoucherNo; }
            set
            {
                rciVoucherNo = value;
                FirePropertyChanged("RCIVoucherNo");
            }
        }

        public CommonMstData PriceList
        {
            get { return priceList; }
            set
            {
                priceList = value;
                FirePropertyChanged("PriceList");
            }
        }

        public PartyMstData CustomerAccount
        {
            get { return customerAccount; }
            set
            {
                customerAccount = value;
                FirePropertyChanged("CustomerAccount");
            }
        }

        public PartyMstData CashAccount
        {
            get
            {
                return cashAccount;
            }
            set
            {
                cashAccount = value;
                FirePropertyChanged("CashAccount");
            }
        }

        public PartyMstData CardAccount
        {
            get
            {
                return cardAccount;
            }
            set
            {
                cardAccount = value;
                FirePropertyChanged("CardAccount");
            }
        }

        /// <summary>
        /// Every assignment, even of an unchanged value, makes FirePropertyChanged recompute
        /// Payment as Cash plus Card, and then Refund and Balance against AmountDue.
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

        /// <summary>
        /// Assigning Card makes FirePropertyChanged set Cash to cover the rest of AmountDue, and
        /// that in turn refreshes Payment, Refund and Balance. A negative Card matches neither
        /// branch and leaves Cash and Payment as they were.
        /// </summary>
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

        /// <summary>
        /// Derived in the Cash branch as the part of Payment above AmountDue, otherwise zero. A
        /// direct assignment is replaced on the next Cash change.
        /// </summary>
        public decimal Refund
        {
            get
            {
                return refund;
            }
            set
            {
                refund = value;
                FirePropertyChanged("Refund");
            }
        }

        public PartyMstData AdvanceAccount
        {
            get
            {
                return advanceAccount;
            }
            set
            {
                advanceAccount = value;
                FirePropertyChanged("AdvanceAccount");
            }
        }

        public long CheckinTransId
        {
            get
            {
                return checkinTransId;
            }
            set
            {
                checkinTransId = value;
                FirePropertyChanged("CheckinTransId");
            }
        }

        public int Grace
        {
            get { return grace; }
            set
            {
                grace = value;
                FirePropertyChanged("Grace");
            }
        }

        public string CheckInTime
        {
            get { return checkInTime; }
            set
            {
                checkInTime = value;
                FirePropertyChanged("CheckInTime");
            }
        }

        public string CheckOutTime
        {
            get { return checkOutTime; }
            set
            {
                checkOutTime = value;
                FirePropertyChanged("CheckOutTime");
            }
        }

        public int Select
        {
            get { return select; }
            set
            {
                select = value;
                FirePropertyChanged("Select");
            }
        }

        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }

        public CommonMstData RoomType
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
        /// Just a place holder
        /// </summary>
        public String VoucherSeries { get; set; }
        /// <summary>
        /// Just a place holder
        /// </summary>
        public int VoucherNo { get; set; }

        /// <summary>
        /// An auto-property, so unlike its neighbours it raises no change notification.
        /// </summary>
        public String VoucherSeriesNo { get; set; }

        /// <summary>
        /// Captured at construction, including the time of day. The two string properties below
        /// format it on each read.
        /// </summary>
        private DateTime date = DateTime.Now;

        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        /// <summary>
        /// Computed from date on every read, year first and separated by dashes. No change event is
        /// raised under this name.
        /// </summary>
        public String DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// The same date with day first, also recomputed on each read and never announced by name.
        /// </summary>
        public String DateAsddMMyyyy
        {
            get { return date.ToString("dd-MM-yyyy"); }
        }


        /// <summary>
        ///  This value will come from user selection ComboBox - Branch
        /// </summary>
        private PartyMstData branch = new PartyMstData();

        /// <summary>
        /// A null assignment is reported to listeners and then replaced by FirePropertyChanged with
        /// a new empty PartyMstData, which raises a second Branch notification.
        /// </summary>
        public PartyMstData Branch
        {
            get { return branch; }
            set
            {

                branch = value;
                FirePropertyChanged("Branch");
            }
        }

        /// <summary>
        ///  This value will come from user selection ComboBox - Room
        /// </summary>
        private CommonMstData room = new CommonMstData();

        /// <summary>
        /// Assigning Room triggers the recalculation of AmoutBeforeServices and
        /// AmountBeforeRoundoff, so RoomRent, Disc, GuestCharge, ST, VAT, LuxuryTax, FinalDisc and
        /// ServicesAmount must be set first. A null Room is swapped for an empty CommonMstData, and
        /// the totals are then computed a second time on that assignment.
        /// </summary>
        public CommonMstData Room
        {
            get { return room; }
            set
            {
                room = value;
                FirePropertyChanged("Room");
            }
        }

        /// <summary>
        ///  This value will come from user selection ComboBox - Purpose
        /// </summary>
        private CommonMstData purpose = new CommonMstData();

        public CommonMstData Purpose
        {
            get { return purpose; }
            set
            {
                purpose = value;
                FirePropertyChanged("Purpose");
            }
        }

        /// <summary>
        /// Executive combo box value
        /// </summary>
        private CommonMstData executive = new CommonMstData();

        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }

        /// <summary>
        /// Here you get person name
        /// </summary>
        private String name = string.Empty;
        private String email = string.Empty;
        private CommonMstData gender = new CommonMstData();
        private String lastName = string.Empty;
        private int singleOccupancy = 0;

        private String address1 = String.Empty;
        private String address2 = String.Empty;
        private String city = String.Empty;
        private String pin = String.Empty;
        private String phone = String.Empty;
        private String mobile = String.Empty;
        private String remarks = string.Empty;
        private String comingFrom = string.Empty;
        private String stayingFor = string.Empty;

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                FirePropertyChanged("Name");
            }
        }

        private string status = string.Empty;

        public string Status
        {
            get { return status; }
            set
            {
                status = value;
                FirePropertyChanged("Status");
            }
        }

        private string checkInDate = string.Empty;

        public string CheckInDate
        {
            get { return checkInDate; }
            set
            {
                checkInDate = value;
                FirePropertyChanged("CheckInDate");
            }
        }

        /// <summary>
        /// Defaults to the construction time. The string forms below use the same two layouts as
        /// Date.
        /// </summary>
        private DateTime checkOutDate = DateTime.Now;

        public DateTime CheckOutDate
        {
            get { return checkOutDate; }
            set
            {
                checkOutDate = value;
                FirePropertyChanged("CheckOutDate");
            }
        }

        public String CheckOutDateAsString
        {
            get { return checkOutDate.ToString("yyyy-MM-dd"); }
        }

        public String CheckOutDateAsddMMyyyy
        {
            get { return checkOutDate.ToString("dd-MM-yyyy"); }
        }

        private int checkIndays = 0;

        public int CheckIndays
        {
            get { return checkIndays; }
            set
            {
                checkIndays = value;
                FirePropertyChanged("CheckIndays");
            }
        }

        /// <summary>
        /// Money fields start at zero, so the Room and payment arithmetic gives defined results
        /// before anything is loaded.
        /// </summary>
        private decimal totalAmount = 0.0M;
        private decimal roomRent = 0.0M;
        private decimal discRate = 0.0M;
        private decimal disc = 0.0M;
        private decimal guestCharge = 0.0M;
        private decimal servicesAmount = 0.0M;
        private decimal advancePaid = 0.0M;
        private decimal payment = 0.0M;
        private decimal balance = 0.0M;

        public string Mobile
        {
            get { return mobile; }
            set
            {
                mobile = value;
                FirePropertyChanged("Mobile");
            }
        }

        /// <summary>
        /// Read by the Card branch, where a Card larger than TotalAmount forces Cash to zero even
        /// when Card is below AmountDue. Nothing in this class computes TotalAmount.
        /// </summary>
        public decimal TotalAmount
        {
            get { return totalAmount; }
            set
            {
                totalAmount = value;
                FirePropertyChanged("TotalAmount");
            }
        }

        /// <summary>
        /// Feeds the Room-triggered total through the roomRent field. Changing it later leaves
        /// AmoutBeforeServices stale until Room is assigned again.
        /// </summary>
        public decimal RoomRent
        {
            get { return roomRent; }
            set
            {
                roomRent = value;
                FirePropertyChanged("RoomRent");
            }
        }

        /// <summary>
        /// Subtracted from the room rent in the Room-triggered total. DiscRate is not applied in
        /// this class.
        /// </summary>
        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
            }
        }

        public decimal DiscRate
        {
            get { return discRate; }
            set
            {
                discRate = value;
                FirePropertyChanged("DiscRate");
            }
        }

        public decimal GuestCharge
        {
            get { return guestCharge; }
            set
            {
                guestCharge = value;
                FirePropertyChanged("GuestCharge");
            }
        }

        /// <summary>
        /// Added on top of AmoutBeforeServices to form AmountBeforeRoundoff when Room is assigned.
        /// </summary>
        public decimal ServicesAmount
        {
            get { return servicesAmount; }
            set
            {
                servicesAmount = value;
                FirePropertyChanged("ServicesAmount");
            }
        }

        public decimal AdvancePaid
        {
            get { return advancePaid; }
            set
            {
                advancePaid = value;
                FirePropertyChanged("AdvancePaid");
            }
        }

        /// <summary>
        /// Recomputed as Cash plus Card on every Cash assignment, and Refund and Balance are then
        /// derived from it.
        /// </summary>
        public decimal Payment
        {
            get { return payment; }
            set
            {
                payment = value;
                FirePropertyChanged("Payment");
            }
        }

        /// <summary>
        /// Derived in the Cash branch as the shortfall of Payment against AmountDue, otherwise
        /// zero. After a Cash update, Balance and Refund are therefore never both positive.
        /// </summary>
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }

        private int grace = 0;
        private string checkInTime = string.Empty;
        /// <summary>
        /// The current time as 24-hour hours and minutes, captured once at construction and not
        /// refreshed afterwards.
        /// </summary>
        private string checkOutTime = String.Format("{0:HH:mm}", DateTime.Now);
        private int select = 0;
        private string lastVNo = string.Empty;
        private long checkinTransId = 0;

        /// <summary>
        /// roomTypeId
        /// </summary>
        private CommonMstData roomType = new CommonMstData();

        /// <summary>
        /// Plain public fields, so assigning them raises no notification.
        /// </summary>
        public long CurrentRoomId = 0;
        public long TransferRoomId = 0;

        private decimal dayWiseRoomRent = 0.0M;
        private int basicDays = 0;

        public decimal DayWiseRoomRent
        {
            get
            {
                return dayWiseRoomRent;
            }
            set
            {
                dayWiseRoomRent = value;
                FirePropertyChanged("DayWiseRoomRent");
            }
        }

        public int BasicDays
        {
            get
            {
                return basicDays;
            }
            set
            {
                basicDays = value;
                FirePropertyChanged("BasicDays");
            }
        }

        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }

        private String rciVoucherNo = String.Empty;
        private PartyMstData incomeAccount = new PartyMstData();
        private PartyMstData rsIncomeAccount = new PartyMstData();
        private PartyMstData advanceAccount = new PartyMstData();
        private PartyMstData party = new PartyMstData();
        private PartyMstData cashAccount = new PartyMstData();
        private PartyMstData cardAccount = new PartyMstData();
        private decimal cash = 0.0M;
        private decimal card = 0.0M;
        private decimal refund = 0.0M;
        private PartyMstData customerAccount = new PartyMstData();
        private CommonMstData priceList = new CommonMstData();
        private String receivableVNo = String.Empty;
        private int receivables = 0;
        private decimal stRate = 0.0M;
        private decimal st = 0.0M;
        private decimal vatRate = 0.0M;
        private decimal vat = 0.0M;
        private CommonMstData taxClass = new CommonMstData();
        private bool inclusive = false;
        private decimal pendingAmount = 0.0M;

        private decimal luxuryTax = 0.0M;
        private decimal luxuryTaxRate = 0.0M;
        private decimal finalDisc = 0.0M;
        private decimal finalDiscRate = 0.0M;

        /// <summary>
        /// Starts at construction time, while the paired time string starts empty.
        /// </summary>
        private DateTime intermediateDate = DateTime.Now;
        private string intermediateTime = string.Empty;// time
        private String rcoVoucherNo = String.Empty;
        private String nameForPrinting = String.Empty;
        private decimal amoutBeforeServices = 0.0M;

        private MstType roundoffType = new MstType();
        private decimal roundoff = 0.0M;
        private decimal amountBeforeRoundoff = 0.0M;
        private decimal amountDue = 0.0M;
        /// <summary>
        /// Only 1 counts as checked in FirePropertyChanged; 0 or any other value clears Card.
        /// </summary>
        private int cardChecked = 0;

        /// <summary>
        /// A plain public field, so assigning it raises no notification.
        /// </summary>
        public bool hitDisc = false;

        /// <summary>
        /// Raises PropertyChanged for the given name and then runs the dependent-value logic for
        /// that name. Each dependent value is set through its property, so the setter calls back
        /// into this method and the chain can be two or three calls deep. For example, CardChecked
        /// leads to Card, then Cash, then Payment, Refund and Balance.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and skips every dependent update below.
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // Listeners are notified before the adjustments that follow. A handler for
                    // Cash therefore sees the new Cash with the previous Payment, and a handler
                    // for a nulled selection sees null before the replacement arrives as a second
                    // notification.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Each replacement assignment re-enters this method through its setter. The
                    // new instance is non-null, so that second pass only raises the event and
                    // stops.
                    if (propertyName.Equals("Branch"))
                    {
                        if (this.Branch == null)
                        {
                            Branch = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("RoomType"))
                    {
                        if (this.RoomType == null)
                        {
                            RoomType = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("TaxClass"))
                    {
                        if (this.TaxClass == null)
                        {
                            TaxClass = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Purpose"))
                    {
                        if (this.Purpose == null)
                        {
                            Purpose = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Party"))
                    {
                        if (this.Party == null)
                        {
                            Party = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("Executive"))
                    {
                        if (this.Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Gender"))
                    {
                        if (this.Gender == null)
                        {
                            Gender = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("AdvanceAccount"))
                    {
                        if (this.AdvanceAccount == null)
                        {
                            AdvanceAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("CashAccount"))
                    {
                        if (this.CashAccount == null)
                        {
                            CashAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("CardAccount"))
                    {
                        if (this.CardAccount == null)
                        {
                            CardAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("IncomeAccount"))
                    {
                        if (this.IncomeAccount == null)
                        {
                            IncomeAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("RSIncomeAccount"))
                    {
                        if (this.RSIncomeAccount == null)
                        {
                            RSIncomeAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("CustomerAccount"))
                    {
                        if (this.CustomerAccount == null)
                        {
                            CustomerAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("PriceList"))
                    {
                        if (this.PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Room"))
                    {
                        if (this.Room == null)
                        {
                            Room = new CommonMstData();
                        }

                        // Example: a room rent of 2000, Disc 200, GuestCharge 100, ST 150, VAT 0,
                        // LuxuryTax 50 and FinalDisc 100 gives 2000 − 200 + 100 + 150 + 0 + 50 −
                        // 100 = 2000.
                        AmoutBeforeServices = roomRent - Disc + GuestCharge + ST + VAT + LuxuryTax - FinalDisc;
                        // This reads the value just assigned above, so the order of the two lines
                        // matters. Continuing the example, a ServicesAmount of 300 gives 2300.
                        AmountBeforeRoundoff = AmoutBeforeServices + ServicesAmount;
                    }
                    else if (propertyName.Equals("Cash"))
                    {
                        // Payment is set first so the comparisons below read the new total through
                        // the payment field. With AmountDue 1000, Cash 700 and Card 200, Payment
                        // becomes 900, Refund 0 and Balance 100. With Cash 900 and Card 200,
                        // Payment becomes 1100, Refund 100 and Balance 0.
                        Payment = Cash + Card;

                        if (payment > amountDue)
                        {
                            Refund = payment - amountDue;
                        }
                        else
                        {
                            Refund = 0.0M;
                        }

                        // A Payment exactly equal to AmountDue leaves both Refund and Balance at
                        // zero.
                        if (amountDue > payment)
                        {
                            Balance = amountDue - payment;
                        }
                        else
                        {
                            Balance = 0.0M;
                        }

                    }

                    // This is a separate if chain. A name matches at most one case, so it only
                    // does work for Card and CardChecked, which the chain above does not handle.
                    if (propertyName.Equals("Card"))
                    {
                        if (Card > 0.0M)
                        {
                            // With AmountDue 1000, a Card of 1000 or more sets Cash to 0 and a
                            // Card of 300 sets Cash to 700. Each Cash assignment then recomputes
                            // Payment, Refund and Balance.
                            if (Card >= AmountDue)
                            {
                                Cash = 0;
                            }
                            if (Card < AmountDue)
                            {
                                Cash = AmountDue - Card;
                            }
                            // Checked last, so it overrides the result above. With AmountDue 1000,
                            // TotalAmount 500 and Card 700, Cash is first set to 300 and then to
                            // 0, which runs the Cash branch twice.
                            if (Card > TotalAmount)
                            {
                                Cash = 0;
                            }
                        }
                        else if (Card == 0.0M)
                        {
                            // Clearing Card puts the whole AmountDue on Cash, or zero when
                            // AmountDue is zero or negative.
                            if (AmountDue >  0.0M)
                            {
                                Cash = AmountDue;
                            }
                            else
                            {
                                Cash = 0;
                            }
                        }
                    }
                    else if (propertyName.Equals("CardChecked"))
                    {
                        // Checking fills Card with AmountDue, and through the Card branch that
                        // sets Cash to 0 and Payment to AmountDue. When nothing is due, Card is
                        // left as it was.
                        if (this.CardChecked == 1)
                        {
                            if (AmountDue >  0.0M)
                            {
                                Card = AmountDue;
                            }
                        }
                        else
                        {
                            // Any value other than 1 zeroes Card, which moves the full AmountDue
                            // onto Cash through the Card branch.
                            Card = 0.0M;
                        }
                    }
                }
            }
        }

    }
}
