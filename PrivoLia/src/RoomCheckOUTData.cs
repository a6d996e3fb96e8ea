/*
 * Holds the editable fields of one room check-out entry and keeps its billing figures in step with
 * each other. Each notifying setter stores its value and calls FirePropertyChanged, which raises
 * PropertyChanged and then, by property name, either puts an empty object back in place of a null
 * lookup or recomputes the figures that depend on it. Setting Room rebuilds AmountBeforeRoundoff.
 * That is rounded into TotalAmount and Roundoff, TotalAmount gives AmountDue, and AmountDue,
 * outside edit-mode filling, splits the payment between Card and Cash, which then sets Payment,
 * Refund and Balance. Some branches read or write the owning RoomCheckOUTViewModel: its menu id,
 * its edit-mode flag and its two check-out row collections.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;
using System.Linq;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    /// <summary>
    /// Implements INotifyPropertyChanged by hand and recomputes derived figures inside the
    /// notification method itself. One assignment through a property can therefore set off a chain
    /// of further assignments and notifications within the same call.
    /// </summary>
    public class RoomCheckOUTData : INotifyPropertyChanged
    {
        /// <summary>
        /// Used only by the constructor to read the server's date and time.
        /// </summary>
        ListHelper lh;
        /// <summary>
        /// Owning view model. Branches read its menu id and edit-mode flag and write into its
        /// check-out rows, so it must be non-null before any setter whose branch reads it runs.
        /// </summary>
        RoomCheckOUTViewModel _viewModel;
        /// <summary>
        /// Starts with an empty handler and is never reset in this class, so the null test in
        /// FirePropertyChanged always passes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Field initializers run before this body, so the DateTime.Now values they set are
        /// replaced here by the server's date and time. The backing fields are written directly, so
        /// no notification is raised and the CheckOutDate and CheckOutTime branches do not copy
        /// anything into the view model's rows at construction.
        /// </summary>
        public RoomCheckOUTData(RoomCheckOUTViewModel viewModel)
        {
            _viewModel = viewModel;
            lh = new ListHelper();
            // One server date is read once and shared, so Date, CheckOutDate and IntermediateDate
            // start out equal.
            DateTime _current = lh.GetServerDate();
            _date = _current;
            _checkOutDate = _current;
            _intermediateDate = _current;
            _checkOutTime = lh.GetServerTime();
        }
        /// <summary>
        /// Raises PropertyChanged for the given name, then runs the one reaction whose name matches
        /// exactly and case-sensitively; a null or empty name raises nothing. Names with no branch
        /// only raise the event. Reactions assign through properties, so this method re-enters
        /// itself, and listeners are told of each intermediate value along the chain.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {

            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event is raised before the reaction, so a listener sees the new value
                    // while the figures derived from it still hold their old values.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Each null-guard branch turns an assigned null into a fresh empty object. The
                    // nested set raises the same name a second time with a non-null value, so that
                    // inner call stops. Once the outer call returns, these properties never read
                    // as null.
                    if (propertyName == "Branch") { if (Branch == null) { Branch = new PartyMstData(); } }
                    else if (propertyName == "RoomType") { if (RoomType == null) { RoomType = new CommonMstData(); } }
                    else if (propertyName == "Currency") { if (Currency == null) { Currency = new CommonMstData(); } }
                    else if (propertyName == "TaxClass") { if (TaxClass == null) { TaxClass = new CommonMstData(); } }
                    else if (propertyName == "Purpose") { if (Purpose == null) { Purpose = new CommonMstData(); } }
                    else if (propertyName == "Party") { if (Party == null) { Party = new PartyMstData(); } }
                    else if (propertyName == "Executive") { if (Executive == null) { Executive = new CommonMstData(); } }
                    else if (propertyName == "IdProof") { if (IdProof == null) { IdProof = new CommonMstData(); } }
                    else if (propertyName == "Gender")
                    {
                        if (Gender == null) { Gender = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("Charges") || propertyName.Equals("Deductions"))
                    {
                        // Charges and Deductions are applied after AmountBeforeRoundoff, so
                        // changing either re-rounds the total without rebuilding the room figures.
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName == "AdvanceAccount") { if (AdvanceAccount == null) { AdvanceAccount = new PartyMstData(); } }
                    else if (propertyName == "CashAccount") { if (CashAccount == null) { CashAccount = new PartyMstData(); } }
                    else if (propertyName == "CardAccount") { if (CardAccount == null) { CardAccount = new PartyMstData(); } }
                    else if (propertyName == "IncomeAccount") { if (IncomeAccount == null) { IncomeAccount = new PartyMstData(); } }
                    else if (propertyName == "RSIncomeAccount") { if (RSIncomeAccount == null) { RSIncomeAccount = new PartyMstData(); } }
                    else if (propertyName == "CustomerAccount")
                    {
                        // After the guard the account is non-null, so the registration lookup
                        // always runs, even for a freshly created empty account. When null was
                        // assigned, the lookup runs twice: once in the nested call and once here.
                        if (CustomerAccount == null) { CustomerAccount = new PartyMstData(); }
                        if (CustomerAccount != null)
                        {
                            AccountRegistrationInfoData sc =
                            new MasterPropertiesHelper().GetMstRegistrationInfoDataByGivenId(CustomerAccount.BaseData.Id);
                            // Copies the registration's GST value, so GSTNumber follows whichever
                            // customer account was set last; this set raises its own notification.
                            GSTNumber = sc.GST;
                        }
                    }
                    else if (propertyName == "PriceList") { if (PriceList == null) { PriceList = new CommonMstData(); } }
                    else if (propertyName == "Room")
                    {
                        // When Inclusive is true, ST, VAT and LuxuryTax are added into the amount
                        // before services; otherwise they are left out. Example: RoomRent 2000,
                        // Disc 200, GuestCharge 300 and FinalDisc 100 give 2000 when not
                        // inclusive; adding ST 100, VAT 50 and LuxuryTax 50 gives 2200 when
                        // inclusive. The inputs are read as they stand, and this sum is rebuilt
                        // only when Room is raised, not when one of its inputs changes.
                        if (Room == null) { Room = new CommonMstData(); }
                        if (Inclusive)
                            AmoutBeforeServices = (RoomRent - Disc) + GuestCharge + ST + VAT + LuxuryTax - FinalDisc;
                        else
                            AmoutBeforeServices = (RoomRent - Disc) + GuestCharge - FinalDisc;
                        // Setting AmountBeforeRoundoff re-enters this method, which rounds the
                        // total and so drives TotalAmount, AmountDue and the Cash and Card split
                        // in turn. Example: 2000 plus a ServicesAmount of 450 gives 2450.
                        AmountBeforeRoundoff = AmoutBeforeServices + ServicesAmount;
                    }
                    else if (propertyName.Equals("AmountBeforeRoundoff") || propertyName.Equals("RoundoffType"))
                    {
                        // The guard runs before the calculation so that Name is not read from a
                        // null RoundoffType. After a null assignment, the calculation runs once in
                        // the nested call and once more here.
                        if (RoundoffType == null) { RoundoffType = new MstType(); }
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("TotalAmount"))
                    {
                        // Under the RESTAURANTORDERMODIFY menu item, AmountDue is left as it is,
                        // so a new total does not reach the amount due or the payment split.
                        if (!_viewModel._menuItemId.Equals(Convert.ToInt32(MenuItemId.RESTAURANTORDERMODIFY)))
                        {
                            // AmountDue = TotalAmount - LastDisc - AdvancePaid - TotalReceipts.
                            // Example: 5000 - 0 - 1000 - 500 = 3500. A change to AdvancePaid alone
                            // does not recompute it.
                            AmountDue = TotalAmount - LastDisc - AdvancePaid - TotalReceipts;
                        }
                    }
                    else if (propertyName.Equals("AmountDue"))
                    {
                        // While the view model's _isEditModeFilling flag is set, a new AmountDue
                        // leaves Cash and Card exactly as they are.
                        if (!_viewModel._isEditModeFilling)
                        {
                            if (AmountDue > 0)
                            {
                                // With an advance, only AmountDue minus AdvanceAmt remains to be
                                // paid, so that difference is what the card may cover. Example:
                                // AmountDue 3500 and AdvanceAmt 500 leave 3000; with CardChecked
                                // 1, Card becomes 3000, and the Card branch then sets Cash to 0.
                                if (AdvanceAmt > 0)
                                {
                                    if (CardChecked == 1)
                                    {
                                        Card = AmountDue - AdvanceAmt;
                                    }
                                    else
                                    {
                                        // The cash and card backing fields are read directly and
                                        // hold the same values as the properties. When cash alone
                                        // covers the remainder, the card part is cleared.
                                        // Otherwise Card is assigned its own current value, which
                                        // still raises Card so that Cash is recomputed against the
                                        // new amount due. Example: a remainder of 3000 with cash
                                        // 1000 and card 500 gives Cash 2500.
                                        if (cash >= AmountDue - AdvanceAmt) { Card = 0; }
                                        else
                                        { Card = card; }
                                    }
                                }
                                else
                                {
                                    if (CardChecked == 1)
                                    {
                                        Card = AmountDue;
                                    }
                                    else
                                    {
                                        // Without an advance the same rule is tested against the
                                        // whole AmountDue. The card is re-raised only when
                                        // CreditBill is 0; otherwise, with cash short of the due,
                                        // Card and Cash keep their values.
                                        if (cash >= AmountDue) { Card = 0; }
                                        else { if (CreditBill == 0) Card = card; }
                                    }
                                }
                            }
                            else
                            {
                                // A due of zero or less clears both parts. Card = 0 already sets
                                // Cash to 0 through the Card branch. The next line sets it again
                                // and so raises Cash a second time, which recomputes Payment,
                                // Refund and Balance.
                                Card = 0;
                                Cash = 0;
                            }
                        }
                    }
                    else if (propertyName.Equals("LastDisc"))
                    {
                        // LastDisc is taken off here without the menu check. The TotalAmount
                        // and TotalReceipts branches take it off as well.
                        AmountDue = TotalAmount - LastDisc - AdvancePaid - TotalReceipts;
                    }
                    else if (propertyName.Equals("Cash"))
                    {
                        // Payment is the sum of both parts. Refund and Balance split the
                        // difference against what remains due: at most one of them is non-zero,
                        // and both are 0 when the payment matches exactly.
                        Payment = Cash + Card;
                        if (AdvanceAmt > 0)
                        {
                            // Example: AmountDue 3500, AdvanceAmt 500, Cash 2000 and Card 1500
                            // give Payment 3500 against 3000 still due, so Refund is 500 and
                            // Balance is 0.
                            if (Payment > AmountDue - AdvanceAmt)
                            {
                                Refund = Payment - (AmountDue - AdvanceAmt);
                            }
                            else { Refund = 0; }
                            if (AmountDue - AdvanceAmt > Payment)
                            {
                                Balance = (AmountDue - AdvanceAmt) - Payment;
                            }
                            else { Balance = 0; }
                        }
                        else
                        {
                            // Without an advance the whole AmountDue is compared. Example:
                            // AmountDue 3500 and Payment 3000 give Balance 500 and Refund 0.
                            if (Payment > AmountDue)
                            {
                                Refund = Payment - AmountDue;
                            }
                            else { Refund = 0; }
                            if (AmountDue > Payment)
                            {
                                Balance = AmountDue - Payment;
                            }
                            else { Balance = 0; }
                        }
                    }
                    // This if starts a second chain. Each name matches at most one branch across
                    // both chains, so the result is the same as a single chain. Here the card
                    // amount decides the cash amount, the reverse of the AmountDue branch.
                    if (propertyName.Equals("Card"))
                    {
                        // With a positive card, the three tests run in order and the last one
                        // wins. Cash covers whatever the card leaves of the remaining due, and a
                        // card above TotalAmount also forces cash to 0. Example: a remaining due
                        // of 3000 with Card 1000 gives Cash 2000; Card 3000 gives Cash 0.
                        if (Card > 0)
                        {
                            if (AdvanceAmt > 0)
                            {
                                if (Card >= AmountDue - AdvanceAmt) { Cash = 0; }
                                if (Card < AmountDue - AdvanceAmt) { Cash = (AmountDue - AdvanceAmt) - Card; }
                                if (Card > TotalAmount) { Cash = 0; }
                            }
                            else
                            {
                                // Without an advance, the card is measured against the whole
                                // AmountDue using the same three tests.
                                if (Card >= AmountDue) { Cash = 0; }
                                if (Card < AmountDue) { Cash = AmountDue - Card; }
                                if (Card > TotalAmount) { Cash = 0; }
                            }
                        }
                        else if (Card == 0)
                        {
                            // A card of 0 puts the whole remaining due on cash, never below 0. A
                            // negative card matches neither branch and leaves Cash unchanged.
                            if (AdvanceAmt > 0)
                            {
                                if ((AmountDue - AdvanceAmt) > 0) { Cash = (AmountDue - AdvanceAmt); }
                                else { Cash = 0; }
                            }
                            else
                            {
                                if (AmountDue > 0) { Cash = AmountDue; }
                                else { Cash = 0; }
                            }
                        }
                    }
                    else if (propertyName.Equals("CardChecked"))
                    {
                        // CardChecked 1 moves the whole remaining due onto the card, but only when
                        // that due is positive; otherwise Card keeps its value. Any other value
                        // clears the card, and the Card branch then moves the full remaining due
                        // onto cash.
                        if (CardChecked == 1)
                        {
                            if (AdvanceAmt > 0)
                            {
                                if ((AmountDue - AdvanceAmt) > 0) { Card = AmountDue - AdvanceAmt; }
                            }
                            else
                            {
                                if (AmountDue > 0) { Card = AmountDue; }
                            }
                        }
                        else
                        {
                            Card = 0;
                        }
                    }
                    else if (propertyName == "CheckOutDate")
                    {
                        // The new date is written as a short date string, formatted in the current
                        // culture, into every row of each non-empty check-out collection. Select
                        // followed by ToList is used only to run the assignment for each row;
                        // without ToList, the lazy Select would never run the lambda.
                        if (_viewModel._roomCheckOutDataSource != null && _viewModel._roomCheckOutDataSource.Count > 0)
                            _viewModel._roomCheckOutDataSource.Select(x => x.CheckOutDate = CheckOutDate.ToShortDateString()).ToList();
                        if (_viewModel._roomCheckOutModifyDataSource != null && _viewModel._roomCheckOutModifyDataSource.Count > 0)
                            _viewModel._roomCheckOutModifyDataSource.Select(x => x.CheckOutDate = CheckOutDate.ToShortDateString()).ToList();
                    }
                    else if (propertyName == "CheckOutTime")
                    {
                        // Copies the CheckOutTime string into every row of both collections, in
                        // the same way as the date branch.
                        if (_viewModel._roomCheckOutDataSource != null && _viewModel._roomCheckOutDataSource.Count > 0)
                            _viewModel._roomCheckOutDataSource.Select(x => x.CheckOutTime = CheckOutTime).ToList();
                        if (_viewModel._roomCheckOutModifyDataSource != null && _viewModel._roomCheckOutModifyDataSource.Count > 0)
                            _viewModel._roomCheckOutModifyDataSource.Select(x => x.CheckOutTime = CheckOutTime).ToList();
                    }
                    else if (propertyName == "IsETWCO")
                    {
                        // The view model recomputes every time IsETWCO is set, including when it
                        // is set to its current value.
                        _viewModel.GetDaysByDateDiffAndTimeDiffForBody();
                    }
                    else if (propertyName.Equals("TotalReceipts"))
                    {
                        // Uses the same formula and menu check as the TotalAmount branch, so a new
                        // receipts total changes AmountDue and then reallocates Cash and Card.
                        // Example: TotalAmount 5000, LastDisc 0, AdvancePaid 1000 and
                        // TotalReceipts raised from 500 to 1500 drop AmountDue from 3500 to 2500.
                        if (!_viewModel._menuItemId.Equals(Convert.ToInt32(MenuItemId.RESTAURANTORDERMODIFY)))
                        {
                            AmountDue = TotalAmount - LastDisc - AdvancePaid - TotalReceipts;
                        }
                    }
                    else if (propertyName == "TotalAdvance")
                    {
                        // BalanceAdvance is what remains of TotalAdvance after
                        // ReservationAdvancePaid, and a change to either input recomputes it.
                        // Example: 5000 and 2000 give 3000; a reservation amount above the total
                        // gives a negative result.
                        BalanceAdvance = TotalAdvance - ReservationAdvancePaid;
                    }
                    else if (propertyName == "ReservationAdvancePaid")
                    {
                        BalanceAdvance = TotalAdvance - ReservationAdvancePaid;
                    }

                }
            }
        }
        /// <summary>
        /// Rounds AmountBeforeRoundoff plus Charges minus Deductions to a whole number, using the
        /// rule named in RoundoffType.Name with an exact, case-sensitive match. TotalAmount is set
        /// before Roundoff, so the AmountDue and payment cascade has already run by the time
        /// Roundoff is stored. Roundoff is TotalAmount minus the unrounded amount, so it is
        /// negative when rounding goes down.
        /// </summary>
        private void RoundoffCalculationUsingRoundoffType()
        {
            // Example: AmountBeforeRoundoff 1230.20, Charges 10 and Deductions 5 give 1235.20.
            decimal amount = AmountBeforeRoundoff + Charges - Deductions;
            if (RoundoffType.Name == "Nearest Rupee")
            {
                // AwayFromZero sends halves away from zero: 1235.50 gives 1236 with Roundoff 0.50,
                // while 1235.20 gives 1235 with Roundoff -0.20.
                TotalAmount = decimal.Round(amount, 0, MidpointRounding.AwayFromZero);
                Roundoff = TotalAmount - amount;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                // Ceiling moves any fraction up to the next whole number: 1235.20 gives 1236 with
                // Roundoff 0.80, and a whole amount stays as it is.
                TotalAmount = Math.Ceiling(amount);
                Roundoff = TotalAmount - amount;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                // Floor drops any fraction: 1235.80 gives 1235 with Roundoff -0.80.
                TotalAmount = Math.Floor(amount);
                Roundoff = TotalAmount - amount;
            }
            else if (RoundoffType.Name == "None")
            {
                // The amount keeps its fraction and Roundoff is 0.
                TotalAmount = amount;
                Roundoff = 0;
            }
            else
            {
                // A name matching none of the rules above rounds to the nearest whole number, the
                // same as Nearest Rupee.
                TotalAmount = decimal.Round(amount, 0, MidpointRounding.AwayFromZero);
                Roundoff = TotalAmount - amount;
            }
        }
        /// <summary>
        /// The voucher fields are auto-properties and raise no notification when set.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }
        /// <summary>
        /// _date, _checkOutDate and _intermediateDate start at DateTime.Now, but the constructor
        /// overwrites them with the server date.
        /// </summary>
        DateTime _date = DateTime.Now;
        /// <summary>
        /// Lookup objects start out as empty instances, matching what the null guards in
        /// FirePropertyChanged put back, so their members can be read from construction on without
        /// a null test.
        /// </summary>
        PartyMstData _branch = new PartyMstData();
        CommonMstData _room = new CommonMstData();
        CommonMstData _roomType = new CommonMstData();
        CommonMstData _purpose = new CommonMstData();
        CommonMstData _executive = new CommonMstData();
        string _address1 = string.Empty;
        string _address2 = string.Empty;
        string _city = string.Empty;
        string _pin = string.Empty;
        string _phone = string.Empty;
        string _mobile = string.Empty;
        string _comingFrom = string.Empty;
        string _stayingFor = string.Empty;
        string _name = string.Empty;
        string _email = string.Empty;
        CommonMstData _gender = new CommonMstData();
        string _lastName = string.Empty;
        int _singleOccupancy = 0;
        string _remarks = string.Empty;
        DateTime _checkOutDate = DateTime.Now;
        int _checkIndays = 0;
        decimal _totalAmount = 0;
        decimal _advancePaid = 0;
        decimal _balance = 0;
        string _checkInDate = string.Empty;
        string _checkInTime = string.Empty;
        /// <summary>
        /// Formats the local time as 24-hour hours and minutes; the constructor replaces this with
        /// the server time.
        /// </summary>
        string _checkOutTime = string.Format("{0:HH:mm}", DateTime.Now);
        string _status = string.Empty;
        string lastVNo = string.Empty;
        int _select = 0;
        int _grace = 0;
        decimal _roomRent = 0;
        decimal _discRate = 0;
        decimal _disc = 0;
        decimal _guestCharge = 0;
        decimal _servicesAmount = 0;
        decimal _payment = 0;
        long _checkinTransId = 0;
        PartyMstData _advanceAccount = new PartyMstData();
        PartyMstData _party = new PartyMstData();
        PartyMstData _cashAccount = new PartyMstData();
        PartyMstData _cardAccount = new PartyMstData();
        /// <summary>
        /// cash and card are read directly in the AmountDue branch. Writing them directly, instead
        /// of through Cash and Card, would skip the Cash, Payment, Refund and Balance updates.
        /// </summary>
        decimal cash = 0;
        decimal card = 0;
        decimal refund = 0;
        PartyMstData _customerAccount = new PartyMstData();
        CommonMstData _priceList = new CommonMstData();
        string _rciVoucherNo = string.Empty;
        PartyMstData _incomeAccount = new PartyMstData();
        PartyMstData _rsIncomeAccount = new PartyMstData();
        string _receivableVNo = string.Empty;
        int _receivables = 0;
        decimal _stRate = 0;
        decimal _st = 0;
        decimal _vatRate = 0;
        decimal _vat = 0;
        CommonMstData _taxClass = new CommonMstData();
        bool _inclusive = false;
        decimal _pendingAmount = 0;
        /// <summary>
        /// VATAccountId and STAccountId are public fields, so changing them raises no notification.
        /// </summary>
        public Int64 VATAccountId = 0;
        public Int64 STAccountId = 0;
        decimal _luxuryTax = 0;
        decimal _luxuryTaxRate = 0;
        decimal _finalDisc = 0;
        decimal _finalDiscRate = 0;
        DateTime _intermediateDate = DateTime.Now;
        string _intermediateTime = string.Empty;
        string _rcoVoucherNo = string.Empty;
        string _nameForPrinting = string.Empty;
        decimal _amoutBeforeServices = 0;
        /// <summary>
        /// CurrentRoomId and TransferRoomId are public fields outside the notification scheme.
        /// </summary>
        public Int64 CurrentRoomId = 0;
        public Int64 TransferRoomId = 0;
        /// <summary>
        /// Starts as an empty MstType. Its Name selects the rounding rule, and a Name matching none
        /// of the listed rules rounds to the nearest whole number.
        /// </summary>
        MstType _roundoffType = new MstType();
        decimal _roundoff = 0;
        decimal _amountBeforeRoundoff = 0;
        decimal _amountDue = 0;
        /// <summary>
        /// The code tests only for 1, which puts the remaining due on the card; any other value
        /// acts as unchecked.
        /// </summary>
        int cardChecked = 0;
        CommonMstData _currency = new CommonMstData();
        int _lV = 0;
        int _billFormat = 0;
        int _totalNumbers = 0;
        decimal charges = 0;
        decimal deductions = 0;
        decimal _complimentaryAmount = 0;
        int _extraPersons = 0;
        int _extraBeds = 0;
        decimal epCharges = 0;
        decimal ebCharges = 0;
        string cardNo = string.Empty;
        decimal lastDisc = 0;
        string _imagePath = string.Empty;
        CommonMstData _idProof = new CommonMstData();
        string _gSTNumber = string.Empty;
        int _isETWCO = 0;
        decimal _companyServiceAmount = 0;
        bool _isIGST = false;
        int _totalNoOfDays = 0;
        string _noOfDaysWithRoomRent = string.Empty;
        decimal totalReceipts = 0;
        string roomReceiptsSTR = string.Empty;
        int _manualVoucher = 0;
        decimal reservationAdvancePaid = 0;
        decimal totalAdvance = 0;
        decimal balanceAdvance = 0;
        decimal advanceAmt = 0;
        string passportNo = string.Empty;
        string visaNo = string.Empty;
        string placeOfIssue = string.Empty;
        string country = string.Empty;
        /// <summary>
        /// The passport and visa dates start at LoginUserSession._defaultDate rather than at
        /// DateTime.Now.
        /// </summary>
        DateTime issueDate = TalleTor.Constants.LoginUserSession._defaultDate;
        DateTime validDate = TalleTor.Constants.LoginUserSession._defaultDate;
        DateTime visaIssueDate = TalleTor.Constants.LoginUserSession._defaultDate;
        DateTime visaValidDate = TalleTor.Constants.LoginUserSession._defaultDate;
        DateTime arrivalDateInIndia = TalleTor.Constants.LoginUserSession._defaultDate;
        DateTime expDepDateFromIndia = TalleTor.Constants.LoginUserSession._defaultDate;
        /// <summary>
        /// Tested against 0 in the AmountDue branch: only when it is 0 does a due without an
        /// advance re-raise Card.
        /// </summary>
        int creditBill = 0;
        decimal dayWiseRoomRent = 0; public bool hitDisc = false;
        /// <summary>
        /// Subtracted from the due in the AmountDue, Cash, Card and CardChecked branches, but
        /// setting it triggers no recalculation. The split and payment figures pick it up only when
        /// AmountDue, Card, CardChecked or Cash is next set.
        /// </summary>
        public decimal AdvanceAmt
        {
            get { return advanceAmt; }
            set
            {
                advanceAmt = value;
                FirePropertyChanged("AdvanceAmt");
            }
        }
        /// <summary>
        /// Derived by the TotalAdvance and ReservationAdvancePaid branches; a value set directly is
        /// overwritten on the next change of either one.
        /// </summary>
        public decimal BalanceAdvance
        {
            get { return balanceAdvance; }
            set
            {
                balanceAdvance = value;
                FirePropertyChanged("BalanceAdvance");
            }
        }
        public decimal TotalAdvance
        {
            get { return totalAdvance; }
            set
            {
                totalAdvance = value;
                FirePropertyChanged("TotalAdvance");
            }
        }
        public decimal ReservationAdvancePaid
        {
            get { return reservationAdvancePaid; }
            set
            {
                reservationAdvancePaid = value;
                FirePropertyChanged("ReservationAdvancePaid");
            }
        }
        public int ManualVoucher
        {
            get { return _manualVoucher; }
            set
            {
                _manualVoucher = value;
                FirePropertyChanged("ManualVoucher");
            }
        }
        public string RoomReceiptsSTR
        {
            get { return roomReceiptsSTR; }
            set
            {
                roomReceiptsSTR = value;
                FirePropertyChanged("RoomReceiptsSTR");
            }
        }
        /// <summary>
        /// Each set recomputes AmountDue unless the menu item is RESTAURANTORDERMODIFY.
        /// </summary>
        public decimal TotalReceipts
        {
            get { return totalReceipts; }
            set
            {
                totalReceipts = value;
                FirePropertyChanged("TotalReceipts");
            }
        }
        public string PassportNo
        {
            get { return passportNo; }
            set
            {
                passportNo = value;
                FirePropertyChanged("PassportNo");
            }
        }
        public string PlaceOfIssue
        {
            get { return placeOfIssue; }
            set
            {
                placeOfIssue = value;
                FirePropertyChanged("PlaceOfIssue");
            }
        }
        public string Country
        {
            get { return country; }
            set
            {
                country = value;
                FirePropertyChanged("Country");
            }
        }
        public string VisaNo
        {
            get { return visaNo; }
            set
            {
                visaNo = value;
                FirePropertyChanged("VisaNo");
            }
        }
        /// <summary>
        /// Unlike most setters here, the passport and visa date setters raise no PropertyChanged,
        /// so listeners are not told when these dates or their string forms change.
        /// </summary>
        public DateTime IssueDate
        {
            get { return issueDate; }
            set
            {
                issueDate = value;
            }
        }
        /// <summary>
        /// The AsString forms use yyyy-MM-dd and the ddMMyyyy forms use dd-MM-yyyy; both are
        /// computed from the stored date on each read.
        /// </summary>
        public string IssueDateAsString { get { return IssueDate.ToString("yyyy-MM-dd"); } }
        public string IssueDateddMMyyyy { get { return IssueDate.ToString("dd-MM-yyyy"); } }
        public DateTime ValidDate
        {
            get { return validDate; }
            set
            {
                validDate = value;
            }
        }
        public string ValidDateAsString { get { return ValidDate.ToString("yyyy-MM-dd"); } }
        public string ValidDateddMMyyyy { get { return ValidDate.ToString("dd-MM-yyyy"); } }
        public DateTime VisaIssueDate
        {
            get { return visaIssueDate; }
            set
            {
                visaIssueDate = value;
            }
        }
        public string VisaIssueDateAsString { get { return VisaIssueDate.ToString("yyyy-MM-dd"); } }
        public string VisaIssueDateddMMyyyy { get { return VisaIssueDate.ToString("dd-MM-yyyy"); } }

        public DateTime VisaValidDate
        {
            get { return visaValidDate; }
            set
            {
                visaValidDate = value;
            }
        }
        public string VisaValidDateAsString { get { return VisaValidDate.ToString("yyyy-MM-dd"); } }
        public string VisaValidDateddMMyyyy { get { return VisaValidDate.ToString("dd-MM-yyyy"); } }
        public DateTime ArrivalDateInIndia
        {
            get { return arrivalDateInIndia; }
            set
            {
                arrivalDateInIndia = value;
            }
        }
        public string ArrivalDateInIndiaAsString { get { return ArrivalDateInIndia.ToString("yyyy-MM-dd"); } }
        public string ArrivalDateInIndiaddMMyyyy { get { return ArrivalDateInIndia.ToString("dd-MM-yyyy"); } }
        public DateTime ExpDepDateFromIndia
        {
            get { return expDepDateFromIndia; }
            set
            {
                expDepDateFromIndia = value;
            }
        }
        public string ExpDepDateFromIndiaAsString { get { return ExpDepDateFromIndia.ToString("yyyy-MM-dd"); } }
        public string ExpDepDateFromIndiaddMMyyyy { get { return ExpDepDateFromIndia.ToString("dd-MM-yyyy"); } }
        public string NoOfDaysWithRoomRent
        {
            get { return _noOfDaysWithRoomRent; }
            set
            {
                _noOfDaysWithRoomRent = value;
                FirePropertyChanged("NoOfDaysWithRoomRent");
            }
        }
        public int TotalNoOfDays
        {
            get { return _totalNoOfDays; }
            set
            {
                _totalNoOfDays = value;
                FirePropertyChanged("TotalNoOfDays");
            }
        }
        public bool IsIGST
        {
            get { return _isIGST; }
            set
            {
                _isIGST = value;
                FirePropertyChanged("IsIGST");
            }
        }
        public decimal CompanyServiceAmount
        {
            get { return _companyServiceAmount; }
            set
            {
                _companyServiceAmount = value;
                FirePropertyChanged("CompanyServiceAmount");
            }
        }
        public int IsETWCO
        {
            get { return _isETWCO; }
            set
            {
                _isETWCO = value;
                FirePropertyChanged("IsETWCO");
            }
        }
        /// <summary>
        /// Overwritten from the registration data whenever CustomerAccount is set.
        /// </summary>
        public string GSTNumber
        {
            get { return _gSTNumber; }
            set
            {
                _gSTNumber = value;
                FirePropertyChanged("GSTNumber");
            }
        }
        public int CreditBill
        {
            get { return creditBill; }
            set
            {
                creditBill = value;
                FirePropertyChanged("CreditBill");
            }
        }
        public CommonMstData IdProof
        {
            get { return _idProof; }
            set
            {
                _idProof = value;
                FirePropertyChanged("IdProof");
            }
        }
        public string ImagePath
        {
            get
            {
                return _imagePath;
            }
            set
            {
                _imagePath = value;
                FirePropertyChanged("ImagePath");
            }
        }
        public decimal LastDisc
        {
            get
            {
                return lastDisc;
            }
            set
            {
                lastDisc = value;
                FirePropertyChanged("LastDisc");
            }
        }
        public string CardNo
        {
            get
            {
                return cardNo;
            }
            set
            {
                cardNo = value;
                FirePropertyChanged("CardNo");
            }
        }
        public decimal ComplimentaryAmount
        {
            get
            {
                return _complimentaryAmount;
            }
            set
            {
                _complimentaryAmount = value;
                FirePropertyChanged("ComplimentaryAmount");
            }
        }
        public int ExtraPersons
        {
            get
            {
                return _extraPersons;
            }
            set
            {
                _extraPersons = value;
                FirePropertyChanged("ExtraPersons");
            }
        }
        public int ExtraBeds
        {
            get
            {
                return _extraBeds;
            }
            set
            {
                _extraBeds = value;
                FirePropertyChanged("ExtraBeds");
            }
        }
        public decimal EPCharges
        {
            get
            {
                return epCharges;
            }
            set
            {
                epCharges = value;
                FirePropertyChanged("EPCharges");
            }
        }
        public decimal EBCharges
        {
            get
            {
                return ebCharges;
            }
            set
            {
                ebCharges = value;
                FirePropertyChanged("EBCharges");
            }
        }
        /// <summary>
        /// Feeds the rounding step directly, so each set re-rounds TotalAmount and runs the payment
        /// cascade.
        /// </summary>
        public decimal Charges
        {
            get
            {
                return charges;
            }
            set
            {
                charges = value;
                FirePropertyChanged("Charges");
            }
        }
        /// <summary>
        /// Subtracted before rounding. Example: AmountBeforeRoundoff 1000, Charges 0 and Deductions
        /// 0.40 give 999.60, which Nearest Rupee turns into 1000 with Roundoff 0.40.
        /// </summary>
        public decimal Deductions
        {
            get
            {
                return deductions;
            }
            set
            {
                deductions = value;
                FirePropertyChanged("Deductions");
            }
        }
        public int TotalNumbers
        {
            get
            {
                return _totalNumbers;
            }
            set
            {
                _totalNumbers = value;
                FirePropertyChanged("TotalNumbers");
            }
        }
        public int LV
        {
            get
            {
                return _lV;
            }
            set
            {
                _lV = value;
                FirePropertyChanged("LV");
            }
        }
        public int BillFormat
        {
            get
            {
                return _billFormat;
            }
            set
            {
                _billFormat = value;
                FirePropertyChanged("BillFormat");
            }
        }
        public CommonMstData Currency
        {
            get
            {
                return _currency;
            }
            set
            {
                _currency = value;
                FirePropertyChanged("Currency");
            }
        }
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
        /// Usually written by the TotalAmount, LastDisc and TotalReceipts branches. Any set, even
        /// to the same value, reruns the Cash and Card split unless the view model is in edit-mode
        /// filling.
        /// </summary>
        public decimal AmountDue
        {
            get
            {
                return _amountDue;
            }
            set
            {
                _amountDue = value;
                FirePropertyChanged("AmountDue");
            }
        }
        /// <summary>
        /// An assigned null is replaced by a new MstType within the same call, and any assignment
        /// re-rounds the total.
        /// </summary>
        public MstType RoundoffType
        {
            get
            {
                return _roundoffType;
            }
            set
            {
                _roundoffType = value;
                FirePropertyChanged("RoundoffType");
            }
        }
        /// <summary>
        /// Written by the rounding step as TotalAmount minus the unrounded amount; setting it
        /// triggers nothing else.
        /// </summary>
        public decimal Roundoff
        {
            get
            {
                return _roundoff;
            }
            set
            {
                _roundoff = value;
                FirePropertyChanged("Roundoff");
            }
        }
        /// <summary>
        /// Rebuilt whenever Room is set. Setting it directly also re-rounds TotalAmount, but the
        /// next Room set replaces the value.
        /// </summary>
        public decimal AmountBeforeRoundoff
        {
            get
            {
                return _amountBeforeRoundoff;
            }
            set
            {
                _amountBeforeRoundoff = value;
                FirePropertyChanged("AmountBeforeRoundoff");
            }
        }
        /// <summary>
        /// Written by the Room branch. It has no reaction of its own, so setting it directly does
        /// not reach AmountBeforeRoundoff.
        /// </summary>
        public decimal AmoutBeforeServices
        {
            get { return _amoutBeforeServices; }
            set
            {
                _amoutBeforeServices = value;
                FirePropertyChanged("AmoutBeforeServices");
            }
        }
        public string NameForPrinting
        {
            get
            {
                return _nameForPrinting;
            }
            set
            {
                _nameForPrinting = value;
                FirePropertyChanged("NameForPrinting");
            }
        }
        public string RCOVoucherNo
        {
            get
            {
                return _rcoVoucherNo;
            }
            set
            {
                _rcoVoucherNo = value;
                FirePropertyChanged("RCOVoucherNo");
            }
        }
        public DateTime IntermediateDate
        {
            get { return _intermediateDate; }
            set
            {
                _intermediateDate = value;
                FirePropertyChanged("IntermediateDate");
            }
        }
        public string IntermediateTime
        {
            get { return _intermediateTime; }
            set
            {
                _intermediateTime = value;
                FirePropertyChanged("IntermediateTime");
            }
        }
        /// <summary>
        /// Subtracted in both Room formulas, inclusive or not; setting it alone does not rebuild
        /// the totals.
        /// </summary>
        public decimal FinalDisc
        {
            get
            {
                return _finalDisc;
            }
            set
            {
                _finalDisc = value;
                FirePropertyChanged("FinalDisc");
            }
        }
        public decimal FinalDiscRate
        {
            get
            {
                return _finalDiscRate;
            }
            set
            {
                _finalDiscRate = value;
                FirePropertyChanged("FinalDiscRate");
            }
        }
        public decimal LuxuryTaxRate
        {
            get
            {
                return _luxuryTaxRate;
            }
            set
            {
                _luxuryTaxRate = value;
                FirePropertyChanged("LuxuryTaxRate");
            }
        }
        /// <summary>
        /// Added in the Room formula only when Inclusive is true.
        /// </summary>
        public decimal LuxuryTax
        {
            get
            {
                return _luxuryTax;
            }
            set
            {
                _luxuryTax = value;
                FirePropertyChanged("LuxuryTax");
            }
        }
        public int Age
        {
            get { return age; }
            set { age = value; FirePropertyChanged("Age"); }
        }
        int age;
        public int SingleOccupancy
        {
            get { return _singleOccupancy; }
            set { _singleOccupancy = value; FirePropertyChanged("SingleOccupancy"); }
        }
        public CommonMstData Gender
        {
            get { return _gender; }
            set { _gender = value; FirePropertyChanged("Gender"); }
        }
        public string LastName
        {
            get { return _lastName; }
            set { _lastName = value; FirePropertyChanged("LastName"); }
        }
        public string Address1
        {
            get { return _address1; }
            set { _address1 = value; FirePropertyChanged("Address1"); }
        }
        public string Address2
        {
            get { return _address2; }
            set { _address2 = value; FirePropertyChanged("Address2"); }
        }
        public string City
        {
            get { return _city; }
            set { _city = value; FirePropertyChanged("City"); }
        }
        public string Pin
        {
            get { return _pin; }
            set { _pin = value; FirePropertyChanged("Pin"); }
        }
        public string Phone
        {
            get { return _phone; }
            set { _phone = value; FirePropertyChanged("Phone"); }
        }
        public string Email
        {
            get { return _email; }
            set { _email = value; FirePropertyChanged("Email"); }
        }
        public string ComingFrom
        {
            get { return _comingFrom; }
            set { _comingFrom = value; FirePropertyChanged("ComingFrom"); }
        }
        public string StayingFor
        {
            get { return _stayingFor; }
            set { _stayingFor = value; FirePropertyChanged("StayingFor"); }
        }
        public decimal PendingAmount
        {
            get { return _pendingAmount; }
            set { _pendingAmount = value; FirePropertyChanged("PendingAmount"); }
        }
        public PartyMstData Party
        {
            get { return _party; }
            set { _party = value; FirePropertyChanged("Party"); }
        }
        /// <summary>
        /// Chooses which Room formula applies the next time Room is set; changing it does not
        /// rebuild the totals by itself.
        /// </summary>
        public bool Inclusive
        {
            get { return _inclusive; }
            set { _inclusive = value; FirePropertyChanged("Inclusive"); }
        }
        public CommonMstData TaxClass
        {
            get { return _taxClass; }
            set { _taxClass = value; FirePropertyChanged("TaxClass"); }
        }
        /// <summary>
        /// VAT and ST reach the totals only through the inclusive Room formula.
        /// </summary>
        public decimal VAT
        {
            get { return _vat; }
            set { _vat = value; FirePropertyChanged("VAT"); }
        }
        public decimal VATRate
        {
            get { return _vatRate; }
            set { _vatRate = value; FirePropertyChanged("VATRate"); }
        }
        public decimal ST
        {
            get { return _st; }
            set { _st = value; FirePropertyChanged("ST"); }
        }
        public decimal STRate
        {
            get { return _stRate; }
            set { _stRate = value; FirePropertyChanged("STRate"); }
        }
        public int Receivables
        {
            get { return _receivables; }
            set { _receivables = value; FirePropertyChanged("Receivables"); }
        }
        public string ReceivableVNo
        {
            get { return _receivableVNo; }
            set { _receivableVNo = value; FirePropertyChanged("ReceivableVNo"); }
        }
        public PartyMstData IncomeAccount
        {
            get { return _incomeAccount; }
            set { _incomeAccount = value; FirePropertyChanged("IncomeAccount"); }
        }
        public PartyMstData RSIncomeAccount
        {
            get { return _rsIncomeAccount; }
            set { _rsIncomeAccount = value; FirePropertyChanged("RSIncomeAccount"); }
        }
        public string RCIVoucherNo
        {
            get
            {
                return _rciVoucherNo;
            }
            set
            {
                _rciVoucherNo = value;
                FirePropertyChanged("RCIVoucherNo");
            }
        }
        public CommonMstData PriceList
        {
            get
            {
                return _priceList;
            }
            set
            {
                _priceList = value;
                FirePropertyChanged("PriceList");
            }
        }
        /// <summary>
        /// Each set looks up the account's registration data by BaseData.Id and copies its GST
        /// value into GSTNumber.
        /// </summary>
        public PartyMstData CustomerAccount
        {
            get
            {
                return _customerAccount;
            }
            set
            {
                _customerAccount = value;
                FirePropertyChanged("CustomerAccount");
            }
        }
        public PartyMstData CashAccount
        {
            get
            {
                return _cashAccount;
            }
            set
            {
                _cashAccount = value;
                FirePropertyChanged("CashAccount");
            }
        }
        public PartyMstData CardAccount
        {
            get
            {
                return _cardAccount;
            }
            set
            {
                _cardAccount = value;
                FirePropertyChanged("CardAccount");
            }
        }
        /// <summary>
        /// Each set recomputes Payment, Refund and Balance but leaves Card unchanged.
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
        /// Each set of 0 or more recomputes Cash for the remaining due, which in turn updates
        /// Payment, Refund and Balance.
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
            get { return _advanceAccount; }
            set { _advanceAccount = value; FirePropertyChanged("AdvanceAccount"); }
        }
        public Int64 CheckinTransId
        {
            get { return _checkinTransId; }
            set { _checkinTransId = value; FirePropertyChanged("CheckinTransId"); }
        }
        public int Grace
        {
            get { return _grace; }
            set { _grace = value; FirePropertyChanged("Grace"); }
        }
        public string CheckInTime
        {
            get { return _checkInTime; }
            set { _checkInTime = value; FirePropertyChanged("CheckInTime"); }
        }
        /// <summary>
        /// Each set copies the string into every row of the view model's check-out collections.
        /// </summary>
        public string CheckOutTime
        {
            get { return _checkOutTime; }
            set { _checkOutTime = value; FirePropertyChanged("CheckOutTime"); }
        }
        public int Select
        {
            get { return _select; }
            set { _select = value; FirePropertyChanged("Select"); }
        }
        public string LastVNo
        {
            get { return lastVNo; }
            set { lastVNo = value; FirePropertyChanged("LastVNo"); }
        }
        public CommonMstData RoomType
        {
            get { return _roomType; }
            set { _roomType = value; FirePropertyChanged("RoomType"); }
        }
        /// <summary>
        /// DateAsString and DateAsddMMyyyy are computed from _date and raise no notification of
        /// their own when Date changes.
        /// </summary>
        public string DateAsString { get { return _date.ToString("yyyy-MM-dd"); } } public string DateAsddMMyyyy { get { return _date.ToString("dd-MM-yyyy"); } }
        public DateTime Date
        {
            get { return _date; }
            set { _date = value; FirePropertyChanged("Date"); }
        }
        public PartyMstData Branch
        {
            get { return _branch; }
            set { _branch = value; FirePropertyChanged("Branch"); }
        }
        public CommonMstData Executive
        {
            get { return _executive; }
            set { _executive = value; FirePropertyChanged("Executive"); }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; FirePropertyChanged("Name"); }
        }
        public string Status
        {
            get { return _status; }
            set { _status = value; FirePropertyChanged("Status"); }
        }
        public string CheckInDate
        {
            get { return _checkInDate; }
            set { _checkInDate = value; FirePropertyChanged("CheckInDate"); }
        }
        /// <summary>
        /// These string forms read _checkOutDate on each access and are not raised when
        /// CheckOutDate changes.
        /// </summary>
        public string CheckOutDateAsString { get { return _checkOutDate.ToString("yyyy-MM-dd"); } } public string CheckOutDateAsddMMyyyy { get { return _checkOutDate.ToString("dd-MM-yyyy"); } }

        /// <summary>
        /// Each set writes the short date string into every row of the view model's two check-out
        /// collections.
        /// </summary>
        public DateTime CheckOutDate
        {
            get { return _checkOutDate; }
            set { _checkOutDate = value; FirePropertyChanged("CheckOutDate"); }
        }
        public string Mobile
        {
            get { return _mobile; }
            set { _mobile = value; FirePropertyChanged("Mobile"); }
        }
        /// <summary>
        /// Setting Room, even to the same object, rebuilds AmoutBeforeServices and
        /// AmountBeforeRoundoff from the current rent, discount, tax and services values, and so
        /// recomputes the whole bill.
        /// </summary>
        public CommonMstData Room
        {
            get { return _room; }
            set { _room = value; FirePropertyChanged("Room"); }
        }
        public CommonMstData Purpose
        {
            get { return _purpose; }
            set { _purpose = value; FirePropertyChanged("Purpose"); }
        }
        public int CheckIndays
        {
            get { return _checkIndays; }
            set { _checkIndays = value; FirePropertyChanged("CheckIndays"); }
        }
        /// <summary>
        /// Written by the rounding step; each set recomputes AmountDue unless the menu item is
        /// RESTAURANTORDERMODIFY.
        /// </summary>
        public decimal TotalAmount
        {
            get { return _totalAmount; }
            set { _totalAmount = value; FirePropertyChanged("TotalAmount"); }
        }
        /// <summary>
        /// RoomRent, Disc, GuestCharge and ServicesAmount are inputs to the Room formula and
        /// trigger nothing when set on their own.
        /// </summary>
        public decimal RoomRent
        {
            get { return _roomRent; }
            set { _roomRent = value; FirePropertyChanged("RoomRent"); }
        }
        public decimal Disc
        {
            get { return _disc; }
            set { _disc = value; FirePropertyChanged("Disc"); }
        }
        public decimal DiscRate
        {
            get { return _discRate; }
            set { _discRate = value; FirePropertyChanged("DiscRate"); }
        }
        public decimal GuestCharge
        {
            get { return _guestCharge; }
            set { _guestCharge = value; FirePropertyChanged("GuestCharge"); }
        }
        public decimal ServicesAmount
        {
            get { return _servicesAmount; }
            set { _servicesAmount = value; FirePropertyChanged("ServicesAmount"); }
        }
        public decimal AdvancePaid
        {
            get { return _advancePaid; }
            set { _advancePaid = value; FirePropertyChanged("AdvancePaid"); }
        }
        /// <summary>
        /// Payment, Refund and Balance are outputs of the Cash branch; values set directly are
        /// replaced the next time Cash is set.
        /// </summary>
        public decimal Payment
        {
            get { return _payment; }
            set { _payment = value; FirePropertyChanged("Payment"); }
        }
        public decimal Balance
        {
            get { return _balance; }
            set { _balance = value; FirePropertyChanged("Balance"); }
        }
        public decimal DayWiseRoomRent
        {
            get { return dayWiseRoomRent; }
            set { dayWiseRoomRent = value; FirePropertyChanged("DayWiseRoomRent"); }
        }
        int basicDays = 0;
        public int BasicDays
        {
            get { return basicDays; }
            set { basicDays = value; FirePropertyChanged("BasicDays"); }
        }
        public string Remarks
        {
            get { return _remarks; }
            set { _remarks = value; FirePropertyChanged("Remarks"); }
        }
    }
}
