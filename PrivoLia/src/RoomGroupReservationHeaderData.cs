/*
 * Holds the header values of a group room reservation: guest details, party and account lookups,
 * dates and times, head counts and payments. It raises PropertyChanged on each change so that
 * bound views refresh. Every setter that notifies goes through FirePropertyChanged, which first
 * raises the event and then applies a follow-up rule chosen by the property name. These rules
 * replace null lookup objects with empty ones, derive head counts and the amount paid, and call
 * back into the owning RoomGroupReservationViewModel to recompute stay length, room availability,
 * per-row values and tax rates. Setters called inside a rule re-enter FirePropertyChanged, so one
 * change can cascade: a new reservation date sets Days, which in turn notifies every body row.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;
namespace PrivoLia
{
    /// <summary>
    /// Each instance is bound to one view model, given to the constructor; several change rules
    /// read that view model's body rows and call its methods.
    /// </summary>
    public class RoomGroupReservationHeaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// Read by the Inclusive, date/time, Days and IsIGST rules in FirePropertyChanged; only the
        /// IsIGST rule checks it for null.
        /// </summary>
        private RoomGroupReservationViewModel _viewModel;
        /// <summary>
        /// Used only by the constructor, to read the server's date and time.
        /// </summary>
        private TalleTor.Helpers.ListHelper lh;
        /// <summary>
        /// The constructor overwrites this DateTime.Now default with the server date, and does the
        /// same for reservationDate, reservationTime, checkOutDate and checkOutTime.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Lookup objects start as empty instances rather than null. Apart from IdProof,
        /// FirePropertyChanged puts an empty instance back whenever one is set to null, so bindings
        /// to their members always find an object.
        /// </summary>
        private PartyMstData branch = new PartyMstData();
        private CommonMstData executive = new CommonMstData();
        private CommonMstData priceList = new CommonMstData();
        private CommonMstData agent = new CommonMstData();
        private CommonMstData purpose = new CommonMstData();
        private CommonMstData idProof = new CommonMstData();
        private string lastName = string.Empty;
        private string name = string.Empty;
        /// <summary>
        /// Starts at 1, matching the default check-out one day after the reservation date; the date
        /// and time rules overwrite it with the view model's result.
        /// </summary>
        private int days = 1;
        private int age = 0;
        private CommonMstData gender = new CommonMstData();
        private PartyMstData company = new PartyMstData();
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string city = string.Empty;
        private string pin = string.Empty;
        private string phone = string.Empty;
        private string mobile = string.Empty;
        private string comingFrom = string.Empty;
        private int gents = 0;
        private int ladies = 0;
        private int children = 0;
        /// <summary>
        /// Derived as gents + ladies + children whenever one of those three changes.
        /// </summary>
        private int totalNumbers = 0;
        private DateTime reservationDate = DateTime.Now;
        /// <summary>
        /// Kept apart from checkOutDate: setting either one leaves the other as it was.
        /// CheckOutDateAsyyyyMMdd is the string derived from checkOutDate.
        /// </summary>
        private string checkOutDateAsString = string.Empty;
        /// <summary>
        /// Time values are held as 24-hour "HH:mm" text, not as DateTime, and are passed as text to
        /// the view model's day calculation.
        /// </summary>
        private string reservationTime = String.Format("{0:HH:mm}", DateTime.Now);
        private string checkOutTime = String.Format("{0:HH:mm}", DateTime.Now);
        private DateTime checkOutDate = DateTime.Now.AddDays(1);
        private string singleOccupancy = string.Empty;
        private string email = string.Empty;
        private CommonMstData cashAccount = new CommonMstData();
        private CommonMstData cardAccount = new CommonMstData();
        /// <summary>
        /// cash, card and advance are the three terms summed into advancePaid.
        /// </summary>
        private decimal cash = 0;
        private decimal card = 0;
        private PartyMstData incomeAccount = new PartyMstData();
        private PartyMstData customerAccount = new PartyMstData();
        /// <summary>
        /// Backing field of RNo1; changes to it raise no notification.
        /// </summary>
        private int RNo = 0;
        private bool inclusive = false;
        private string imagePath = string.Empty;
        private string lastVNo = string.Empty;
        private string remarks = string.Empty;
        private string resvNo = string.Empty;
        private decimal refund = 0;
        private decimal advancePaid = 0;
        private string status = string.Empty;
        private decimal advance = 0;
        private decimal balance = 0;
        private string pickupdetails = string.Empty;
        private decimal totalAmount = 0;
        private string cardNo = string.Empty;
        private bool isIGST = false;
        private bool isIGSTForConfiguration = false;
        private string taxesResult = string.Empty;
        /// <summary>
        /// Starts with an empty handler rather than null, so the null test in FirePropertyChanged
        /// passes even when there are no subscribers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Unlike IsIGST, changing this raises only its own notification; no tax rates are looked
        /// up again.
        /// </summary>
        public bool IsIGSTForConfiguration
        {
            get
            {
                return isIGSTForConfiguration;
            }
            set
            {
                isIGSTForConfiguration = value;
                FirePropertyChanged("IsIGSTForConfiguration");
            }
        }
        /// <summary>
        /// Every set, even to the same value, makes FirePropertyChanged look up service and luxury
        /// tax rates again for each body row.
        /// </summary>
        public bool IsIGST
        {
            get
            {
                return isIGST;
            }
            set
            {
                isIGST = value;
                FirePropertyChanged("IsIGST");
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
        public decimal TotalAmount
        {
            get
            {
                return totalAmount;
            }
            set
            {
                totalAmount = value;
                FirePropertyChanged("TotalAmount");
            }
        }
        public string PickUpDetails
        {
            get
            {
                return pickupdetails;
            }
            set
            {
                pickupdetails = value;
                FirePropertyChanged("PickUpDetails");
            }
        }
        /// <summary>
        /// One of the three terms of AdvancePaid; changing it recomputes AdvancePaid.
        /// </summary>
        public decimal Advance
        {
            get
            {
                return advance;
            }
            set
            {
                advance = value;
                FirePropertyChanged("Advance");
            }
        }
        /// <summary>
        /// Normally written by the date/time rules. Every set, even to the same value, makes each
        /// body row raise its own Days notification.
        /// </summary>
        public int Days
        {
            get
            {
                return days;
            }
            set
            {
                days = value;
                FirePropertyChanged("Days");
            }
        }
        public string Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
                FirePropertyChanged("Status");
            }
        }
        /// <summary>
        /// Recomputed as Cash + Card + Advance whenever one of those changes, so a direct set lasts
        /// only until the next such change.
        /// </summary>
        public decimal AdvancePaid
        {
            get
            {
                return advancePaid;
            }
            set
            {
                advancePaid = value;
                FirePropertyChanged("AdvancePaid");
            }
        }
        /// <summary>
        /// Setting it recomputes Days from the four date and time values and then refreshes room
        /// availability through the view model.
        /// </summary>
        public DateTime CheckOutDate
        {
            get
            {
                return checkOutDate;
            }
            set
            {
                checkOutDate = value;
                FirePropertyChanged("CheckOutDate");
            }
        }
        /// <summary>
        /// Read-only and rebuilt on each read as four-digit year, two-digit month and two-digit
        /// day. Setting CheckOutDate raises only "CheckOutDate", not this name.
        /// </summary>
        public string CheckOutDateAsyyyyMMdd
        {
            get
            {
                return checkOutDate.ToString(@"yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Setting it triggers the same Days and availability recomputation as the reservation date
        /// and time.
        /// </summary>
        public string CheckOutTime
        {
            get
            {
                return checkOutTime;
            }
            set
            {
                checkOutTime = value;
                FirePropertyChanged("CheckOutTime");
            }
        }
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
        /// <summary>
        /// A term of AdvancePaid; changing it recomputes that sum.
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
        /// A term of AdvancePaid; changing it recomputes that sum.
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
        /// A null set here is turned into an empty string by FirePropertyChanged, so readers never
        /// get null after the setter returns.
        /// </summary>
        public string ResvNo
        {
            get
            {
                return resvNo;
            }
            set
            {
                resvNo = value;
                FirePropertyChanged("ResvNo");
            }
        }
        public string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }
        /// <summary>
        /// A null set here is replaced by an empty PartyMstData, which raises a second notification
        /// for this name.
        /// </summary>
        public PartyMstData IncomeAccount
        {
            get
            {
                return incomeAccount;
            }
            set
            {
                incomeAccount = value;
                FirePropertyChanged("IncomeAccount");
            }
        }
        public PartyMstData CustomerAccount
        {
            get
            {
                return customerAccount;
            }
            set
            {
                customerAccount = value;
                FirePropertyChanged("CustomerAccount");
            }
        }
        public CommonMstData CashAccount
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
        public CommonMstData CardAccount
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
        /// Unlike the other settable properties with a backing field, this setter raises no
        /// notification, so bound views are not told when it changes.
        /// </summary>
        public int RNo1
        {
            get
            {
                return RNo;
            }
            set
            {
                RNo = value;
            }
        }
        public string LastVNo
        {
            get
            {
                return lastVNo;
            }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }
        public string ImagePath
        {
            get
            {
                return imagePath;
            }
            set
            {
                imagePath = value;
                FirePropertyChanged("ImagePath");
            }
        }
        /// <summary>
        /// Auto-properties with no change notification and no follow-up rules.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }
        /// <summary>
        /// Setting it raises only "Date"; DateAsString and DateAsddMMyyyy are rebuilt on each read
        /// but are not announced as changed.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }
        /// <summary>
        /// Year-first form of Date; DateAsddMMyyyy below gives the same date day-first.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return date.ToString(@"yyyy-MM-dd");
            }
        }
        public string DateAsddMMyyyy
        {
            get
            {
                return date.ToString(@"dd-MM-yyyy");
            }
        }
        public PartyMstData Branch
        {
            get
            {
                return branch;
            }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }
        public CommonMstData Executive
        {
            get
            {
                return executive;
            }
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }
        public CommonMstData PriceList
        {
            get
            {
                return priceList;
            }
            set
            {
                priceList = value;
                FirePropertyChanged("PriceList");
            }
        }
        public CommonMstData Agent
        {
            get
            {
                return agent;
            }
            set
            {
                agent = value;
                FirePropertyChanged("Agent");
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
                FirePropertyChanged("Name");
            }
        }
        public int Age
        {
            get
            {
                return age;
            }
            set
            {
                age = value;
                FirePropertyChanged("Age");
            }
        }
        /// <summary>
        /// Each set drives the Gents and Ladies counts through FirePropertyChanged, so it also
        /// changes TotalNumbers.
        /// </summary>
        public CommonMstData Gender
        {
            get
            {
                return gender;
            }
            set
            {
                gender = value;
                FirePropertyChanged("Gender");
            }
        }
        public PartyMstData Company
        {
            get
            {
                return company;
            }
            set
            {
                company = value;
                FirePropertyChanged("Company");
            }
        }
        public string TaxesResult
        {
            get
            {
                return taxesResult;
            }
            set
            {
                taxesResult = value;
                FirePropertyChanged("TaxesResult");
            }
        }
        public string Address1
        {
            get
            {
                return address1;
            }
            set
            {
                address1 = value;
                FirePropertyChanged("Address1");
            }
        }
        public string Address2
        {
            get
            {
                return address2;
            }
            set
            {
                address2 = value;
                FirePropertyChanged("Address2");
            }
        }
        public string City
        {
            get
            {
                return city;
            }
            set
            {
                city = value;
                FirePropertyChanged("City");
            }
        }
        public string Pin
        {
            get
            {
                return pin;
            }
            set
            {
                pin = value;
                FirePropertyChanged("Pin");
            }
        }
        public string Phone
        {
            get
            {
                return phone;
            }
            set
            {
                phone = value;
                FirePropertyChanged("Phone");
            }
        }
        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
                FirePropertyChanged("Email");
            }
        }
        public string Mobile
        {
            get
            {
                return mobile;
            }
            set
            {
                mobile = value;
                FirePropertyChanged("Mobile");
            }
        }
        public string ComingFrom
        {
            get
            {
                return comingFrom;
            }
            set
            {
                comingFrom = value;
                FirePropertyChanged("ComingFrom");
            }
        }
        /// <summary>
        /// Changing Gents, Ladies or Children recomputes TotalNumbers.
        /// </summary>
        public int Gents
        {
            get
            {
                return gents;
            }
            set
            {
                gents = value;
                FirePropertyChanged("Gents");
            }
        }
        public int Ladies
        {
            get
            {
                return ladies;
            }
            set
            {
                ladies = value;
                FirePropertyChanged("Ladies");
            }
        }
        public int Children
        {
            get
            {
                return children;
            }
            set
            {
                children = value;
                FirePropertyChanged("Children");
            }
        }
        /// <summary>
        /// Derived from the three counts; a direct set holds only until the next count change.
        /// </summary>
        public int TotalNumbers
        {
            get
            {
                return totalNumbers;
            }
            set
            {
                totalNumbers = value;
                FirePropertyChanged("TotalNumbers");
            }
        }
        /// <summary>
        /// Setting it recomputes Days, which notifies every body row, and then refreshes room
        /// availability.
        /// </summary>
        public DateTime ReservationDate
        {
            get
            {
                return reservationDate;
            }
            set
            {
                reservationDate = value;
                FirePropertyChanged("ReservationDate");
            }
        }
        /// <summary>
        /// Rebuilt from reservationDate on each read, year-first; ReservationDateddMMyyyy gives the
        /// day-first form.
        /// </summary>
        public string ReservationDateAsString
        {
            get
            {
                return reservationDate.ToString(@"yyyy-MM-dd");
            }
        }
        public string ReservationDateddMMyyyy
        {
            get
            {
                return reservationDate.ToString(@"dd-MM-yyyy");
            }
        }
        /// <summary>
        /// Changing it asks every body row to raise its AssVal notification.
        /// </summary>
        public bool Inclusive
        {
            get
            {
                return inclusive;
            }
            set
            {
                inclusive = value;
                FirePropertyChanged("Inclusive");
            }
        }
        /// <summary>
        /// Setting it triggers the same Days and availability recomputation as ReservationDate.
        /// </summary>
        public string ReservationTime
        {
            get
            {
                return reservationTime;
            }
            set
            {
                reservationTime = value;
                FirePropertyChanged("ReservationTime");
            }
        }
        public CommonMstData Purpose
        {
            get
            {
                return purpose;
            }
            set
            {
                purpose = value;
                FirePropertyChanged("Purpose");
            }
        }
        /// <summary>
        /// Unlike the other lookup properties, a null set here is kept, because FirePropertyChanged
        /// has no rule for IdProof.
        /// </summary>
        public CommonMstData IdProof
        {
            get
            {
                return idProof;
            }
            set
            {
                idProof = value;
                FirePropertyChanged("IdProof");
            }
        }
        public string LastName
        {
            get
            {
                return lastName;
            }
            set
            {
                lastName = value;
                FirePropertyChanged("LastName");
            }
        }
        public string SingleOccupancy
        {
            get
            {
                return singleOccupancy;
            }
            set
            {
                singleOccupancy = value;
                FirePropertyChanged("SingleOccupancy");
            }
        }
        public decimal Balance
        {
            get
            {
                return balance;
            }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }
        /// <summary>
        /// Writes fields directly instead of going through the properties, so no notifications and
        /// no follow-up rules, which would call into the view model, run while the object is being
        /// built.
        /// </summary>
        public RoomGroupReservationHeaderData(RoomGroupReservationViewModel viewModel)
        {
            _viewModel = viewModel;
            lh = new TalleTor.Helpers.ListHelper();
            // The server date seeds both the header date and the reservation date. Check-out is
            // set one day later, which agrees with the default of days = 1.
            DateTime currentDate = lh.GetServerDate();
            date = currentDate;
            reservationDate = currentDate;
            string time = lh.GetServerTime();
            reservationTime = lh.GetServerTime();
            checkOutDate = currentDate.AddDays(1);
            // Check-out time starts equal to the server time read above, so the default stay is
            // exactly one day.
            checkOutTime = time;
        }
        /// <summary>
        /// Raises PropertyChanged first and only then applies the rule for that name, so
        /// subscribers see each change before its follow-up values. Setters called inside a rule
        /// re-enter this method and raise their own notifications and rules in turn.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and runs no rule.
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // For lookup properties, a null set is first reported as null and then
                    // replaced by an empty instance. That raises a second notification for the
                    // same name, and the second pass finds a non-null value and stops.
                    if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "PriceList")
                    {
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new PartyMstData();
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
                            // Only the exact, case-sensitive name "Male" counts as gents; any
                            // other name sets Ladies to 1. A null Gender is replaced first, and
                            // the replacement then goes through this same test. Each of the two
                            // setters recomputes TotalNumbers: with ladies 1 and children 2,
                            // choosing "Male" gives 4 after Gents = 1, then 3 after Ladies = 0.
                            if (Gender.Name == "Male")
                            {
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
                    else if (propertyName.Equals("Gents") || propertyName.Equals("Ladies") || propertyName.Equals("Children"))
                    {
                        // Reads the backing fields, which already hold the new value because each
                        // setter stores before notifying; for example 2 gents, 1 lady and 3
                        // children give 6.
                        TotalNumbers = gents + ladies + children;
                    }
                    else if (propertyName == "Agent")
                    {
                        if (Agent == null)
                        {
                            Agent = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ResvNo")
                    {
                        if (ResvNo == null)
                        {
                            // Turns a null reservation number into an empty string; the resulting
                            // second notification finds a non-null value and stops.
                            ResvNo = string.Empty;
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
                            CashAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CardAccount")
                    {
                        if (CardAccount == null)
                        {
                            CardAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Cash") || propertyName.Equals("Card"))
                    {
                        // AdvancePaid has no rule of its own, so the chain ends after its
                        // notification; for example cash 500, card 300 and advance 200 give 1000.
                        AdvancePaid = Cash + Card + Advance;
                    }
                    else if (propertyName.Equals("Advance"))
                    {
                        // Same sum as for Cash and Card, so all three terms keep AdvancePaid
                        // current.
                        AdvancePaid = Cash + Card + Advance;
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
                    }
                    else if (propertyName == "Inclusive")
                    {
                        // Reads _viewModel and its body list without a null test, so both must
                        // exist whenever Inclusive changes.
                        foreach (RoomGroupReservationBodyData r in _viewModel._bodyDataSource)
                        {
                            r.FirePropertyChanged("AssVal");
                        }
                    }
                    else if (propertyName == "ReservationDate" || propertyName == "ReservationTime" || propertyName == "CheckOutTime")
                    {
                        // Setting Days fires the "Days" branch, so every room line is told to
                        // recalculate after this. A change to ReservationDate, ReservationTime or
                        // CheckOutTime reaches this point.
                        Days = _viewModel.GetDaysByDateDiffAndTimeDiffForBody(CheckOutDate, ReservationDate, CheckOutTime, ReservationTime);
                        // Runs after Days has been set, so every body row has already raised its
                        // Days notification when availability is refreshed.
                        _viewModel.GetAvailNoofRoomsCount();
                    }
                    else if (propertyName == "CheckOutDate")
                    {
                        // Same recomputation as for the reservation date and times. The arguments
                        // go in the order check-out date, reservation date, check-out time,
                        // reservation time.
                        Days = _viewModel.GetDaysByDateDiffAndTimeDiffForBody(CheckOutDate, ReservationDate, CheckOutTime, ReservationTime);
                        _viewModel.GetAvailNoofRoomsCount();
                    }
                    else if (propertyName == "Days")
                    {
                        // No null test here, so the view model's body list must exist whenever
                        // Days is set, including when the date and time rules above set it.
                        foreach (RoomGroupReservationBodyData r in _viewModel._bodyDataSource)
                        {
                            r.FirePropertyChanged("Days");
                        }
                    }
                    else if (propertyName == "IsIGST")
                    {
                        // Unlike the other view-model rules, this one tolerates a missing view
                        // model or an empty body list and then does nothing.
                        if (_viewModel != null)
                        {
                            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                            {
                                foreach (RoomGroupReservationBodyData r in _viewModel._bodyDataSource)
                                {
                                    // Both lookups take the TaxesResult read through the view
                                    // model's _headerData, not this object's own field, and they
                                    // run for every row on each set of IsIGST.
                                    _viewModel.GetServiceTaxRates(r, _viewModel._headerData.TaxesResult);
                                    _viewModel.GetLuxuryTaxRates(r, _viewModel._headerData.TaxesResult);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
