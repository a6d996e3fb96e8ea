/*
 * Holds the values of one room's line in a group check-out: guest and stay details, per-day rent,
 * discount and tax figures, totals, and the cash, card, refund and balance split. Every notifying
 * setter stores its value and calls FirePropertyChanged, which raises PropertyChanged and then
 * runs the recalculation tied to that property. Those recalculations assign other properties, so
 * one edit can cascade: per-day rent or rates give an assessable value, then taxes, the per-day
 * total, TotalAmount, AmountDue, and finally the cash and card amounts. The view model passed to
 * the constructor is shared state. It supplies header flags (credit bill, card mode, IGST) and
 * services and paid amounts, and it is called back for day counts and footer totals.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using System.ComponentModel;
using System;
using System.Windows;


namespace PrivoLia
{
    /// <summary>
    /// Implements INotifyPropertyChanged by hand. Notification and business rules share one
    /// routine, so a property that has a branch in FirePropertyChanged recalculates whatever
    /// depends on it, and a property without a branch only notifies.
    /// </summary>
    public class RoomGroupCheckOutBodyData : INotifyPropertyChanged
    {

        /// <summary>
        /// Used inside FirePropertyChanged to read header flags and to call back for day counts,
        /// service and paid amounts and footer totals. Only GetAssessableValueForLT checks it for
        /// null, so every other branch that uses it needs a non-null view model.
        /// </summary>
        private RoomGroupCheckOutViewModel _viewModel;
        #region Public Properties

        /// <summary>
        /// Stores the owning view model and does nothing else. All fields keep their initialisers,
        /// so no cascade runs during construction.
        /// </summary>
        public RoomGroupCheckOutBodyData(RoomGroupCheckOutViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        /// <summary>
        /// Every notifying setter follows the same pattern. It writes the backing field first and
        /// then calls FirePropertyChanged. The branches there read backing fields such as
        /// roomRentPerDay and checkIndays, so the new value must already be stored. No setter
        /// compares the old and new values, so assigning an unchanged value still reruns the whole
        /// cascade.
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

        public String EditedVoucherSeries
        {
            get { return editedVoucherSeries; }
            set
            {
                editedVoucherSeries = value;
                this.FirePropertyChanged("EditedVoucherSeries");
            }
        }

        public int EditedVoucherNo
        {
            get { return editedtVoucherNo; }
            set
            {
                editedtVoucherNo = value;
                this.FirePropertyChanged("EditedVoucherNo");
            }
        }

        public long RoomCheckOuttransId
        {
            get { return roomCheckOuttransId; }
            set
            {
                roomCheckOuttransId = value;
                this.FirePropertyChanged("RoomCheckOuttransId");
            }
        }

        public int RNo
        {
            get { return rNo; }
            set
            {
                rNo = value;
                this.FirePropertyChanged("RNo");
            }
        }

        public String RoomCheckOutSeries
        {
            get { return roomCheckOutSeries; }
            set
            {
                roomCheckOutSeries = value;
                this.FirePropertyChanged("RoomCheckOutSeries");
            }
        }


        public int RoomCheckOutVoucherNo
        {
            get { return roomCheckOutVoucherNo; }
            set
            {
                roomCheckOutVoucherNo = value;
                this.FirePropertyChanged("RoomCheckOutVoucherNo");
            }
        }

        /// <summary>
        /// Has no branch of its own. It takes effect only when TotalAmount next changes, because
        /// AmountDue is then recomputed as totalAmount minus paidAmount.
        /// </summary>
        public decimal PaidAmount
        {
            get { return paidAmount; }
            set
            {
                paidAmount = value;
                this.FirePropertyChanged("PaidAmount");
            }
        }

        /// <summary>
        /// Setting this rebalances payment. The AmountDue branch chooses cash, card or neither from
        /// the header flags and assigns Cash and Card, and those assignments cascade into Payment,
        /// Refund and Balance.
        /// </summary>
        public decimal AmountDue
        {
            get { return amountDue; }
            set
            {
                amountDue = value;
                this.FirePropertyChanged("AmountDue");
            }
        }

        /// <summary>
        /// Added once, not per day, in the TotalAmount formula. It has no branch, so changing it
        /// does not recompute TotalAmount until TotalAmountPerDay is set again.
        /// </summary>
        public decimal ServiceAmount
        {
            get { return serviceAmount; }
            set
            {
                serviceAmount = value;
                this.FirePropertyChanged("ServiceAmount");
            }
        }

        public String LastName
        {
            get { return lastName; }
            set
            {
                lastName = value;
                this.FirePropertyChanged("LastName");
            }
        }


        /// <summary>
        /// Set from FinalDiscRate. Its branch multiplies it by the day count into FinalDisc and
        /// subtracts it in GetTotalAmountPerDay. It does not reduce the assessable value, so taxes
        /// are computed before the final discount.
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

        public decimal LuxuryTaxPerDay
        {
            get { return luxuryTaxPerDay; }
            set
            {
                luxuryTaxPerDay = value;
                this.FirePropertyChanged("LuxuryTaxPerDay");
            }
        }

        public decimal TotalAmountPerDay
        {
            get { return totalAmountPerDay; }
            set
            {
                totalAmountPerDay = value;
                this.FirePropertyChanged("TotalAmountPerDay");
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

        /// <summary>
        /// Read by GetTotalAmountPerDay in the exclusive case, but it has no branch of its own.
        /// Assigning it alone leaves TotalAmountPerDay unchanged until something else reruns that
        /// total.
        /// </summary>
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
        /// Only stored and notified. No branch reads it or writes it.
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

        public DateTime IntermediateDate
        {
            get { return intermediateDate; }
            set
            {
                intermediateDate = value;
                this.FirePropertyChanged("IntermediateDate");
            }
        }

        public String IntermediateTime
        {
            get { return intermediateTime; }
            set
            {
                intermediateTime = value;
                this.FirePropertyChanged("IntermediateTime");
            }
        }


        public decimal RCIFinalDisc
        {
            get { return rciFinalDisc; }
            set
            {
                rciFinalDisc = value;
                this.FirePropertyChanged("RCIFinalDisc");
            }
        }

        public decimal RCIFinalDiscRate
        {
            get { return rciFinalDiscRate; }
            set
            {
                rciFinalDiscRate = value;
                this.FirePropertyChanged("RCIFinalDiscRate");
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

        public decimal LuxuryTaxRate
        {
            get { return luxuryTaxRate; }
            set
            {
                luxuryTaxRate = value;
                this.FirePropertyChanged("LuxuryTaxRate");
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
        /// Switches GetAssessableValue, GetAssessableValueForLT and GetTotalAmountPerDay between
        /// tax-inclusive and tax-exclusive rent. Changing it has no branch, so AssVal and the
        /// totals keep their old values until rent, a rate, a discount or the day count is set
        /// again.
        /// </summary>
        public Boolean Inclusive
        {
            get { return inclusive; }
            set
            {
                inclusive = value;
                this.FirePropertyChanged("Inclusive");
            }
        }

        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set
            {
                taxClass = value;
                this.FirePropertyChanged("TaxClass");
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

        public decimal VATRate
        {
            get { return vatRate; }
            set
            {
                vatRate = value;
                this.FirePropertyChanged("VATRate");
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
        /// Derived from GuestCharge divided by CheckIndays. When the day count is zero it keeps its
        /// previous value rather than dividing.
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

        public decimal DiscPerDay
        {
            get { return discPerDay; }
            set
            {
                discPerDay = value;
                this.FirePropertyChanged("DiscPerDay");
            }
        }

        public decimal RoomRentPerDay
        {
            get { return roomRentPerDay; }
            set
            {
                roomRentPerDay = value;
                this.FirePropertyChanged("RoomRentPerDay");
            }
        }

        public PartyMstData IncomeAccount
        {
            get { return incomeAccount; }
            set
            {
                incomeAccount = value;
                this.FirePropertyChanged("IncomeAccount");
            }
        }

        public PartyMstData RSIncomeAccount
        {
            get { return rsIncomeAccount; }
            set
            {
                rsIncomeAccount = value;
                this.FirePropertyChanged("RSIncomeAccount");
            }
        }

        public String RCIVoucherNo
        {
            get { return rciVoucherNo; }
            set
            {
                rciVoucherNo = value;
                this.FirePropertyChanged("RCIVoucherNo");
            }
        }

        public CommonMstData PriceList
        {
            get { return priceList; }
            set
            {
                priceList = value;
                this.FirePropertyChanged("PriceList");
            }
        }

        public PartyMstData CustomerAccount
        {
            get { return customerAccount; }
            set
            {
                customerAccount = value;
                this.FirePropertyChanged("CustomerAccount");
            }
        }

        public PartyMstData RefundAccount
        {
            get { return refundAccount; }
            set
            {
                refundAccount = value;
                this.FirePropertyChanged("RefundAccount");
            }
        }


        public PartyMstData CashAccount
        {
            get { return cashAccount; }
            set
            {
                cashAccount = value;
                this.FirePropertyChanged("CashAccount");
            }
        }

        public PartyMstData CardAccount
        {
            get { return cardAccount; }
            set
            {
                cardAccount = value;
                this.FirePropertyChanged("CardAccount");
            }
        }

        /// <summary>
        /// Its branch recomputes Payment as cash plus card, then splits any difference from the
        /// amount due into Refund or Balance. The Card and AmountDue branches assign Cash, so those
        /// changes also pass through here.
        /// </summary>
        public decimal Cash
        {
            get { return cash; }
            set
            {
                cash = value;
                this.FirePropertyChanged("Cash");
            }
        }


        /// <summary>
        /// Its branch runs only when card is above zero. It sets Cash to the remaining amount due,
        /// and that assignment recomputes Payment, Refund and Balance. Setting Card to zero leaves
        /// Cash and Payment as they were.
        /// </summary>
        public decimal Card
        {
            get { return card; }
            set
            {
                card = value;
                this.FirePropertyChanged("Card");
            }
        }


        /// <summary>
        /// Written by the Cash branch only when the payment exceeds what is due, and otherwise
        /// reset to zero.
        /// </summary>
        public decimal Refund
        {
            get { return refund; }
            set
            {
                refund = value;
                this.FirePropertyChanged("Refund");
            }
        }

        public PartyMstData AdvanceAccount
        {
            get { return advanceAccount; }
            set
            {
                advanceAccount = value;
                this.FirePropertyChanged("AdvanceAccount");
            }
        }

        public long CheckinTransId
        {
            get { return checkinTransId; }
            set
            {
                checkinTransId = value;
                this.FirePropertyChanged("CheckinTransId");
            }
        }



        public int Grace
        {
            get { return grace; }
            set
            {
                grace = value;
                this.FirePropertyChanged("Grace");
            }
        }

        public string CheckInTime
        {
            get { return checkInTime; }
            set
            {
                checkInTime = value;
                this.FirePropertyChanged("CheckInTime");
            }
        }

        public string CheckOutTime
        {
            get { return checkOutTime; }
            set
            {
                checkOutTime = value;
                this.FirePropertyChanged("CheckOutTime");
            }
        }


        /// <summary>
        /// A plain notifying integer with no branch of its own in FirePropertyChanged.
        /// </summary>
        public int Select
        {
            get
            {
                return select;
            }
            set
            {
                this.select = value;
                this.FirePropertyChanged("Select");
            }
        }

        public String LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                this.FirePropertyChanged("LastVNo");
            }
        }

        /// <summary>
        /// These three auto-properties raise no PropertyChanged, so bound views do not see
        /// assignments to them.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }

        public string VoucherSeriesNo { get; set; }

        public HotelRoomTypesMstData RoomType
        {
            get { return roomType; }
            set
            {
                roomType = value;
                this.FirePropertyChanged("RoomType");
            }
        }

        public DateTime Date
        {
            get
            {
                return date;
            }

            set
            {
                date = value;
                this.FirePropertyChanged("Date");
            }
        }

        /// <summary>
        /// Formatted from the date field on each read and never notified. A binding refreshes it
        /// only when it reads the value again.
        /// </summary>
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
            set
            {
                branch = value;
                this.FirePropertyChanged("Branch");
            }
        }

        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                this.FirePropertyChanged("Executive");
            }
        }
        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
                this.FirePropertyChanged("Name");
            }
        }
        public String Status
        {
            get { return status; }
            set
            {
                status = value;
                this.FirePropertyChanged("Status");
            }
        }

        /// <summary>
        /// Held as a string, unlike CheckOutDate, which is a DateTime. Setting it hands this row to
        /// the view model's day calculation.
        /// </summary>
        public String CheckInDate
        {
            get { return checkInDate; }
            set
            {
                checkInDate = value;
                this.FirePropertyChanged("CheckInDate");
            }
        }

        public DateTime CheckOutDate
        {
            get { return checkOutDate; }
            set
            {
                checkOutDate = value;
                this.FirePropertyChanged("CheckOutDate");
            }
        }

        /// <summary>
        /// Formatted from checkOutDate on each read with no notification of its own, so it goes
        /// stale in a view unless re-read.
        /// </summary>
        public string CheckOutDateAsString
        {
            get { return checkOutDate.ToString("yyyy-MM-dd"); }
        }

        public string CheckOutDateAsddMMyyyy
        {
            get { return checkOutDate.ToString("dd-MM-yyyy"); }
        }

        public string Mobile
        {
            get { return mobile; }
            set
            {
                mobile = value;
                this.FirePropertyChanged("Mobile");
            }
        }

        public String ComingFrom
        {
            get { return comingFrom; }
            set
            {
                comingFrom = value;
                this.FirePropertyChanged("ComingFrom");
            }
        }
        public String StayingFor
        {
            get { return stayingFor; }
            set
            {
                stayingFor = value;
                this.FirePropertyChanged("StayingFor");
            }
        }

        public CommonMstData Room
        {
            get { return room; }
            set
            {
                room = value;
                this.FirePropertyChanged("Room");
            }
        }

        public CommonMstData Purpose
        {
            get { return purpose; }
            set
            {
                purpose = value;
                this.FirePropertyChanged("Purpose");
            }
        }

        /// <summary>
        /// The multiplier for every per-day figure. Its branch rescales RoomRent, Disc and
        /// FinalDisc, recomputes GuestChargePerDay, and reruns the assessable value, which carries
        /// through to taxes and totals.
        /// </summary>
        public int CheckIndays
        {
            get { return checkIndays; }
            set
            {
                checkIndays = value;
                this.FirePropertyChanged("CheckIndays");
            }
        }
        public decimal TotalAmount
        {
            get { return totalAmount; }
            set
            {
                totalAmount = value;
                this.FirePropertyChanged("TotalAmount");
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

        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                this.FirePropertyChanged("Disc");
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
        /// A separate value from ServiceAmount. Only ServiceAmount enters the TotalAmount formula
        /// in this class.
        /// </summary>
        public decimal ServicesAmount
        {
            get { return servicesAmount; }
            set
            {
                servicesAmount = value;
                this.FirePropertyChanged("ServicesAmount");
            }
        }

        public decimal AdvancePaid
        {
            get { return advancePaid; }
            set
            {
                advancePaid = value;
                this.FirePropertyChanged("AdvancePaid");
            }
        }

        public decimal Payment
        {
            get { return payment; }
            set
            {
                payment = value;
                this.FirePropertyChanged("Payment");
            }
        }

        /// <summary>
        /// Written by the Cash branch as the unpaid part of the amount due, or zero. The AmountDue
        /// branch also resets the backing field directly, and that path raises no notification.
        /// </summary>
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                this.FirePropertyChanged("Balance");
            }
        }

        public decimal DayWiseRoomRent
        {
            get { return dayWiseRoomRent; }
            set
            {
                dayWiseRoomRent = value;
                this.FirePropertyChanged("DayWiseRoomRent");
            }
        }

        public int BasicDays
        {
            get { return basicDays; }
            set
            {
                basicDays = value;
                this.FirePropertyChanged("BasicDays");
            }
        }

        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                this.FirePropertyChanged("Remarks");
            }
        }

        /// <summary>
        /// Has no branch, but the Cash, Card and AmountDue branches subtract it from amountDue
        /// whenever it is above zero. That treats a reservation advance as already paid against
        /// this room.
        /// </summary>
        public decimal ReservationAdvancePaid
        {
            get { return reservationAdvancePaid; }
            set
            {
                reservationAdvancePaid = value;
                this.FirePropertyChanged("ReservationAdvancePaid");
            }
        }

        #endregion Public Properties

        #region Private data

        /// <summary>
        /// Defaults to the time of construction. DateAsString and DateAsddMMyyyy format this field.
        /// </summary>
        private DateTime date = System.DateTime.Now;
        private PartyMstData branch = new PartyMstData();
        private CommonMstData room = new CommonMstData();
        private HotelRoomTypesMstData roomType = new HotelRoomTypesMstData();
        private CommonMstData purpose = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private string name = string.Empty;
        private string lastName = string.Empty;
        private string comingFrom = string.Empty;
        private string stayingFor = string.Empty;
        private string mobile = string.Empty;
        private string remarks = string.Empty;
        /// <summary>
        /// Like date, defaults to the construction time until a caller assigns a check-out date.
        /// </summary>
        private DateTime checkOutDate = System.DateTime.Now;
        private int checkIndays = 0;
        private decimal totalAmount = 0.0M;
        private decimal advancePaid = 0.0M;
        private decimal balance = 0.0M;
        private string checkInDate = string.Empty;
        
        
        private string checkInTime = string.Empty;
        /// <summary>
        /// Captured once as hours and minutes, 24-hour format, when the object is built. It does
        /// not track the clock afterwards.
        /// </summary>
        private string checkOutTime = string.Format("{0:HH:mm}", DateTime.Now);
        private string status = string.Empty;
        private String lastVNo = string.Empty;
        private int select = 0;
        private int grace = 0;
        private decimal roomRent = 0.0M;
        private decimal discRate = 0.0M;
        private decimal disc = 0.0M;
        private decimal guestCharge = 0.0M;
        private decimal servicesAmount = 0.0M;
        private decimal payment = 0.0M;
        private long checkinTransId = 0;
        private PartyMstData advanceAccount = new PartyMstData();
        private PartyMstData cashAccount = new PartyMstData();
        private PartyMstData cardAccount = new PartyMstData();
        private decimal cash = 0.0M;
        private decimal card = 0.0M;
        private decimal refund = 0.0M;
        private PartyMstData refundAccount = new PartyMstData();
        private PartyMstData customerAccount = new PartyMstData();
        private CommonMstData priceList = new CommonMstData();
        private String rciVoucherNo = string.Empty;
        private PartyMstData incomeAccount = new PartyMstData();
        private PartyMstData rsIncomeAccount = new PartyMstData();

        private decimal roomRentPerDay = 0.0M;
        private decimal discPerDay = 0.0M;
        private decimal guestChargePerDay = 0.0M;
        private decimal stRate = 0.0M;
        private decimal st = 0.0M;
        private decimal vatRate = 0.0M;
        private decimal vat = 0.0M;
        private CommonMstData taxClass = new CommonMstData();
        private bool inclusive = false;
        /// <summary>
        /// These public fields raise no notification and are not read by any branch in this class.
        /// </summary>
        public long VATAccountId = 0;
        public long STAccountId = 0;

        private decimal assVal = 0.0M;
        private decimal luxuryTax = 0.0M;
        private decimal luxuryTaxRate = 0.0M;

        private decimal finalDisc = 0.0M;
        private decimal finalDiscRate = 0.0M;

        private decimal rciFinalDisc = 0.0M;
        private decimal rciFinalDiscRate = 0.0M;

        private DateTime intermediateDate = System.DateTime.Now;
        private String intermediateTime = string.Empty;

        private decimal roomRentPerDayMinusDiscPerDay = 0.0M;
        private decimal vatPerDay = 0.0M;
        private decimal stPerDay = 0.0M;
        private decimal totalAmountPerDay = 0.0M;
        private decimal luxuryTaxPerDay = 0.0M;
        private decimal finalDiscPerDay = 0.0M;
        /// <summary>
        /// A public field with no notification, and no branch here reads it.
        /// </summary>
        public int isRoomTransfer = 0;

        private decimal dayWiseRoomRent = 0.0M;

        private decimal serviceAmount = 0.0M;
        private decimal paidAmount = 0.0M;
        private decimal amountDue = 0.0M;

        private String roomCheckOutSeries = string.Empty;
        private int rNo = 0;
        private long roomCheckOuttransId = 0;
        private int editedtVoucherNo = 0;
        private string editedVoucherSeries = string.Empty;
        private int isNewTransId = 0;
        private int roomCheckOutVoucherNo = 0;
        private int basicDays = 0;
        private decimal reservationAdvancePaid = 0.0M;
        /// <summary>
        /// A public flag with no notification, and no branch here reads it.
        /// </summary>
        public bool hitDisc = false;

        /// <summary>
        /// Starts with a no-op handler, so the event already has a handler from construction and
        /// raising it needs no subscriber.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged =
         new System.ComponentModel.PropertyChangedEventHandler((c, g) => { });
        #endregion Private data

        #region Methods

        /// <summary>
        /// Raises the change event and then dispatches on the property name. Each branch assigns
        /// further properties, and those assignments call back in here recursively, so the whole
        /// chain finishes before the outer setter returns. A null or empty name raises nothing and
        /// runs no branch.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event fires before the dependent values are updated. A listener running
                    // here sees the new value while totals derived from it still hold their old
                    // values.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

                    // For reference-type properties such as Branch, a null assignment is first
                    // announced and then replaced by a fresh empty object. The replacement goes
                    // through the setter, so it notifies again and re-enters this branch with a
                    // non-null value.
                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Room")
                    {
                        // A null room is swapped for an empty object. A room with a positive Id
                        // makes the view model look up the check-in voucher for this row and
                        // refill ServiceAmount and PaidAmount.
                        if (Room == null)
                        {
                            Room = new CommonMstData();
                        }
                        else if (Room.Id > 0)
                        {
                            _viewModel.GetCheckInVoucherNo(this);
                            // ServiceAmount and PaidAmount have no branches of their own, so
                            // TotalAmount and AmountDue are not recomputed here.
                            ServiceAmount = _viewModel.GetServiceAmount();
                           PaidAmount = _viewModel.GetPaidAmountByRoom();
                        }
                    }
                    else if (propertyName == "RoomType")
                    {
                        // Only a null room type triggers work. It is replaced with an empty object
                        // and then this row is handed to the view model's day calculation. A
                        // non-null assignment only notifies.
                        if (RoomType == null)
                        {
                            RoomType = new HotelRoomTypesMstData();
                            _viewModel.GetDaysByDateDiffAndTimeDiffForBody(this);
                        }
                    }
                    else if (propertyName == "CheckInDate")
                    {
                        // Changing the check-in date, the check-in time or the grace value each
                        // hands this row back to the view model.
                        _viewModel.GetDaysByDateDiffAndTimeDiffForBody(this);
                    }
                    else if (propertyName == "CheckInTime")
                    {
                        _viewModel.GetDaysByDateDiffAndTimeDiffForBody(this);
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
                    else if (propertyName == "CheckIndays")
                    {
                        
                        // Rent, discount and final discount are all stored per day and multiplied
                        // out here. For example, roomRentPerDay 1000 over 3 days gives RoomRent
                        // 3000.
                        RoomRent = roomRentPerDay * checkIndays;
                        Disc = discPerDay * checkIndays;
                        FinalDisc = finalDiscPerDay * checkIndays;
                        // Guarded because the day count may be zero. In that case
                        // GuestChargePerDay keeps its previous value instead of dividing by zero.
                        if (CheckIndays > 0)
                            GuestChargePerDay = guestCharge / CheckIndays;
                        // Assigning AssVal starts the tax cascade: ST and luxury tax per day, then
                        // TotalAmountPerDay, TotalAmount and AmountDue.
                        AssVal = GetAssessableValue();
                    }
                    else if (propertyName == "DiscRate")
                    {
                        // Converts a percentage into an amount per day. A rate of 10 on
                        // roomRentPerDay 1000 gives DiscPerDay 100. A zero rate forces the per-day
                        // discount back to zero.
                        if (DiscRate != decimal.Zero)
                            DiscPerDay = roomRentPerDay * discRate / 100;
                        else
                            DiscPerDay = decimal.Zero;
                    }
                    else if (propertyName == "STRate")
                    {
                        // A change in the ST rate or the luxury tax rate can change the inclusive
                        // assessable value, and it changes the taxes derived from it. So both
                        // rates rerun AssVal.
                        AssVal = GetAssessableValue();
                    }
                    else if (propertyName == "LuxuryTaxRate")
                    {
                        AssVal = GetAssessableValue();
                    }
                    else if (propertyName == "DiscPerDay")
                    {
                        // A per-day discount of 100 over 3 days gives Disc 300. The assessable
                        // value is then recomputed, because both of its formulas subtract
                        // discPerDay.
                        Disc = discPerDay * checkIndays;
                        AssVal = GetAssessableValue();
                    }
                    else if (propertyName == "RoomRentPerDay")
                    {
                        // A new daily rent rescales the total rent and reruns the assessable
                        // value. For example, 1200 over 2 days gives RoomRent 2400.
                        RoomRent = roomRentPerDay * checkIndays;
                        AssVal = GetAssessableValue();
                    }
                    else if (propertyName == "STPerDay")
                    {
                        // Like LuxuryTax below, this expands the per-day tax to the whole stay
                        // using the current checkIndays field.
                        ST = stPerDay * checkIndays;
                    }
                    else if (propertyName == "LuxuryTaxPerDay")
                    {
                        LuxuryTax = luxuryTaxPerDay * checkIndays;
                    }
                    else if (propertyName == "AssVal")
                    {
                        // The option bases ST on the gross daily rent instead of the assessable
                        // value. With rent 1000, discount 100 and stRate 18, ST per day is 180
                        // when the option is on, and 900 × 18 / 100 = 162 when it is off. STPerDay
                        // is not rounded.
                        if (LoginUserOptions.DoNotConsiderDiscountForGST)
                            STPerDay = roomRentPerDay * stRate / 100;
                        else
                            STPerDay = assVal * stRate / 100;

                        // Luxury tax uses its own base from GetAssessableValueForLT rather than
                        // assVal, because that base depends on the header's IGST flag.
                        decimal temp = GetAssessableValueForLT();


                        // Rounded to two decimals, unlike STPerDay. A base of 1000 at a rate of 12
                        // gives 120.00.
                        LuxuryTaxPerDay = System.Math.Round((temp * luxuryTaxRate / 100),2);
                        // Must run after STPerDay and LuxuryTaxPerDay are assigned, because
                        // GetTotalAmountPerDay adds both fields in the exclusive case.
                        TotalAmountPerDay = GetTotalAmountPerDay();
                        // Lets the view model refresh its footer after the taxes change. The
                        // TotalAmount branch reached through TotalAmountPerDay calls it as well.
                        _viewModel.UpdateFooterData();
                    }
                    else if(propertyName.Equals("FinalDiscRate"))
                    {
                        // Based on the gross daily rent, not on rent after the first discount. A
                        // rate of 5 on 1000 gives 50 per day.
                        FinalDiscPerDay = roomRentPerDay * finalDiscRate / 100;
                    }
                    else if(propertyName.Equals("FinalDiscPerDay"))
                    {
                        // The final discount is scaled to the stay and then subtracted again
                        // through the per-day total, which cascades into TotalAmount.
                        FinalDisc = finalDiscPerDay * checkIndays;
                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if(propertyName.Equals("GuestCharge"))
                    {
                        // Spreads a whole-stay guest charge over the days. 150 over 3 days gives
                        // 50 per day.
                        if (CheckIndays > 0)
                            GuestChargePerDay = guestCharge / CheckIndays;
                        TotalAmountPerDay = GetTotalAmountPerDay();
                    }
                    else if(propertyName.Equals("TotalAmountPerDay"))
                    {
                        // Services are added once, not per day. A per-day total of 1112 over 2
                        // days plus serviceAmount 300 gives TotalAmount 2524.
                        TotalAmount = totalAmountPerDay * checkIndays + serviceAmount;
                    }
                    else if (propertyName.Equals("Grace"))
                    {
                        _viewModel.GetDaysByDateDiffAndTimeDiffForBody(this);
                    }
                    else if (propertyName == "Cash")
                    {
                        // Payment always restarts from the current cash and card fields. The
                        // refund and balance split below compares that sum with what is owed.
                        Payment = cash + card;

                        // A reservation advance reduces what this payment must cover. With
                        // amountDue 2524, advance 500 and payment 2100, the net due is 2024, so
                        // Refund is 76 and Balance is 0.
                        if (this.reservationAdvancePaid > decimal.Zero)
                        {
                            if (this.payment > this.amountDue - this.reservationAdvancePaid)
                            {
                                this.Refund = this.payment - (this.amountDue - this.reservationAdvancePaid);
                            }
                            else
                            {
                                this.Refund = decimal.Zero;
                            }

                            if ((this.amountDue - this.reservationAdvancePaid) > this.payment)
                            {
                                this.Balance = (this.amountDue - this.reservationAdvancePaid) - this.payment;
                            }
                            else
                            {
                                this.Balance = decimal.Zero;
                            }
                        }
                        else
                        {
                            // Without an advance, the payment is compared with amountDue directly.
                            // A payment of 2000 against 2524 gives Refund 0 and Balance 524. At
                            // most one of Refund and Balance is non-zero.
                            if (this.payment > this.amountDue)
                            {
                                this.Refund = this.payment - this.amountDue;
                            }
                            else
                            {
                                this.Refund = decimal.Zero;
                            }

                            if (this.amountDue > this.payment)
                            {
                                this.Balance = this.amountDue - this.payment;
                            }
                            else
                            {
                                this.Balance = decimal.Zero;
                            }
                        }

                        // Refreshes the footer after every cash recalculation, including those
                        // started by the Card and AmountDue branches.
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName == "Card")
                    {
                        // Cash is derived from card as whatever remains of the amount due. Each
                        // Cash assignment below runs the Cash branch, so Payment, Refund and
                        // Balance follow automatically.
                        if (card > decimal.Zero)
                        {
                            if (this.reservationAdvancePaid > decimal.Zero)
                            {
                                // With amountDue 2524 and advance 500, a card of 1000 leaves Cash
                                // at 2524 − 1500 = 1024. A card of 2024 or more sets Cash to zero.
                                if (card >= this.amountDue - this.reservationAdvancePaid)
                                {
                                    Cash = decimal.Zero;
                                   
                                }

                                if (card < this.amountDue - this.reservationAdvancePaid)
                                {
                                    Cash = this.amountDue - (this.reservationAdvancePaid + card);
                                   
                                }

                                // This later check compares card with totalAmount, not with
                                // amountDue. When it holds, it overrides the assignment above and
                                // leaves Cash at zero.
                                if (card > totalAmount)
                                {
                                    Cash = decimal.Zero;
                                }
                            }
                            else
                            {
                                // Without an advance, a card of 1000 against amountDue 2524 sets
                                // Cash to 1524. A card covering the whole due amount sets Cash to
                                // zero.
                                if (card >= this.amountDue)
                                {
                                    Cash = decimal.Zero;
                                   
                                }

                                if (card < this.amountDue)
                                {
                                    Cash = this.amountDue - card;
                                    
                                }

                                if (card > totalAmount)
                                {
                                    Cash = decimal.Zero;
                                }
                            }
                        }
                    }
                    else if (propertyName == "AmountDue")
                    {
                        // A positive amount due is settled by default in full, either in cash or
                        // by card, unless the header marks a credit bill. A zero or negative
                        // amount clears both.
                        if(this.amountDue > decimal.Zero)
                        {
                            // Reads flags from the view model's group header, so the choice
                            // between cash, card and credit is made for the whole group rather
                            // than per room.
                            if(this._viewModel._groupCheckOutHeaderData.CreditBill == 0)
                            {
                                // When the header's Card flag is zero, the full due amount goes to
                                // cash.
                                if(this._viewModel._groupCheckOutHeaderData.Card == 0)
                                {
                                    // Card is zeroed first so that the later Cash assignment
                                    // computes Payment from cash alone. Setting Card to zero skips
                                    // the Card branch, because that branch needs card above zero.
                                    this.Card = decimal.Zero;
                                    if(this.reservationAdvancePaid > decimal.Zero)
                                    {
                                        // The advance is deducted, and the result is floored at
                                        // zero so an advance larger than the bill never gives
                                        // negative cash. For example, amountDue 400 with advance
                                        // 500 gives Cash 0.
                                        decimal dch = this.amountDue - this.reservationAdvancePaid;

                                        if(dch >= decimal.Zero)
                                            this.Cash = dch;
                                        else
                                            this.Cash = decimal.Zero;
                                    }
                                    else
                                    {
                                        this.Cash = this.amountDue;
                                    }

                                    // The backing field of Balance is cleared directly, so this
                                    // reset raises no Balance notification.
                                    this.Card = decimal.Zero;
                                    this.balance = decimal.Zero;
                                }
                                else
                                {
                                    // In card mode cash is cleared first. The Card assignment
                                    // below then runs the Card branch, which sets Cash back to
                                    // zero when the card covers the net due, and that recomputes
                                    // Payment with the new card amount.
                                    this.Cash = decimal.Zero;

                                    if (this.reservationAdvancePaid > decimal.Zero)
                                    {
                                        decimal dpq = this.amountDue - this.reservationAdvancePaid;

                                        if (dpq >= decimal.Zero)
                                            this.Card = dpq;
                                        else
                                            this.Card = decimal.Zero;
                                    }
                                    else
                                    {
                                        // With no advance, the card takes the whole amount due.
                                        // The Card branch then finds card ≥ amountDue and keeps
                                        // Cash at zero.
                                        this.Card = this.amountDue;
                                    }

                                    this.balance = decimal.Zero;
                                }
                            }
                            else
                            {
                                // For a credit bill, nothing is collected now, so both payment
                                // amounts are cleared.
                                this.Cash = decimal.Zero;
                                this.Card = decimal.Zero;
                            }
                        }
                        else
                        {
                            // The Cash assignment runs the Cash branch with a payment of zero. If
                            // amountDue is negative, for example −200, that branch records Refund
                            // 200 before Balance is cleared here.
                            this.Card = decimal.Zero;
                            this.Cash = decimal.Zero;
                            this.Balance = decimal.Zero;
                        }
                    }
                    else if (propertyName.Equals("TotalAmount"))
                    {
                        // The amount already paid against the room is subtracted from the new
                        // total. This assignment then runs the AmountDue branch, which resets the
                        // cash and card split.
                        AmountDue = totalAmount - paidAmount;
                        _viewModel.UpdateFooterData();
                    }
                }
            }
        }
       
        /// <summary>
        /// Chooses the base for luxury tax. Without IGST it is the gross daily rent, with no
        /// discount. With IGST it is the rent less discount, and in the inclusive case the luxury
        /// tax is stripped out. For example, rent 1120, no discount and rate 12 give 1000. It
        /// returns zero when there is no view model or no positive rent.
        /// </summary>
        private decimal GetAssessableValueForLT()
        {
            if (_viewModel != null)
            {
                if (RoomRentPerDay > decimal.Zero)
                {
                    // The IsIGST header flag is read each time, so changing it affects the next
                    // AssVal recalculation but does not rerun it.
                    if (!_viewModel._groupCheckOutHeaderData.IsIGST)
                    {
                        return this.roomRentPerDay;
                    }
                    else
                    {
                        if (inclusive)
                            return (roomRentPerDay - discPerDay) * 100 / (100 + luxuryTaxRate);
                        else
                            return (roomRentPerDay - discPerDay);
                    }
                }
            }

            return decimal.Zero;
        }
        /// <summary>
        /// In the inclusive case the rent already contains the taxes, so only discounts and the
        /// guest charge adjust it. In the exclusive case, rent 1000, discount 100, ST 162, VAT 0,
        /// luxury tax 0, guest charge 50 and no final discount give 1112.
        /// </summary>
        private decimal GetTotalAmountPerDay()
        {
            if (inclusive)
                return roomRentPerDay - discPerDay + guestChargePerDay - finalDiscPerDay;
            else
                return roomRentPerDay - discPerDay + stPerDay + vatPerDay + luxuryTaxPerDay + guestChargePerDay-finalDiscPerDay;
        }
        /// <summary>
        /// Gives the daily taxable value. A zero or negative rent gives zero, so taxes come out
        /// zero too.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if (RoomRentPerDay > decimal.Zero)
            {
                if (inclusive)
                {
                    // Removes ST and VAT from an inclusive price. Rent 1180 with no discount,
                    // stRate 18 and vatRate 0 gives 1180 × 100 / 118 = 1000. In the exclusive
                    // case, rent less discount is used as it stands.
                    return (roomRentPerDay - discPerDay) * 100 / (100 + stRate + vatRate);
                }
                else
                {
                    return roomRentPerDay - discPerDay;
                }
            }
            else
                return decimal.Zero;
        }

        #endregion Methods
    }
}
