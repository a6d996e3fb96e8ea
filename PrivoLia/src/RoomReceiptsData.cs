/*
 * Holds every value the room checkout form binds to and recalculates the bill as values are
 * entered. A change flows from a property setter into FirePropertyChanged, which switches on the
 * property name. Amount inputs lead to GetTotalAmountAndPayment or to the cash and card split
 * rules. Cleared lookup objects are swapped for empty instances, a customer change pulls its GST
 * number, and a room change calls back into the owning RoomReceiptsViewModel. Settlement measures
 * payments against PendingAmount when Party has an Id above zero and against FinalAmount
 * otherwise, and the view model passed in must be non-null before Room gets a non-null value.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace PrivoLia
{
    /// <summary>
    /// Backing model for the room checkout and receipt screen. Every setter routes through
    /// FirePropertyChanged, which both notifies the bindings and keeps Disc, TotalAmount,
    /// FinalAmount, Balance, Refund and Payment in step with the amounts entered.
    /// </summary>
    public class RoomReceiptsData : INotifyPropertyChanged
    {
        #region Variable Declaration

        /// <summary>
        /// Owning view model. Only the Room branch of FirePropertyChanged reads it, for its edit
        /// flag and its reset calls, and it is dereferenced there directly.
        /// </summary>
        private RoomReceiptsViewModel _viewModel;
        /// <summary>
        /// Helper used here only by the constructor, to read the server date and time.
        /// </summary>
        private ListHelper lh;

        private DateTime date = DateTime.Now;
        private PartyMstData branch = new PartyMstData();
        private CommonMstData room = new CommonMstData();
        private CommonMstData roomType = new CommonMstData();
        private CommonMstData purpose = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private String address1 = String.Empty;
        private String address2 = String.Empty;
        private String city = String.Empty;
        private String pin = String.Empty;
        private String phone = String.Empty;
        private String mobile = String.Empty;
        private String comingFrom = String.Empty;
        private String stayingFor = String.Empty;
        private String name = String.Empty;
        private String email = String.Empty;
        private CommonMstData gender = new CommonMstData();
        private String lastName = String.Empty;
        private int singleOccupancy = 0;
        private String remarks = String.Empty;
        private DateTime checkOutDate = DateTime.Now;
        private int checkIndays = 0;
        private decimal totalAmount = 0;
        /// <summary>
        /// Amount received before checkout. GetTotalAmountAndPayment, the AdvancePaid branch and
        /// the no-party Cash and Card rules count it in Balance. The party rules for Cash, Card and
        /// PendingAmount leave it out.
        /// </summary>
        private decimal advancePaid = 0;
        private decimal balance = 0;
        private String checkInDate = String.Empty;
        private String checkInTime = String.Empty;
        /// <summary>
        /// Local time as "HH:mm" until the constructor replaces it with the server time.
        /// </summary>
        private string checkOutTime = string.Format("{0:HH:mm}", DateTime.Now);
        private string status = String.Empty;
        private string lastVNo = String.Empty;
        private int select = 0;
        private int grace = 0;
        /// <summary>
        /// Rent, rate and discount fields are read directly by the recompute and discount rules.
        /// Writing one of these fields instead of its property skips both the notification and any
        /// recalculation.
        /// </summary>
        private decimal roomRent = 0;
        private decimal discRate = 0;
        private decimal disc = 0;
        private decimal guestCharge = 0;
        private decimal servicesAmount = 0;
        private decimal payment = 0;
        private long checkinTransId = 0;
        private PartyMstData advanceAccount = new PartyMstData();
        private PartyMstData party = new PartyMstData();
        private PartyMstData cashAccount = new PartyMstData();
        private PartyMstData cardAccount = new PartyMstData();
        private decimal cash = 0;
        private decimal card = 0;
        private decimal refund = 0;
        private PartyMstData customerAccount = new PartyMstData();
        private CommonMstData priceList = new CommonMstData();
        private string rciVoucherNo = String.Empty;
        private PartyMstData incomeAccount = new PartyMstData();
        private PartyMstData rsIncomeAccount = new PartyMstData();
        private string receivableVNo = String.Empty;
        private int receivables = 0;
        private decimal stRate = 0;
        private decimal st = 0;
        private decimal vatRate = 0;
        private decimal vat = 0;
        private CommonMstData taxClass = new CommonMstData();
        private bool inclusive = false;
        /// <summary>
        /// Amount still owed by the selected party. The party rules measure cash and card against
        /// it, and GetTotalAmountAndPayment uses it only to decide whether Refund is written.
        /// </summary>
        private decimal pendingAmount = 0;
        /// <summary>
        /// Plain public fields. Assigning them raises no notification and runs no side effect.
        /// </summary>
        public long VATAccountId = 0;
        public long STAccountId = 0;
        private decimal luxuryTax = 0;
        private decimal luxuryTaxRate = 0;
        private decimal finalDisc = 0;
        private decimal finalDiscRate = 0;
        private DateTime intermediateDate = DateTime.Now;
        private string intermediateTime = String.Empty;
        private string rcoVoucherNo = String.Empty;
        private string nameForPrinting = String.Empty;
        private decimal amoutBeforeServices = 0;
        /// <summary>
        /// Room ids kept as plain public fields outside the notification path, so bindings are not
        /// told when they change.
        /// </summary>
        public long CurrentRoomId = 0;
        public long TransferRoomId = 0;
        private MstType roundoffType = new MstType();
        private decimal roundoff = 0;
        private decimal amountBeforeRoundoff = 0;
        private decimal amountDue = 0;
        private int cardChecked = 0;
        private decimal stPerDay = 0;
        private decimal totalAmountPerDay = 0;
        private decimal luxuryTaxPerDay = 0;
        private decimal finalDiscPerDay = 0;
        private decimal roomRentPerDay = 0;
        private decimal discPerDay = 0;
        private decimal guestChargePerDay = 0;
        /// <summary>
        /// Total after services. The no-party settlement and GetTotalAmountAndPayment compare
        /// advance, cash and card against this field.
        /// </summary>
        private decimal finalAmount = 0;
        private CommonMstData currency = new CommonMstData();
        private decimal complimentaryAmount = 0;
        private int extraPersons = 0;
        private int extraBeds = 0;
        private decimal epCharges = 0;
        private decimal ebCharges = 0;
        private string cardNo = String.Empty;
        private string gSTNumber = String.Empty;
        private decimal dayWiseRoomRent = 0;
        private int basicDays = 0;
        private int totalNumbers = 0;
        /// <summary>
        /// Starts with an empty handler, so raising the event needs no subscriber to be present.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        private int age = 0;
        public bool hitDisc = false;

        #endregion

        #region Intialize Declaration

        /// <summary>
        /// The server's date and time replace the local-clock values from the field initializers.
        /// Date, CheckOutDate and IntermediateDate therefore all start on the same server date.
        /// </summary>
        public RoomReceiptsData(RoomReceiptsViewModel viewModel)
        {
            _viewModel = viewModel;
            lh = new ListHelper();
            // The local name shadows the date field, which is why the assignments that follow use
            // this.
            var date = lh.GetServerDate();
            // Fields are written directly, so construction raises no PropertyChanged and runs none
            // of the side effects in FirePropertyChanged.
            this.date = date;
            this.checkOutDate = date;
            this.intermediateDate = date;
            // CheckOutTime takes the text the server helper returns, so its format follows that
            // call rather than the HH:mm initializer.
            this.checkOutTime = lh.GetServerTime();
        }

        #endregion

        #region NotifyPropertyChanged Declaration

        /// <summary>
        /// Central change hook for every setter. It raises PropertyChanged first and then runs the
        /// side effects for that name, so listeners see the new value before any dependent amount
        /// is recomputed. Setters called from inside re-enter this method, so one assignment can
        /// cascade through several handlers before it returns.
        /// </summary>
        public  void FirePropertyChanged(string propertyName)
        {
            // The event starts with an empty delegate that outside code cannot remove, so this
            // test does not skip the side effects below.
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and runs no side effect. Every setter in
                // this class passes a fixed, non-empty name.
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

              
                    // Null guard for lookup-bound objects. Assigning null first raises a
                    // notification carrying null. The replacement then assigns a new empty
                    // instance and notifies again, so bindings end on a non-null object. Room is
                    // not covered by this guard.
                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            // The replacement goes through the setter, so this method runs once
                            // more for "Branch" with a non-null value and stops at the check
                            // above. The other guarded names behave the same way.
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
                    else if (propertyName == "Purpose")
                    {
                        if (Purpose == null)
                        {
                            Purpose = new CommonMstData();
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
                        // On every customer change, GSTNumber is overwritten from the account's
                        // registration info, so a number typed earlier is replaced. When the
                        // account is set to null, the replacement re-enters this method. The
                        // lookup then runs once in that nested call and once more here.
                        if (CustomerAccount == null)
                        {
                            CustomerAccount = new PartyMstData();
                        }

                        if (CustomerAccount != null)
                        {
                            AccountRegistrationInfoData data = new MasterPropertiesHelper().GetMstRegistrationInfoDataByGivenId(CustomerAccount.BaseData.Id);

                            // Assigning through the property raises "GSTNumber". That name has no
                            // branch here, so the lookup causes no further cascade.
                            this.GSTNumber = data.GST;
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
                        // Choosing a room while not in edit mode wipes the screen, empties the
                        // checkout list and fetches a check-in voucher number. In edit mode the
                        // loaded values are kept.
                        if (Room != null)
                        {
                            if (!_viewModel._editMode)
                            {
                                _viewModel.ClearValues();
                                _viewModel._roomCheckOutDataSource.Clear();
                                _viewModel.GetCheckInVoucherNo();
                            }
                        }

                        // Totals are recomputed for any Room value, null included, on whatever
                        // amounts the reset and voucher lookup left behind.
                        this.GetTotalAmountAndPayment();
                    }
                    else if (propertyName == "DiscRate")
                    {
                        // The discount is a percentage of roomRent rounded to two decimals with
                        // Math.Round's default to-even rule. For example, rent 2500 at 12.5 gives
                        // 312.50, and rent 50 at 0.25 gives 0.125, which rounds to 0.12. Disc is
                        // recalculated only when DiscRate changes, so a later RoomRent change
                        // keeps the old Disc.
                        if (DiscRate != 0)
                        {                           
                                // Disc is set through its property, but "Disc" has no branch of
                                // its own. Writing it therefore changes no total until the
                                // recompute called below.
                                Disc = Math.Round((roomRent * discRate) / 100,2);
                           
                        }
                        else { Disc = 0; }

                        // The recompute runs after Disc is written so the total uses the new
                        // discount.
                        this.GetTotalAmountAndPayment();

                    }
                    else if (propertyName == "RoomRent" || propertyName == "GuestCharge" || propertyName == "ServicesAmount")
                    {
                        // For example, rent 3000 with Disc 300 and no other charges gives
                        // TotalAmount 2700. Raising GuestCharge to 200 re-runs the sum to 2900 and
                        // leaves Disc untouched.
                        GetTotalAmountAndPayment();                        
                    }
                    else if (propertyName.Equals("Cash"))
                    {
                        // With a party whose Id is above zero, settlement is measured against
                        // PendingAmount and AdvancePaid is not counted. For example, pending 1000,
                        // cash 700 and card 500 gives Refund 200, Balance 0 and Payment 1200.
                        if (this.Party != null && this.Party.BaseData.Id > 0)
                        {

                            // The fields already hold the new cash value, because each setter
                            // stores the value before it notifies.
                            if (this.card + this.cash > this.pendingAmount)
                            {
                                // Refund is written only when something is pending. With
                                // PendingAmount at zero or below, Refund keeps whatever value it
                                // had before.
                                if (pendingAmount > 0)
                                    this.Refund = this.card + this.cash - this.pendingAmount;
                                // For example, pending 0 with cash 300 sets Balance to 0 and
                                // leaves Refund at its old value, while Payment becomes 300.
                                this.Balance = 0;
                            }
                            else
                            {
                                // For example, pending 1000, cash 300 and card 200 give Balance
                                // 500 and clear Refund.
                                this.Balance = this.pendingAmount - this.cash - card;
                                this.Refund = 0;
                            }
                            // Payment is always cash plus card, whichever branch ran above.
                            this.Payment = this.cash + this.card;
                        }
                        else
                        {
                            // Without a party, advance, cash and card together are set against
                            // finalAmount, and Refund is left as it was. For example, final 1000,
                            // advance 500 and cash 300 gives Balance 200 and Payment 300.
                            if (AdvancePaid + Cash + Card > finalAmount)
                            {
                                // Overpaying sets Balance to 0, but this path records no Refund.
                                // Final 1000, advance 500 and cash 700 give Balance 0 and Payment
                                // 700.
                                Balance = 0;
                            }
                            else if (AdvancePaid + Cash + Card <= finalAmount)
                            {
                                // An exact match lands here. Advance 500 and cash 500 against
                                // final 1000 give Balance 0 by subtraction.
                                Balance = finalAmount - advancePaid - cash - card;
                            }

                            // Payment counts only the money taken at checkout; the advance is
                            // never part of it.
                            Payment = cash + card;
                        }
                    }
                    else if (propertyName.Equals("PendingAmount"))
                    {
                        // A new pending figure re-runs the party settlement so Balance, Refund and
                        // Payment follow it. Without a party this name has no effect.
                        if (this.Party != null && this.Party.BaseData.Id > 0)
                        {

                            // For example, cash 700 and card 0 with pending lowered from 1000 to
                            // 500 give Refund 200, Balance 0 and Payment 700.
                            if (this.card + this.cash > this.pendingAmount)
                            {
                                if (pendingAmount > 0)
                                    this.Refund = this.card + this.cash - this.pendingAmount;
                                this.Balance = 0;
                            }
                            else
                            {
                                this.Balance = this.pendingAmount - this.cash - card;
                                this.Refund = 0;
                            }
                            this.Payment = this.cash + this.card;
                        }
                    }
                    else if (propertyName.Equals("Card"))
                    {
                        // A Party whose Id is zero or below uses the finalAmount rules further
                        // down, just as in the Cash branch.
                        if (this.Party != null && this.Party.BaseData.Id > 0)
                        {
                            // With a party selected, the card amount is checked against
                            // PendingAmount. If card plus cash exceeds it while card alone does
                            // not, cash is cut down to cover only the difference. For example,
                            // pending 1000, cash 800 and card 400 sets Cash to 600. That
                            // assignment re-enters the Cash handler before this branch continues.
                            // When card equals PendingAmount while cash is above zero, no branch
                            // matches and only Payment is updated.
                            if (this.Card + this.Cash > this.PendingAmount && this.Card < this.PendingAmount)
                            {
                                // The re-entered Cash branch now finds card plus cash equal to
                                // pending. It writes Balance 0, Refund 0 and Payment equal to
                                // pending before control returns here.
                                this.Cash = this.pendingAmount - this.card;
                                // After the cut, card plus cash equals pending, so this Refund is
                                // zero whenever it is written. Pending 1000, card 400 and cash 600
                                // give 1000 - 1000 = 0.
                                if (pendingAmount > 0)
                                    this.Refund = this.card + this.cash - this.pendingAmount;
                                this.Balance = 0;
                            }
                            else if (this.Card > this.PendingAmount)
                            {
                                // Card alone already covers the pending sum, so cash is dropped to
                                // zero. For example, pending 1000 and card 1200 give Cash 0,
                                // Refund 200, Balance 0 and Payment 1200.
                                this.Balance = 0;
                                // Setting Cash re-enters the Cash branch, which writes Refund and
                                // Payment. This branch then repeats the Refund step with the same
                                // numbers.
                                this.Cash = 0;
                                if (pendingAmount > 0)
                                    this.Refund = this.card + this.cash - this.pendingAmount;
                            }
                            else if (this.Card + this.Cash <= this.PendingAmount)
                            {
                                // Reached only when both tests above fail. Card 300, cash 200 and
                                // pending 1000 give Balance 500 and Refund 0.
                                this.Balance = this.pendingAmount - this.cash - card;
                                this.Refund = 0;
                            }
                            // Runs after any cut to Cash above, so Payment reflects the reduced
                            // cash.
                            this.Payment = this.cash + this.card;
                        }
                        else 
                        {
                            // Without a party, the card is checked against finalAmount less
                            // AdvancePaid. For example, final 1000, advance 200, card 500 and cash
                            // 600 sets Cash to 300 and Balance to 0. Setting Cash re-enters the
                            // Cash handler, which writes Balance and Payment again.
                            if (AdvancePaid + Cash + Card > finalAmount && card < finalAmount - AdvancePaid) 
                            {
                                // Balance is zeroed before Cash changes. The Cash branch then
                                // recomputes it from the new cash and again arrives at 0.
                                Balance = 0;
                                // The new Cash makes advance plus cash plus card equal to
                                // finalAmount, so the re-entered Cash branch takes its subtraction
                                // path.
                                Cash = finalAmount - advancePaid - card;
                            }
                            else if (AdvancePaid + Cash + Card <= finalAmount)
                            {
                                // For example, final 1000, advance 200, card 300 and cash 100
                                // leave Balance 400.
                                Balance = finalAmount - advancePaid - cash - card;
                            }
                            else if (Card > finalAmount - AdvancePaid)
                            {
                                // Card alone exceeds what the advance leaves owing. For example,
                                // final 1000, advance 200 and card 900 give Cash 0, Balance 0 and
                                // Payment 900, and no Refund is computed on this path.
                                Balance = 0;
                                // Setting Cash to 0 re-enters the Cash branch, which again finds
                                // an overpayment and writes Balance 0 and Payment equal to card.
                                Cash = 0;
                            }
                            
                            // When card exactly equals finalAmount less AdvancePaid while cash is
                            // above zero, none of the three branches match and only Payment is
                            // rewritten. Final 1000, advance 200, card 800 and cash 100 keep Cash
                            // at 100 and give Payment 900.
                            Payment = cash + card;
                        }
                    }
                    else if (propertyName.Equals("AdvancePaid"))
                    {
                        // Refund is cleared only when advance plus payments do not exceed
                        // finalAmount. When they do exceed it, an earlier Refund value stays.
                        if (AdvancePaid + Cash + Card > finalAmount)
                        {
                            // For example, final 1000, cash 300 and advance raised to 800 give
                            // Balance 0 and Payment 300, with Refund left as it was.
                            Balance = 0;
                        }
                        else if (AdvancePaid + Cash + Card <= finalAmount) 
                        {
                            // This branch does not test Party, so the advance is set against
                            // finalAmount even when a party is selected. Final 3000, cash 500 and
                            // advance 2000 give Balance 500 and Refund 0.
                            Balance = finalAmount - advancePaid - cash - card;
                            Refund = 0;
                        }

                        // Payment stays cash plus card, so raising the advance never changes it.
                        Payment = cash + card;
                    }
                }
               
                }
            }


        /// <summary>
        /// Rebuilds TotalAmount and FinalAmount from the stored charge fields, then derives
        /// Balance, Refund and Payment from them. For example, RoomRent 3000, Disc 300, GuestCharge
        /// 200, ServicesAmount 100 and all other charges zero give TotalAmount 2900 and FinalAmount
        /// 3000. With advance 1000 and cash 500 that leaves Balance 1500 and Payment 500.
        /// </summary>
        private void GetTotalAmountAndPayment()
        {
            // ST, LuxuryTax, ComplimentaryAmount, EPCharges, EBCharges and FinalDisc enter the
            // total only here. Changing them triggers no recompute, so they take effect the next
            // time RoomRent, GuestCharge, ServicesAmount, DiscRate or Room changes. VAT is not
            // part of this sum.
            this.TotalAmount = this.RoomRent - this.Disc + this.GuestCharge + this.st + this.luxuryTax + this.complimentaryAmount + this.epCharges + this.ebCharges - this.finalDisc;
            // Services are added after TotalAmount is set, so TotalAmount never includes them and
            // FinalAmount always does.
            this.FinalAmount = this.totalAmount + this.servicesAmount;

            // The comparison reads the finalAmount field, which was just written above, so the
            // order of these steps matters.
            if (AdvancePaid + Cash + Card > finalAmount)
            {
                // For example, final 3000 with advance 2000, cash 1500 and pending 500 gives
                // Balance 0 and Refund 500. With pending 0, Refund keeps its old value.
                Balance = 0;
                // Refund is set only while PendingAmount is positive. Otherwise payments above
                // finalAmount zero the Balance but leave Refund at its previous value.
                if (pendingAmount > 0)
                    Refund = advancePaid + cash + card - finalAmount;
            }
            else if (AdvancePaid + Cash + Card <= finalAmount)
            {
                // Neither this branch nor the one above looks at Party. After a recompute, Balance
                // is therefore measured against finalAmount even when a party is selected, until
                // the next Cash, Card or PendingAmount change re-runs the party rules.
                Balance = finalAmount - advancePaid - cash - card;
                Refund = 0;
            }

            // TotalAmount, FinalAmount, Balance, Refund and Payment have no branches in
            // FirePropertyChanged. The writes in this method only notify and never call the method
            // again.
            Payment = cash + card;
        }

        #endregion

        #region Properties Declaration

        /// <summary>
        /// Auto-properties with no notification: bindings are not told when code assigns
        /// VoucherSeries, VoucherNo or VoucherSeriesNo.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }
        /// <summary>
        /// Date notifies only its own name, and nothing else in this class is recalculated from it.
        /// </summary>
        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        public int TotalNumbers
        {
            get { return totalNumbers; }
            set
            {
                totalNumbers = value;
                FirePropertyChanged("TotalNumbers");
            }
        }

        /// <summary>
        /// Fixed "yyyy-MM-dd" text with no notification of its own, so a binding to it does not
        /// refresh when only "Date" is raised.
        /// </summary>
        public string DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Day-first counterpart of DateAsString, under the same refresh rule.
        /// </summary>
        public string DateAsddMMyyyy
        {
            get { return date.ToString("dd-MM-yyyy"); }
        }

        /// <summary>
        /// After any assignment Branch is not left null, because the guard swaps in an empty
        /// PartyMstData. Code that reads Branch here needs no null check.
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
        /// Strings get no null guard, so a null name is stored as null, unlike the lookup objects.
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                FirePropertyChanged("Name");
            }
        }

        public string Status
        {
            get { return status; }
            set
            {
                status = value;
                FirePropertyChanged("Status");
            }
        }

        /// <summary>
        /// Held as text, unlike CheckOutDate, and never parsed or compared with it in this class.
        /// </summary>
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
        /// Setting it recalculates nothing here, so stay length and charges are not derived from
        /// the checkout date in this class.
        /// </summary>
        public DateTime CheckOutDate
        {
            get { return checkOutDate; }
            set
            {
                checkOutDate = value;
                FirePropertyChanged("CheckOutDate");
            }
        }

        /// <summary>
        /// Same rule as DateAsString: raising "CheckOutDate" does not refresh this text.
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
                FirePropertyChanged("Mobile");
            }
        }

        /// <summary>
        /// The only lookup property with no null guard, so null stays null. Any assignment, even of
        /// the same room, recomputes totals. Outside edit mode, a non-null room also resets the
        /// screen through the view model.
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
        /// The day count is stored only; rent is not multiplied by it in this class.
        /// </summary>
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
        /// Overwritten by every recompute, so a value assigned directly lasts only until RoomRent,
        /// GuestCharge, ServicesAmount, DiscRate or Room next changes.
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
        /// For example, rent raised from 2000 to 2500 with DiscRate 10 leaves Disc at 200, so
        /// TotalAmount becomes 2300.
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
        /// A direct write raises only "Disc". The new discount reaches TotalAmount at the next
        /// recompute, and a later DiscRate change overwrites it.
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

        /// <summary>
        /// A value of 10 means ten percent, so rent 2000 gives Disc 200.
        /// </summary>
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

        public decimal ServicesAmount
        {
            get { return servicesAmount; }
            set
            {
                servicesAmount = value;
                FirePropertyChanged("ServicesAmount");
            }
        }

        /// <summary>
        /// Setting it runs the AdvancePaid branch, which ignores Party. Cash and Card, by contrast,
        /// ignore the advance once a party is selected.
        /// </summary>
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
        /// Derived value. Each settlement path rewrites it as cash plus card, so a direct
        /// assignment is replaced on the next Cash, Card, PendingAmount, AdvancePaid or total
        /// change.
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
        /// Derived like Payment. Whether it is measured against PendingAmount or finalAmount
        /// depends on which path ran last.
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

        /// <summary>
        /// Stored and notified only; RoomRent is not derived from it in this class.
        /// </summary>
        public decimal DayWiseRoomRent
        {
            get { return dayWiseRoomRent; }
            set
            {
                dayWiseRoomRent = value;
                FirePropertyChanged("DayWiseRoomRent");
            }
        }

        /// <summary>
        /// Stored and notified only; no amount is computed from it here.
        /// </summary>
        public int BasicDays
        {
            get { return basicDays; }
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

        /// <summary>
        /// Added to, not subtracted from, TotalAmount at the next recompute. Changing it alone does
        /// not update the total.
        /// </summary>
        public decimal ComplimentaryAmount
        {
            get { return complimentaryAmount; }
            set
            {
                complimentaryAmount = value;
                FirePropertyChanged("ComplimentaryAmount");
            }
        }

        /// <summary>
        /// Counts of extra persons and beds are not multiplied into EPCharges or EBCharges in this
        /// class; those amounts are set separately.
        /// </summary>
        public int ExtraPersons
        {
            get { return extraPersons; }
            set
            {
                extraPersons = value;
                FirePropertyChanged("ExtraPersons");
            }
        }

        public int ExtraBeds
        {
            get { return extraBeds; }
            set
            {
                extraBeds = value;
                FirePropertyChanged("ExtraBeds");
            }
        }

        /// <summary>
        /// Added into TotalAmount at the next recompute, not when EPCharges itself changes.
        /// EBCharges behaves the same way.
        /// </summary>
        public decimal EPCharges
        {
            get { return epCharges; }
            set
            {
                epCharges = value;
                FirePropertyChanged("EPCharges");
            }
        }

        public decimal EBCharges
        {
            get { return ebCharges; }
            set
            {
                ebCharges = value;
                FirePropertyChanged("EBCharges");
            }
        }

        /// <summary>
        /// Guarded against null like the other lookup objects, and plays no part in the amounts
        /// here.
        /// </summary>
        public CommonMstData Currency
        {
            get { return currency; }
            set
            {
                currency = value;
                FirePropertyChanged("Currency");
            }
        }

        /// <summary>
        /// Written by GetTotalAmountAndPayment as TotalAmount plus ServicesAmount. A direct write
        /// does not re-run Balance or Refund, but when no party is selected the next Cash, Card or
        /// AdvancePaid change compares against it.
        /// </summary>
        public decimal FinalAmount
        {
            get { return finalAmount; }
            set
            {
                finalAmount = value;
                FirePropertyChanged("FinalAmount");
            }
        }

        /// <summary>
        /// The per-day figures from here to STPerDay are stored and notified only. None of them is
        /// computed from the totals or fed into them in this class.
        /// </summary>
        public decimal TotalAmountPerDay
        {
            get { return totalAmountPerDay; }
            set
            {
                totalAmountPerDay = value;
                FirePropertyChanged("TotalAmountPerDay");
            }
        }

        public decimal LuxuryTaxPerDay
        {
            get { return luxuryTaxPerDay; }
            set
            {
                luxuryTaxPerDay = value;
                FirePropertyChanged("LuxuryTaxPerDay");
            }
        }

        public decimal DiscPerDay
        {
            get { return discPerDay; }
            set
            {
                discPerDay = value;
                FirePropertyChanged("DiscPerDay");
            }
        }

        public decimal GuestChargePerDay
        {
            get { return guestChargePerDay; }
            set
            {
                guestChargePerDay = value;
                FirePropertyChanged("GuestChargePerDay");
            }
        }

        public decimal FinalDiscPerDay
        {
            get { return finalDiscPerDay; }
            set
            {
                finalDiscPerDay = value;
                FirePropertyChanged("FinalDiscPerDay");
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

        public decimal STPerDay
        {
            get { return stPerDay; }
            set
            {
                stPerDay = value;
                FirePropertyChanged("STPerDay");
            }
        }

        /// <summary>
        /// Stored as an int; the Card settlement does not read it.
        /// </summary>
        public int CardChecked
        {
            get { return cardChecked; }
            set
            {
                cardChecked = value;
                FirePropertyChanged("CardChecked");
            }
        }

        /// <summary>
        /// Not set by any calculation here and not compared against payments.
        /// </summary>
        public decimal AmountDue
        {
            get { return amountDue; }
            set
            {
                amountDue = value;
                FirePropertyChanged("AmountDue");
            }
        }

        /// <summary>
        /// MstType has no null guard, so null assigned here stays null.
        /// </summary>
        public MstType RoundoffType
        {
            get { return roundoffType; }
            set
            {
                roundoffType = value;
                FirePropertyChanged("RoundoffType");
            }
        }

        /// <summary>
        /// Neither Roundoff nor AmountBeforeRoundoff enters FinalAmount in this class, so rounding
        /// does not change Balance or Refund here.
        /// </summary>
        public decimal Roundoff
        {
            get { return roundoff; }
            set
            {
                roundoff = value;
                FirePropertyChanged("Roundoff");
            }
        }

        public decimal AmountBeforeRoundoff
        {
            get { return amountBeforeRoundoff; }
            set
            {
                amountBeforeRoundoff = value;
                FirePropertyChanged("AmountBeforeRoundoff");
            }
        }

        /// <summary>
        /// Not filled by the recompute. TotalAmount is the figure the recompute produces before
        /// services are added.
        /// </summary>
        public decimal AmoutBeforeServices
        {
            get { return amoutBeforeServices; }
            set
            {
                amoutBeforeServices = value;
                FirePropertyChanged("AmoutBeforeServices");
            }
        }

        /// <summary>
        /// Kept apart from Name; neither value is copied into the other here.
        /// </summary>
        public string NameForPrinting
        {
            get { return nameForPrinting; }
            set
            {
                nameForPrinting = value;
                FirePropertyChanged("NameForPrinting");
            }
        }

        public string RCOVoucherNo
        {
            get { return rcoVoucherNo; }
            set
            {
                rcoVoucherNo = value;
                FirePropertyChanged("RCOVoucherNo");
            }
        }

        /// <summary>
        /// Setting it has no side effect here.
        /// </summary>
        public DateTime IntermediateDate
        {
            get { return intermediateDate; }
            set
            {
                intermediateDate = value;
                FirePropertyChanged("IntermediateDate");
            }
        }

        /// <summary>
        /// Starts empty, unlike CheckOutTime, which the constructor fills from the server.
        /// </summary>
        public string IntermediateTime
        {
            get { return intermediateTime; }
            set
            {
                intermediateTime = value;
                FirePropertyChanged("IntermediateTime");
            }
        }

        /// <summary>
        /// Subtracted from TotalAmount at the next recompute. No rate handler writes it, so
        /// FinalDiscRate is never turned into this amount here.
        /// </summary>
        public decimal FinalDisc
        {
            get { return finalDisc; }
            set
            {
                finalDisc = value;
                FirePropertyChanged("FinalDisc");
            }
        }

        public decimal FinalDiscRate
        {
            get { return finalDiscRate; }
            set
            {
                finalDiscRate = value;
                FirePropertyChanged("FinalDiscRate");
            }
        }

        /// <summary>
        /// The rate is stored only. LuxuryTax is set separately as an amount and added to
        /// TotalAmount at the next recompute.
        /// </summary>
        public decimal LuxuryTaxRate
        {
            get { return luxuryTaxRate; }
            set
            {
                luxuryTaxRate = value;
                FirePropertyChanged("LuxuryTaxRate");
            }
        }

        public decimal LuxuryTax
        {
            get { return luxuryTax; }
            set
            {
                luxuryTax = value;
                FirePropertyChanged("LuxuryTax");
            }
        }

        public int Age
        {
            get { return age; }
            set
            {
                age = value;
                FirePropertyChanged("Age");
            }
        }

        /// <summary>
        /// Stored as an int only; it does not change RoomRent here.
        /// </summary>
        public int SingleOccupancy
        {
            get { return singleOccupancy; }
            set
            {
                singleOccupancy = value;
                FirePropertyChanged("SingleOccupancy");
            }
        }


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

        /// <summary>
        /// Contact fields from here to StayingFor are stored and notified only.
        /// </summary>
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

        /// <summary>
        /// A change re-runs the party settlement only when Party has an Id above zero. It also
        /// decides whether GetTotalAmountAndPayment writes Refund.
        /// </summary>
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
        /// Changing the party re-runs no settlement. Balance, Refund and Payment keep the figures
        /// from the previous mode until Cash, Card or PendingAmount next changes.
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

        /// <summary>
        /// Stored only; the recompute does not switch between inclusive and exclusive tax with it.
        /// </summary>
        public bool Inclusive
        {
            get { return inclusive; }
            set
            {
                inclusive = value;
                FirePropertyChanged("Inclusive");
            }
        }

        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set
            {
                taxClass = value;
                FirePropertyChanged("TaxClass");
            }
        }

        public decimal VAT
        {
            get { return vat; }
            set
            {
                vat = value;
                FirePropertyChanged("VAT");
            }
        }

        /// <summary>
        /// The rate is stored only; VAT is not derived from it in this class.
        /// </summary>
        public decimal VATRate
        {
            get { return vatRate; }
            set
            {
                vatRate = value;
                FirePropertyChanged("VATRate");
            }
        }

        /// <summary>
        /// Added into TotalAmount at the next recompute. STRate is not turned into ST here.
        /// </summary>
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

        /// <summary>
        /// Each assignment triggers a registration lookup that overwrites GSTNumber, even when the
        /// same account is assigned again.
        /// </summary>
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
            get { return cashAccount; }
            set
            {
                cashAccount = value;
                FirePropertyChanged("CashAccount");
            }
        }

        public PartyMstData CardAccount
        {
            get { return cardAccount; }
            set
            {
                cardAccount = value;
                FirePropertyChanged("CardAccount");
            }
        }

        /// <summary>
        /// Setting Cash runs the Cash settlement. The Card branch also writes Cash when card plus
        /// cash would overpay.
        /// </summary>
        public decimal Cash
        {
            get { return cash; }
            set
            {
                cash = value;
                FirePropertyChanged("Cash");
            }
        }

        /// <summary>
        /// Setting Card may rewrite Cash in the same call, so a control bound to Cash can change
        /// when only Card was entered.
        /// </summary>
        public decimal Card
        {
            get { return card; }
            set
            {
                card = value;
                FirePropertyChanged("Card");
            }
        }

        /// <summary>
        /// Only the party paths and GetTotalAmountAndPayment (with PendingAmount above zero)
        /// compute a refund amount. The AdvancePaid branch only clears it, and the no-party Cash
        /// and Card paths never write it.
        /// </summary>
        public decimal Refund
        {
            get { return refund; }
            set
            {
                refund = value;
                FirePropertyChanged("Refund");
            }
        }

        public PartyMstData AdvanceAccount
        {
            get { return advanceAccount; }
            set
            {
                advanceAccount = value;
                FirePropertyChanged("AdvanceAccount");
            }
        }

        public long CheckinTransId
        {
            get { return checkinTransId; }
            set
            {
                checkinTransId = value;
                FirePropertyChanged("CheckinTransId");
            }
        }

        /// <summary>
        /// Stored only; no grace period is applied to the charges in this class.
        /// </summary>
        public int Grace
        {
            get { return grace; }
            set
            {
                grace = value;
                FirePropertyChanged("Grace");
            }
        }

        /// <summary>
        /// Text, like CheckOutTime; the two times are not compared here.
        /// </summary>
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

        /// <summary>
        /// Guarded against null, unlike Room itself.
        /// </summary>
        public CommonMstData RoomType
        {
            get { return roomType; }
            set
            {
                roomType = value;
                FirePropertyChanged("RoomType");
            }
        }

        public string CardNo
        {
            get { return cardNo; }
            set
            {
                cardNo = value;
                FirePropertyChanged("CardNo");
            }
        }

        /// <summary>
        /// Replaced whenever CustomerAccount is assigned, so a value entered here lasts only until
        /// the next customer change.
        /// </summary>
        public string GSTNumber
        {
            get { return gSTNumber; }
            set
            {
                gSTNumber = value;
                FirePropertyChanged("GSTNumber");
            }
        }

        #endregion
    }

}
