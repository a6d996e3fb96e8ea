/*
 * Holds everything typed or picked in the header of the group check-in screen: guest details, head
 * counts, stay dates and times, accounts, tax flags and voucher details. The constructor seeds the
 * dates and times from a ListHelper rather than the local clock. After that, each notifying setter
 * stores its value and hands the name to FirePropertyChanged. That method tells listeners first,
 * then runs a follow-up chosen by the name, which may set other properties and so re-enter itself,
 * as in Gender to Gents and Ladies to TotalNumbers. Several follow-ups call into the view model
 * passed to the constructor and walk its body row collection, so both must exist before dates,
 * Days, Inclusive or IsIGST change.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.ComponentModel;

namespace PrivoLia.HotelManagementModel
{
    /// <summary>
    /// Backing data for the group check-in header. Several setters cascade through
    /// FirePropertyChanged: date changes recount Days, head-count changes recount TotalNumbers, and
    /// Company fills GSTNumber. Days, Inclusive and IsIGST push changes down to the body rows.
    /// </summary>
    public class RoomGroupCheckInHeaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// Read only inside FirePropertyChanged, by the date, Days, Inclusive and IsIGST branches.
        /// Of these, just the IsIGST branch checks it for null.
        /// </summary>
        private RoomGroupCheckInViewModel _viewModel;

        /// <summary>
        /// Created and used only in the constructor, to fetch the starting date and time.
        /// </summary>
        private ListHelper lh;

        /// <summary>
        /// Overwritten in the constructor with the same helper value as CheckInDate. Setting Date
        /// later starts no follow-up of its own.
        /// </summary>
        private DateTime date = DateTime.Now;

        /// <summary>
        /// Lookup fields start as empty objects rather than null. This is the same kind of value
        /// FirePropertyChanged substitutes when null is assigned, so member reads work before any
        /// choice is made.
        /// </summary>
        private PartyMstData branch = new PartyMstData();

        private CommonMstData executive = new CommonMstData();

        private CommonMstData priceList = new CommonMstData();

        private CommonMstData agent = new CommonMstData();

        private CommonMstData purpose = new CommonMstData();

        private CommonMstData idProof = new CommonMstData();

        private string lastName = string.Empty;

        private string name = string.Empty;

        private CommonMstData gender = new CommonMstData();
        /// <summary>
        /// No range check, so any int, including negatives, is stored.
        /// </summary>
        private int age = 0;

        private PartyMstData company = new PartyMstData();

        private string address1 = string.Empty;

        private string address2 = string.Empty;

        private string city = string.Empty;

        private string pin = string.Empty;

        private string phone = string.Empty;

        private string mobile = string.Empty;

        private string comingFrom = string.Empty;
        /// <summary>
        /// The three counts start at zero, matching the initial TotalNumbers.
        /// </summary>
        private int gents = 0;
        private int ladies = 0;
        private int children = 0;

        /// <summary>
        /// Stays consistent with the three zero counts until the first change to Gents, Ladies,
        /// Children or Gender.
        /// </summary>
        private int totalNumbers = 0;

        /// <summary>
        /// Local-clock defaults that the constructor overwrites with server values.
        /// </summary>
        private DateTime checkInDate = DateTime.Now;
        /// <summary>
        /// The constructor does not fill it, so it stays empty while CheckOutDate already holds a
        /// date.
        /// </summary>
        private string checkOutDateAsString = string.Empty;

        /// <summary>
        /// Times are held as "HH:mm" strings, not as part of the DateTime.
        /// </summary>
        private string checkInTime = string.Format("{0:HH:mm}", DateTime.Now);

        private string singleOccupancy = string.Empty;

        private string email = string.Empty;


        private CommonMstData cashAccount = new CommonMstData();

        private CommonMstData cardAccount = new CommonMstData();

        private PartyMstData incomeAccount = new PartyMstData();

        private PartyMstData customerAccount = new PartyMstData();

        /// <summary>
        /// Setting RNo1 raises no change notice, so bound controls do not refresh from it.
        /// </summary>
        private int RNo=0;
        public int RNo1
        {
            get { return RNo; }
            set { RNo = value; }
        }
        private bool inclusive = false;

        private string imagePath = string.Empty;

        private string lastVNo = string.Empty;

        private string remarks = string.Empty;

        /// <summary>
        /// Plain public field with no notification.
        /// </summary>
        public string TaxesResult= string.Empty;

        private string resvNo = string.Empty;

        private decimal refund = 0;

        private decimal vatRate = 0;

        private CommonMstData taxClass = new CommonMstData();

        /// <summary>
        /// Separate from advance and reservationAdvancePaid. None of the three setters reads or
        /// changes another.
        /// </summary>
        private decimal advancePaid = 0;

        private string status = string.Empty;

        private decimal advance = 0;

        private decimal balance = 0;

        private string gSTNumber = string.Empty;


        private string cardNo = string.Empty;

        private string pickupDetails = string.Empty;

        /// <summary>
        /// Replaced in the constructor by the same time string used for check-in, so a stay starts
        /// as exactly one day with equal times.
        /// </summary>
        private string checkOutTime = string.Format("{0:HH:mm}", DateTime.Now);

        private DateTime checkOutDate = DateTime.Now.AddDays(1);

        /// <summary>
        /// Starts at 1 to match the default check-out one day after check-in.
        /// </summary>
        private int days = 1;

        /// <summary>
        /// Kept apart from imagePath. Setting either path does not copy into the other.
        /// </summary>
        private string capturedImagePath = string.Empty;

        private bool isIGST = false;

        /// <summary>
        /// Setting this flag triggers no per-row recalculation. Only IsIGST has a follow-up in
        /// FirePropertyChanged.
        /// </summary>
        private bool isIGSTForConfiguration = false;

        private int manualVoucher = 0;

        /// <summary>
        /// Voucher details are plain auto-properties, so changes to them are not announced to the
        /// screen.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }

        private decimal reservationAdvancePaid = 0;
        /// <summary>
        /// Also written by the footer whenever its ReservationAdvancePaid is set.
        /// </summary>
        public decimal ReservationAdvancePaid
        {
            get
            {
                return reservationAdvancePaid;
            }
            set
            {
                reservationAdvancePaid = value;
                FirePropertyChanged("ReservationAdvancePaid");
            }
        }

        /// <summary>
        /// Stored as an int and not checked against VoucherNo or LastVNo.
        /// </summary>
        public int ManualVoucher
        {
            get
            {
                return manualVoucher;
            }
            set
            {
                manualVoucher = value;
                FirePropertyChanged("ManualVoucher");
            }
        }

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
        /// Each assignment, even of the current value, re-runs the tax rate lookups for every body
        /// row.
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

        public string CapturedImagePath
        {
            get
            {
                return capturedImagePath;
            }
            set
            {
                capturedImagePath = value;
                FirePropertyChanged("CapturedImagePath");
            }
        }

        /// <summary>
        /// A value set here by hand reaches the rows through the Days cascade. It is overwritten by
        /// the next check-in or check-out date change.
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
        /// Derived from CheckOutDate and never notified on its own. It is separate from
        /// CheckOutDateAsString, which is a stored string and not kept in step with CheckOutDate.
        /// </summary>
        public string CheckOutDateAsyyyyMMdd
        {
            get
            {
                // The custom pattern gives a four-digit year and zero-padded month and day,
                // separated by hyphens. No culture is passed, so the current culture's calendar
                // supplies the numbers.
                return checkOutDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// The field default uses HH:mm, but the setter accepts any string without checking its
        /// form.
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

        public string PickupDetails
        {
            get
            {
                return pickupDetails;
            }
            set
            {
                pickupDetails = value;
                FirePropertyChanged("PickupDetails");
            }
        }

        /// <summary>
        /// Independent of AdvancePaid and Balance, and setting it recalculates neither.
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
        /// Unlike most lookup properties, an assigned null is kept here, because
        /// FirePropertyChanged has no TaxClass branch to replace it.
        /// </summary>
        public CommonMstData TaxClass
        {
            get
            {
                return taxClass;
            }
            set
            {
                taxClass = value;
                FirePropertyChanged("TaxClass");
            }
        }

        /// <summary>
        /// Stored only. Setting it starts no follow-up in FirePropertyChanged.
        /// </summary>
        public decimal VATRate
        {
            get
            {
                return vatRate;
            }
            set
            {
                vatRate = value;
                FirePropertyChanged("VATRate");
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

        /// <summary>
        /// Set by the Company follow-up as well as directly. Setting it starts no further
        /// follow-up.
        /// </summary>
        public string GSTNumber
        {
            get
            {
                return gSTNumber;
            }
            set
            {
                gSTNumber = value;
                FirePropertyChanged("GSTNumber");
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
        /// Only CheckInDate and CheckOutDate trigger the Days recount. Changing this date does not.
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
        /// Computed on read. Changing Date raises only "Date", so bindings to this text refresh
        /// only if they also react to that.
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
        /// Any assignment overwrites the gents and ladies counts entered earlier, even when the
        /// same gender is chosen again.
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
        /// Setting it directly also recounts TotalNumbers. Changing Gents from 1 to 3 with 1 lady
        /// and no children gives 4.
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

        /// <summary>
        /// The only head count the Gender cascade leaves alone, so it survives a gender change.
        /// </summary>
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
        /// Normally maintained from Gents, Ladies and Children rather than set directly.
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

        public DateTime CheckInDate
        {
            get
            {
                return checkInDate;
            }
            set
            {
                checkInDate = value;
                FirePropertyChanged("CheckInDate");
            }
        }
        /// <summary>
        /// Same rule as the Date text forms: derived from CheckInDate, with no notification of its
        /// own.
        /// </summary>
        public string CheckInDateAsString
        {
            get { return checkInDate.ToString("yyyy-MM-dd"); }
        }

        public string CheckInDateddMMyyyy
        {
            get { return checkInDate.ToString("dd-MM-yyyy"); }
        }

        /// <summary>
        /// Independent stored text. Changing CheckOutDate does not update it, and setting it does
        /// not change CheckOutDate.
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

        /// <summary>
        /// Every assignment re-notifies all body rows, even if the value did not change.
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
        /// Free text with no format check. The Days recount reads whatever string is held at the
        /// next date change.
        /// </summary>
        public string CheckInTime
        {
            get
            {
                return checkInTime;
            }
            set
            {
                checkInTime = value;
                FirePropertyChanged("CheckInTime");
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

        /// <summary>
        /// Stored, not derived from Advance, AdvancePaid or Refund.
        /// </summary>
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
        /// The empty delegate means PropertyChanged is never null. The check at the top of
        /// FirePropertyChanged therefore always passes, and the cascades below run even before the
        /// screen subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Replaces the local-clock defaults with the server's date and time, and puts check-out
        /// one day later at the same time. Fields are assigned directly, so no notifications fire
        /// and Days keeps its initial 1, which matches the one-day gap.
        /// </summary>
        public RoomGroupCheckInHeaderData(RoomGroupCheckInViewModel viewModel)
        {
            // Stored before the helper calls. Nothing in the constructor triggers a cascade, so
            // the view model is not used here.
            _viewModel = viewModel;
            lh = new ListHelper();
            // One date value seeds both Date and CheckInDate, so they start equal, including any
            // time-of-day part it carries.
            DateTime serverDate = lh.GetServerDate();
            this.date = serverDate;
            this.checkInDate = serverDate;
            // The same time string is given to both check-in and check-out.
            string serverTime = lh.GetServerTime();
            this.checkInTime = serverTime;
            // AddDays keeps the time-of-day part, so check-out is exactly 24 hours after the
            // helper's date value.
            this.checkOutDate = serverDate.AddDays(1);
            this.checkOutTime = serverTime;
        }

        public void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                // A null or empty name skips both the notification and every follow-up below.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners hear of the change before the follow-ups run, so one reacting to
                    // CheckInDate still reads the old Days.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // For lookup objects and ResvNo, setting null is immediately replaced with an
                    // empty value. That replacement re-enters this method under the same name,
                    // finds a non-null value and stops, so these properties do not stay null after
                    // being set.
                    if (propertyName == "Executive")
                    {
                        // Reassigning re-enters this method under Executive, finds an object and
                        // stops.
                        if (this.Executive == null)
                        {
                            this.Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CheckInDate")
                    {
                        // Days is recounted from both dates and both times on every date change.
                        // Setting CheckInDate before CheckOutDate counts once against the old
                        // check-out date and again after. Changing only CheckInTime or
                        // CheckOutTime does not trigger a recount.
                        this.Days = _viewModel.GetDaysByDateDiffAndTimeDiffForBody(CheckOutDate, CheckInDate, CheckOutTime, CheckInTime);
                        // Runs after the Days assignment has finished, including its notification
                        // of every body row, so availability is refreshed last.
                        _viewModel.GetAvailNoofRoomsCount();
                    }
                    else if (propertyName == "CheckOutDate")
                    {
                        // Same call and argument order as the check-in branch, so either date
                        // change gives the same day count for the same four values.
                        this.Days = _viewModel.GetDaysByDateDiffAndTimeDiffForBody(CheckOutDate, CheckInDate, CheckOutTime, CheckInTime);
                        _viewModel.GetAvailNoofRoomsCount();
                    }
                    else if (propertyName == "Days")
                    {
                        // Setting Days above lands here, so each body row is told to re-read Days.
                        // _bodyDataSource must already exist.
                        foreach (RoomGroupCheckInBodydata checkInBody in _viewModel._bodyDataSource)
                        {
                            // Rows learn of the change only through this name. With an empty
                            // collection, no row is told.
                            checkInBody.FirePropertyChanged("Days");
                        }
                    }
                    else if (propertyName == "Gender")
                    {
                        if (this.Gender == null)
                        {
                            // The empty replacement re-enters this method under Gender and reaches
                            // the else branch, so clearing Gender still resets the counts.
                            this.Gender = new CommonMstData();
                        }
                        else
                        {
                            // Only the exact name "Male" counts as a gentleman. Any other name,
                            // including one on an empty replacement object, sets one lady and no
                            // gents. Each of these two assignments fires the TotalNumbers recount.
                            if (this.Gender.Name == "Male")
                            {
                                // Gents is set before Ladies, so TotalNumbers passes through an
                                // intermediate total. With 0 gents, 1 lady and 2 children, it
                                // becomes 4, then 3 once Ladies is 0.
                                Gents = 1;
                                Ladies = 0;
                            }
                            else
                            {
                                // Ladies is set first here. From 1 gent, 0 ladies and 1 child,
                                // TotalNumbers becomes 3, then 2 once Gents is 0.
                                Ladies = 1;
                                Gents = 0;
                            }
                        }
                    }
                    else if (propertyName.Equals("Gents") || propertyName.Equals("Ladies") || propertyName.Equals("Children"))
                    {
                        // Reads the fields, which are already assigned before the notification.
                        // For example, 2 gents, 1 lady and 1 child give 4. A value set directly on
                        // TotalNumbers is overwritten on the next change to any of the three
                        // counts.
                        TotalNumbers = this.gents + this.ladies + this.children;
                    }
                    else if (propertyName == "Inclusive")
                    {
                        // Rows are only re-notified here, so each row recomputes its own inclusive
                        // pricing.
                        foreach (RoomGroupCheckInBodydata body in _viewModel._bodyDataSource)
                        {
                            body.FirePropertyChanged("Inclusive");
                        }
                    }
                    else if (propertyName == "PriceList")
                    {
                        // Same null replacement as Executive. The pattern repeats for Branch,
                        // Agent, the account lookups, Purpose and IdProof.
                        if (this.PriceList == null)
                        {
                            this.PriceList = new CommonMstData();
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
                    else if (propertyName == "ResvNo")
                    {
                        if (this.ResvNo == null)
                        {
                            // Null is replaced with an empty string rather than a new object,
                            // since ResvNo is text.
                            this.ResvNo = string.Empty;
                        }
                    }
                    else if (propertyName == "Company")
                    {
                        if (this.Company == null)
                        {
                            // The replacement re-enters this method under Company, which runs the
                            // lookup for the empty object. The outer call then continues and runs
                            // the lookup a second time.
                            this.Company = new PartyMstData();
                        }
                        // Always true at this point, since a null Company was just replaced. The
                        // lookup therefore runs for empty companies as well.
                        if (this.Company != null)
                        {
                            // GSTNumber is overwritten from the company's registration data on
                            // every Company assignment, replacing anything entered by hand.
                            // Company.BaseData and the returned registration info are used without
                            // a null check.
                            AccountRegistrationInfoData mstRegistration = new MasterPropertiesHelper().GetMstRegistrationInfoDataByGivenId(this.Company.BaseData.Id);
                            // Assigning GSTNumber raises its own notification, which has no
                            // follow-up, so the chain stops here.
                            this.GSTNumber = mstRegistration.GST;
                        }
                    }
                    else if (propertyName == "CashAccount")
                    {
                        if (this.CashAccount == null)
                        {
                            // Keeping the account lookups non-null after any assignment lets
                            // member reads on them proceed without a null check.
                            this.CashAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CardAccount")
                    {
                        if (this.CardAccount == null)
                        {
                            this.CardAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CustomerAccount")
                    {
                        if (this.CustomerAccount == null)
                        {
                            this.CustomerAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Purpose")
                    {
                        if (this.Purpose == null)
                        {
                            this.Purpose = new CommonMstData();
                        }
                    }
                    else if (propertyName == "IdProof")
                    {
                        if (this.IdProof == null)
                        {
                            this.IdProof = new CommonMstData();
                        }
                    }
                    else if (propertyName == "IncomeAccount")
                    {
                        if (this.IncomeAccount == null)
                        {
                            this.IncomeAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "IsIGST")
                    {
                        // Tax rates are recalculated for every row using the view model's current
                        // _bodyData.TaxesResult, not a value held per row. With no rows, nothing
                        // is recalculated.
                        if (_viewModel != null && _viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            // Rows are visited in collection order. Each gets its service tax
                            // rates first and then its luxury tax rates.
                            foreach (RoomGroupCheckInBodydata bodyData in _viewModel._bodyDataSource)
                            {
                                // The header's own TaxesResult field is not read here. Only the
                                // view model's body data supplies that value.
                                _viewModel.GetServiceTaxRates(bodyData, _viewModel._bodyData.TaxesResult);
                                _viewModel.GetLuxuryTaxRates(bodyData, _viewModel._bodyData.TaxesResult);
                            }
                        }
                    }
                }
            }
        }
    }
}
