/*
 * Holds one guest's check-in, reservation and room-service details as a flat bindable record.
 * Money is kept as separate rate, per-day and total decimals, masters and accounts as PartyMstData
 * or CommonMstData objects, and the rest as strings or ints. Each property reads and writes its
 * own field. Some setters then call FirePropertyChanged and others only store. No setter
 * validates, computes or writes any other field, so callers must fill totals, taxes, balances and
 * the paired text fields themselves, in whatever order suits them.
 */
using System;
using System.ComponentModel;
using TalleTor;
using TalleTor.Constants;
                
                
namespace PrivoLia
{
    /// <summary>
    /// Room-service and check-in record. Object fields start as new instances, strings as empty and
    /// numbers as zero, so a fresh record has no null members. A setter given null stores null, and
    /// later reads return it. Apart from the two date strings, nothing here is derived.
    /// </summary>
    public class DynamicRoomServiceData : INotifyPropertyChanged
    {
        /// <summary>
        /// Any int is accepted, including zero and negatives. Its notice uses the literal name
        /// "Select", so renaming the property without changing that string leaves bound views
        /// unaware of new values.
        /// </summary>
        private int select = 0;
        public int Select
        {
            get
            {
                return select;
            }
            set
            {
                select = value;
                // The field is written before the event fires, so a handler that reads Select back
                // during the notice sees the new value. Every notifying setter in the class keeps
                // this order, and swapping the two lines would hand listeners the old value.
                FirePropertyChanged("Select");
            }
        }

        /// <summary>
        /// Defaults to the moment the record is built, time of day included.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        /// <summary>
        /// A new FromDate raises only "FromDate". ToDate is never compared with it, so a range
        /// whose end falls before its start is stored exactly as given.
        /// </summary>
        public DateTime FromDate
        {
            get
            {
                return fromDate;
            }
            set
            {
                fromDate = value;
                FirePropertyChanged("FromDate");
            }
        }
        /// <summary>
        /// Text of FromDate as a four-digit year, two-digit month and two-digit day joined by
        /// hyphens. The time is dropped, and the current culture's calendar supplies the numbers.
        /// Only "FromDate" is raised on change, so bindings to this text do not refresh by
        /// themselves.
        /// </summary>
        public string FromDateAsyyyyMMdd { get { return FromDate.ToString("yyyy-MM-dd"); } }


        /// <summary>
        /// Read from the clock in its own initializer, separately from fromDate. The two defaults
        /// can differ by a few ticks, and if the record is built just at midnight their yyyy-MM-dd
        /// texts can even show different days.
        /// </summary>
        private DateTime toDate = DateTime.Now;
        public DateTime ToDate
        {
            get
            {
                return toDate;
            }
            set
            {
                toDate = value;
                FirePropertyChanged("ToDate");
            }
        }
        /// <summary>
        /// Same form for ToDate, with the same refresh limit.
        /// </summary>
        public string ToDateAsyyyyMMdd { get { return ToDate.ToString("yyyy-MM-dd"); } }

        /// <summary>
        /// Kept as text apart from FromDate and ToDate. Nothing here parses it or keeps it in step
        /// with either DateTime.
        /// </summary>
        private string date = string.Empty;
        public string Date
        {
            get
            {
                return date;
            }
            // No change notice from this setter, so a bound screen sees a new Date only on
            // re-reading. The same holds for VoucherNo, CustomerName, Age, ToRoomRentPerDay,
            // Address1, Address2, City, Pin, Phone, ComingFrom, Gents, Ladies, Children, Remarks,
            // ReservationDate, ReservationTime, NoOfRooms, Description, Group, Category,
            // SubCategory, MenuItemId, CheckInTime, CheckInDate and RNo.
            set
            {
                date = value;
            }
        }

        /// <summary>
        /// A string rather than a number, so a value such as "007" keeps its leading zeros. No
        /// format is checked.
        /// </summary>
        private string voucherNo = string.Empty;
        public string VoucherNo
        {
            get
            {
                return voucherNo;
            }
            set
            {
                voucherNo = value;
            }
        }


        /// <summary>
        /// Replacing Branch raises no change notice, so a binding through Branch keeps showing the
        /// previous object's values until it is re-read. Executive, Agent, Company, Room, Brand,
        /// Party and Vouchertype behave the same way. StayingFor, RoomType, PriceList, TaxClass,
        /// IncomeAccount, CardAccount, CashAccount, Gender, Purpose and IdProof do notify.
        /// </summary>
        private PartyMstData branch = new PartyMstData();
        public PartyMstData Branch
        {
            get
            {
                return branch;
            }
            set
            {
                branch = value;
            }
        }

        /// <summary>
        /// Each reference field gets its own instance from its own initializer, so Executive and
        /// Agent start as separate CommonMstData objects rather than one shared default.
        /// </summary>
        private CommonMstData executive = new CommonMstData();
        public CommonMstData Executive
        {
            get
            {
                return executive;
            }
            set
            {
                executive = value;
            }
        }

        /// <summary>
        /// Same shape as Executive: a separate default instance with no change notice when it is
        /// replaced.
        /// </summary>
        private CommonMstData agent = new CommonMstData();
        public CommonMstData Agent
        {
            get
            {
                return agent;
            }
            set
            {
                agent = value;
            }
        }

        /// <summary>
        /// Free text with no length or format check. Assigning it leaves FullName and LastName
        /// unchanged.
        /// </summary>
        private string customerName = string.Empty;
        public string CustomerName
        {
            get
            {
                return customerName;
            }
            set
            {
                customerName = value;
            }
        }

        /// <summary>
        /// No range check; a fresh record reads 0.
        /// </summary>
        private int age = 0;
        public int Age
        {
            get
            {
                return age;
            }
            set
            {
                age = value;
            }
        }

        /// <summary>
        /// The PartyMstData held here does not fill CompanyStr. Both must be assigned when both are
        /// shown.
        /// </summary>
        private PartyMstData company = new PartyMstData();
        public PartyMstData Company
        {
            get
            {
                return company;
            }
            set
            {
                company = value;
            }
        }

        /// <summary>
        /// Starts from the int literal 0, so its scale is zero and it prints as "0". The other
        /// money fields start at 0.00M and print as "0.00" until assigned.
        /// </summary>
        private decimal toRoomRentPerDay = 0;
        /// <summary>
        /// Stored apart from RoomRentPerDay, and this one raises no notice at all. Setting either
        /// leaves the other at its previous value.
        /// </summary>
        public decimal ToRoomRentPerDay
        {
            get
            {
                return toRoomRentPerDay;
            }
            set
            {
                toRoomRentPerDay = value;
            }
        }

        /// <summary>
        /// Two address lines with no length limit or required content. Address2 may stay empty
        /// while Address1 is filled.
        /// </summary>
        private string address1 = string.Empty;
        public string Address1
        {
            get
            {
                return address1;
            }
            set
            {
                address1 = value;
            }
        }

        private string address2 = string.Empty;
        public string Address2
        {
            get
            {
                return address2;
            }
            set
            {
                address2 = value;
            }
        }

        private string city = string.Empty;
        public string City
        {
            get
            {
                return city;
            }
            set
            {
                city = value;
            }
        }

        /// <summary>
        /// Kept as text, so a code with leading zeros keeps them. No digit or length check is made.
        /// </summary>
        private string pin = string.Empty;
        public string Pin
        {
            get
            {
                return pin;
            }
            set
            {
                pin = value;
            }
        }

        /// <summary>
        /// Phone raises no notice, while Mobile and Email do. A view bound to all three refreshes
        /// only Mobile and Email on assignment and shows the old Phone until it reads again.
        /// </summary>
        private string phone = string.Empty;
        public string Phone
        {
            get
            {
                return phone;
            }
            set
            {
                phone = value;
            }
        }

        private string mobile = string.Empty;
        public string Mobile
        {
            get
            {
                return mobile;
            }
            set
            {
                mobile = value;
                // Notifies under "Mobile" right after the store. Nothing checks the format, so any
                // string, including empty, is accepted.
                FirePropertyChanged("Mobile");
            }
        }

        private string email = string.Empty;
        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
                // Any string is taken. No address syntax is checked before the notice fires.
                FirePropertyChanged("Email");
            }
        }

        /// <summary>
        /// Free text with no notice, separate from StayingFor and StayingForStr.
        /// </summary>
        private string comingFrom = string.Empty;
        public string ComingFrom
        {
            get
            {
                return comingFrom;
            }
            set
            {
                comingFrom = value;
            }
        }

        /// <summary>
        /// Replacing the object notifies under "StayingFor". StayingForStr is not touched and keeps
        /// its own text.
        /// </summary>
        private CommonMstData stayingFor = new CommonMstData();
        public CommonMstData StayingFor
        {
            get
            {
                return stayingFor;
            }
            set
            {
                stayingFor = value;
                FirePropertyChanged("StayingFor");
            }
        }

        /// <summary>
        /// Changing Days recalculates nothing. RoomRent, TotalAmount, ST, LuxuryTax, Disc,
        /// FinalDisc and GuestCharge keep their old values until the caller sets them.
        /// </summary>
        private int days = 0;
        public int Days
        {
            get
            {
                return days;
            }
            // Zero and negative day counts are stored as given. The notice fires for them the same
            // as for positive ones.
            set
            {
                days = value;
                FirePropertyChanged("Days");
            }
        }

        /// <summary>
        /// Not checked against Gents, Ladies and Children; nothing here keeps the total equal to
        /// their sum.
        /// </summary>
        private int totalNumbers = 0;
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
        /// Gents, Ladies and Children raise no notice, while TotalNumbers does. A view showing all
        /// four sees the total change at once and the parts only after it re-reads.
        /// </summary>
        private int gents = 0;
        public int Gents
        {
            get
            {
                return gents;
            }
            set
            {
                gents = value;
            }
        }

        private int ladies = 0;
        public int Ladies
        {
            get
            {
                return ladies;
            }
            set
            {
                ladies = value;
            }
        }

        private int children = 0;
        public int Children
        {
            get
            {
                return children;
            }
            set
            {
                children = value;
            }
        }

        /// <summary>
        /// Counters are stored whole. Nothing here increments them, so each assignment replaces the
        /// value and the caller must add one to the old count itself.
        /// </summary>
        private int checkInCount = 0;
        public int CheckInCount
        {
            get
            {
                return checkInCount;
            }
            set
            {
                checkInCount = value;
                FirePropertyChanged("CheckInCount");
            }
        }

        /// <summary>
        /// Kept apart from CheckInCount and OccupancyCount. Setting any one of them leaves the
        /// other two unchanged.
        /// </summary>
        private int reservationCount = 0;
        public int ReservationCount
        {
            get
            {
                return reservationCount;
            }
            set
            {
                reservationCount = value;
                FirePropertyChanged("ReservationCount");
            }
        }

        /// <summary>
        /// Replacing Room is silent, while replacing RoomType notifies. A view bound to both
        /// refreshes only the type on assignment.
        /// </summary>
        private CommonMstData room = new CommonMstData();
        public CommonMstData Room
        {
            get
            {
                return room;
            }
            set
            {
                room = value;
            }
        }

        private CommonMstData roomType = new CommonMstData();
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
        /// Free text with no limit and no change notice.
        /// </summary>
        private string remarks = string.Empty;
        public string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
            }
        }

        /// <summary>
        /// Reservation date and time are two separate strings with no format check, unlike FromDate
        /// and ToDate, which are DateTime values.
        /// </summary>
        private string reservationDate = string.Empty;
        public string ReservationDate
        {
            get
            {
                return reservationDate;
            }
            set
            {
                reservationDate = value;
            }
        }

        private string reservationTime = string.Empty;
        public string ReservationTime
        {
            get
            {
                return reservationTime;
            }
            set
            {
                reservationTime = value;
            }
        }

        /// <summary>
        /// A text reservation number. Unlike VoucherNo, it raises a change notice when set.
        /// </summary>
        private string resvNo = string.Empty;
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

        /// <summary>
        /// A decimal rather than an int, so a fractional value such as 1.5 is stored as given. It
        /// starts at 0.00M and raises no notice.
        /// </summary>
        private decimal noOfRooms = 0.00M;
        public decimal NoOfRooms
        {
            get
            {
                return noOfRooms;
            }
            set
            {
                noOfRooms = value;
            }
        }

        /// <summary>
        /// Stored text only; nothing in this class evaluates Formula1 to Formula5.
        /// </summary>
        private string formula1 = string.Empty;
        public string Formula1
        {
            get
            {
                return formula1;
            }
            set
            {
                formula1 = value;
                // Each formula setter notifies under its own name only. Changing Formula1 sends no
                // notice for the other four.
                FirePropertyChanged("Formula1");
            }
        }

        private string formula2 = string.Empty;
        public string Formula2
        {
            get
            {
                return formula2;
            }
            set
            {
                formula2 = value;
                FirePropertyChanged("Formula2");
            }
        }

        private string formula3 = string.Empty;
        public string Formula3
        {
            get
            {
                return formula3;
            }
            set
            {
                formula3 = value;
                FirePropertyChanged("Formula3");
            }
        }

        private string formula4 = string.Empty;
        public string Formula4
        {
            get
            {
                return formula4;
            }
            set
            {
                formula4 = value;
                FirePropertyChanged("Formula4");
            }
        }

        private string formula5 = string.Empty;
        public string Formula5
        {
            get
            {
                return formula5;
            }
            set
            {
                formula5 = value;
                FirePropertyChanged("Formula5");
            }
        }

        /// <summary>
        /// Stored as set; it is not derived here from TotalAmount, AdvancePaid or CollectedAmount.
        /// </summary>
        private decimal balance = 0.00M;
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
        /// A stored total only. With RoomRentPerDay at 1500.00 and Days at 3, RoomRent still reads
        /// whatever was last assigned, not 4500.00, until the caller sets it.
        /// </summary>
        private decimal roomRent = 0.00M;
        public decimal RoomRent
        {
            get
            {
                return roomRent;
            }
            set
            {
                roomRent = value;
                FirePropertyChanged("RoomRent");
            }
        }

        /// <summary>
        /// Replaced whole on each set. Nothing here adds RoomRent, GuestCharge, ST or LuxuryTax
        /// into it or subtracts Disc.
        /// </summary>
        private decimal totalAmount = 0.00M;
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

        /// <summary>
        /// Kept apart from GuestChargePerDay. Setting the per-day charge leaves this amount
        /// unchanged.
        /// </summary>
        private decimal guestCharge = 0.00M;
        public decimal GuestCharge
        {
            get
            {
                return guestCharge;
            }
            set
            {
                guestCharge = value;
                FirePropertyChanged("GuestCharge");
            }
        }

        /// <summary>
        /// Only the amount. AdvanceAccount holds where it was paid, and setting either one leaves
        /// the other unchanged.
        /// </summary>
        private decimal advancePaid = 0.00M;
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
        /// The advance account is text, while CashAccount and CardAccount are PartyMstData objects.
        /// </summary>
        private string advanceAccount = string.Empty;
        public string AdvanceAccount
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

        /// <summary>
        /// A plain decimal. Nothing here decides whether 10 means ten percent or a factor, and
        /// nothing applies it to Disc or DiscPerDay.
        /// </summary>
        private decimal discRate = 0.00M;
        public decimal DiscRate
        {
            get
            {
                return discRate;
            }
            set
            {
                discRate = value;
                FirePropertyChanged("DiscRate");
            }
        }

        /// <summary>
        /// The discount amount as assigned. It is not worked out from DiscRate or DiscPerDay.
        /// </summary>
        private decimal disc = 0.00M;
        public decimal Disc
        {
            get
            {
                return disc;
            }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
            }
        }

        /// <summary>
        /// Rate, per-day amount and total are three separate stored values, so setting STRate or
        /// STPerDay never updates ST. The LuxuryTax, Disc, FinalDisc, TotalAmount and GuestCharge
        /// groups follow the same rule.
        /// </summary>
        private decimal stRate = 0.00M;
        public decimal STRate
        {
            get
            {
                return stRate;
            }
            set
            {
                stRate = value;
                FirePropertyChanged("STRate");
            }
        }

        /// <summary>
        /// With STRate at 12 and RoomRentPerDay at 1000.00, this still reads its last assigned
        /// value. The caller must work out and set it.
        /// </summary>
        private decimal stPerDay = 0.00M;
        public decimal STPerDay
        {
            get
            {
                return stPerDay;
            }
            set
            {
                stPerDay = value;
                FirePropertyChanged("STPerDay");
            }
        }

        /// <summary>
        /// The whole-stay service-tax figure as assigned. It is not STPerDay times Days, and
        /// TotalTaxes is not updated when it changes.
        /// </summary>
        private decimal st = 0.00M;
        public decimal ST
        {
            get
            {
                return st;
            }
            set
            {
                st = value;
                FirePropertyChanged("ST");
            }
        }




        /// <summary>
        /// Same rate, per-day and total split as the ST group, each stored and notified on its own.
        /// </summary>
        private decimal luxuryTaxRate = 0.00M;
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

        private decimal luxuryTaxPerDay = 0.00M;
        public decimal LuxuryTaxPerDay
        {
            get
            {
                return luxuryTaxPerDay;
            }
            set
            {
                luxuryTaxPerDay = value;
                FirePropertyChanged("LuxuryTaxPerDay");
            }
        }

        /// <summary>
        /// Not derived from LuxuryTaxPerDay and Days, and not fed into TotalTaxes or TotalAmount.
        /// </summary>
        private decimal luxuryTax = 0.00M;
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
        /// The FinalDisc fields are stored apart from DiscRate, DiscPerDay and Disc, and setting
        /// either group leaves the other unchanged.
        /// </summary>
        private decimal finalDiscRate = 0.00M;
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

        private decimal finalDiscPerDay = 0.00M;
        /// <summary>
        /// Stored as assigned and not derived from FinalDiscRate, with its own notice name.
        /// </summary>
        public decimal FinalDiscPerDay
        {
            get
            {
                return finalDiscPerDay;
            }
            set
            {
                finalDiscPerDay = value;
                FirePropertyChanged("FinalDiscPerDay");
            }
        }

        private decimal finalDisc = 0.00M;
        /// <summary>
        /// Holds the last value set. Neither Disc nor TotalAmount changes when it is assigned.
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

        /// <summary>
        /// Not recomputed from RoomRentPerDay, GuestChargePerDay, STPerDay, LuxuryTaxPerDay or
        /// DiscPerDay; it holds what the caller last assigned.
        /// </summary>
        private decimal totalAmountPerDay = 0.00M;
        public decimal TotalAmountPerDay
        {
            get
            {
                return totalAmountPerDay;
            }
            set
            {
                totalAmountPerDay = value;
                FirePropertyChanged("TotalAmountPerDay");
            }
        }
        
        /// <summary>
        /// Stored apart from CustomerName and LastName, and setting any one of the names leaves the
        /// others unchanged.
        /// </summary>
        private string fullName = string.Empty;
        public string FullName
        {
            get
            {
                return fullName;
            }
            set
            {
                fullName = value;
                FirePropertyChanged("FullName");
            }
        }

        /// <summary>
        /// Notifies under "LastName" only. A view showing FullName does not refresh when LastName
        /// changes.
        /// </summary>
        private string lastName = string.Empty;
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

        /// <summary>
        /// Free text with no notice when it changes.
        /// </summary>
        private string description = string.Empty;
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        /// <summary>
        /// Group, Category and SubCategory are independent strings. Nothing checks that a
        /// SubCategory belongs to the Category or the Category to the Group.
        /// </summary>
        private string group = string.Empty;
        public string Group
        {
            get
            {
                return group;
            }
            set
            {
                group = value;
            }
        }

        /// <summary>
        /// A CommonMstData object rather than text like Group and Category. Replacing it raises no
        /// notice.
        /// </summary>
        private CommonMstData brand = new CommonMstData();
        public CommonMstData Brand
        {
            get
            {
                return brand;
            }
            set
            {
                brand = value;
            }
        }

        private string category = string.Empty;
        public string Category
        {
            get
            {
                return category;
            }
            set
            {
                category = value;
            }
        }

        private string subCategory = string.Empty;
        public string SubCategory
        {
            get
            {
                return subCategory;
            }
            set
            {
                subCategory = value;
            }
        }

        /// <summary>
        /// Raises no change notice and is not summed from ST and LuxuryTax; it holds only what was
        /// last assigned.
        /// </summary>
        private decimal totalTaxes = 0.00M;
        public decimal TotalTaxes
        {
            get
            {
                return totalTaxes;
            }
            set
            {
                totalTaxes = value;
            }
        }

        /// <summary>
        /// Replaced without notice, and kept apart from Company, Branch and the account objects
        /// even though they share the PartyMstData type.
        /// </summary>
        private PartyMstData party = new PartyMstData();
        public PartyMstData Party
        {
            get
            {
                return party;
            }
            set
            {
                party = value;
            }
        }

        private string nameForPrinting = string.Empty;//not in use

        /// <summary>
        /// Notifies under "OccupancyCount". It is not tied to TotalNumbers or to the guest counts.
        /// </summary>
        private int occupancyCount = 0;
        public int OccupancyCount
        {
            get
            {
                return occupancyCount;
            }
            set
            {
                occupancyCount = value;
                FirePropertyChanged("OccupancyCount");
            }
        }

        /// <summary>
        /// Zero on a fresh record and silent on change. Nothing here checks it against any list of
        /// items.
        /// </summary>
        private int menuItemId = 0;
        public int MenuItemId
        {
            get
            {
                return menuItemId;
            }
            set
            {
                menuItemId = value;
            }
        }

        /// <summary>
        /// Replacing the price list notifies, but no rate or amount is re-read from it here.
        /// </summary>
        private CommonMstData priceList = new CommonMstData();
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

        /// <summary>
        /// Uses the lower-case name Vouchertype. A binding path or notice written as "VoucherType"
        /// would not match it.
        /// </summary>
        private CommonMstData vouchertype = new CommonMstData();
        public CommonMstData Vouchertype
        {
            get
            {
                return vouchertype;
            }
            set
            {
                vouchertype = value;
            }
        }

        /// <summary>
        /// Check-in time and date are free strings, separate from FromDate, ToDate, Date and Time.
        /// Nothing keeps them consistent.
        /// </summary>
        private string checkInTime = string.Empty;
        public string CheckInTime
        {
            get
            {
                return checkInTime;
            }
            set
            {
                checkInTime = value;
            }
        }

        private string checkInDate = string.Empty;
        public string CheckInDate
        {
            get
            {
                return checkInDate;
            }
            set
            {
                checkInDate = value;
            }
        }

        /// <summary>
        /// Replacing the tax class notifies, but STRate and LuxuryTaxRate are not re-read from it.
        /// </summary>
        private CommonMstData taxClass = new CommonMstData();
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

        private decimal discPerDay = 0.00M;
        public decimal DiscPerDay
        {
            get
            {
                return discPerDay;
            }
            set
            {
                discPerDay = value;
                FirePropertyChanged("DiscPerDay");
            }
        }

        /// <summary>
        /// Read by nothing in this class. RoomRent and TotalAmountPerDay keep their own values when
        /// it changes.
        /// </summary>
        private decimal roomRentPerDay = 0.00M;
        public decimal RoomRentPerDay
        {
            get
            {
                return roomRentPerDay;
            }
            set
            {
                roomRentPerDay = value;
                FirePropertyChanged("RoomRentPerDay");
            }
        }

        /// <summary>
        /// An auto-implemented property, so it has no named field and starts at 0. It raises no
        /// notice, and notifying would need it written out as a full property.
        /// </summary>
        public int RNo { get; set; }

        /// <summary>
        /// Like CardAccount and CashAccount, it notifies when the whole object is replaced, but
        /// edits inside the held object raise nothing from here.
        /// </summary>
        private PartyMstData incomeAccount = new PartyMstData();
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

        /// <summary>
        /// The per-day guest charge as set. GuestCharge is not recomputed from it and Days.
        /// </summary>
        private decimal guestChargePerDay = 0.00M;
        public decimal GuestChargePerDay
        {
            get
            {
                return guestChargePerDay;
            }
            set
            {
                guestChargePerDay = value;
                FirePropertyChanged("GuestChargePerDay");
            }
        }

        /// <summary>
        /// The account object for card payments. Card holds the amount, and setting either leaves
        /// the other unchanged.
        /// </summary>
        private PartyMstData cardAccount = new PartyMstData();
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
        /// Held as a PartyMstData object, while the report row holds the cash account as text.
        /// Moving a value between the two needs a conversion.
        /// </summary>
        private PartyMstData cashAccount = new PartyMstData();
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

        /// <summary>
        /// Replacing the object notifies under "Gender". GenderStr keeps its own text until set
        /// separately.
        /// </summary>
        private CommonMstData gender = new CommonMstData();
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

        private CommonMstData purpose = new CommonMstData();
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
        /// The chosen proof-of-identity entry. No document number field sits beside it in this
        /// class.
        /// </summary>
        private CommonMstData idProof = new CommonMstData();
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

        /// <summary>
        /// Cash and Card are separate amounts, each with its own notice. With Cash 500.00 and Card
        /// 300.00, CollectedAmount still reads whatever was last assigned, not 800.00.
        /// </summary>
        private decimal cash = 0.00M;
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

        private decimal card = 0.00M;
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
        /// Stored alone. Nothing subtracts it from CollectedAmount or adds it to Balance.
        /// </summary>
        private decimal refund = 0.00M;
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
        /// Text kept beside the Branch object. Nothing here copies one into the other, so setting
        /// Branch leaves BranchStr unchanged, and both must be set when both are shown. RoomStr,
        /// RoomTypeStr, GenderStr, CompanyStr and StayingForStr pair with Room, RoomType, Gender,
        /// Company and StayingFor the same way.
        /// </summary>
        private string branchStr = string.Empty;
        public string BranchStr
        {
            get
            {
                return branchStr;
            }
            set
            {
                branchStr = value;
                FirePropertyChanged("BranchStr");
            }
        }

        private string roomStr = string.Empty;
        public string RoomStr
        {
            get
            {
                return roomStr;
            }
            set
            {
                roomStr = value;
                FirePropertyChanged("RoomStr");
            }
        }

        private string roomTypeStr = string.Empty;
        public string RoomTypeStr
        {
            get
            {
                return roomTypeStr;
            }
            set
            {
                roomTypeStr = value;
                FirePropertyChanged("RoomTypeStr");
            }
        }

        private string genderStr = string.Empty;
        public string GenderStr
        {
            get
            {
                return genderStr;
            }
            set
            {
                genderStr = value;
                FirePropertyChanged("GenderStr");
            }
        }

        private string companyStr = string.Empty;
        public string CompanyStr
        {
            get
            {
                return companyStr;
            }
            set
            {
                companyStr = value;
                FirePropertyChanged("CompanyStr");
            }
        }

        private string stayingForStr = string.Empty;
        public string StayingForStr
        {
            get
            {
                return stayingForStr;
            }
            set
            {
                stayingForStr = value;
                FirePropertyChanged("StayingForStr");
            }
        }

        /// <summary>
        /// Free text that notifies on change. Nothing here fills it from any sign-in.
        /// </summary>
        private string userName = string.Empty;
        public string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                userName = value;
                FirePropertyChanged("UserName");
            }
        }

        /// <summary>
        /// Unlike the report row, Time here raises a change notice.
        /// </summary>
        private string time = string.Empty;
        public string Time
        {
            get
            {
                return time;
            }
            set
            {
                time = value;
                FirePropertyChanged("Time");
            }
        }

        /// <summary>
        /// Not summed from Cash and Card; each amount holds only what was last assigned.
        /// </summary>
        private decimal collectedAmount = 0.00M;
        public decimal CollectedAmount
        {
            get
            {
                return collectedAmount;
            }
            set
            {
                collectedAmount = value;
                FirePropertyChanged("CollectedAmount");
            }
        }

        /// <summary>
        /// Handlers attached here run one after another in the order they were added, on the thread
        /// that ran the setter, before the setter returns.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Same rule as the report row. No event is raised without a handler, and a null or empty
        /// name is dropped, so WPF's "all properties changed" signal can never be sent from here.
        /// Each name string must match its property exactly, and assigning an unchanged value still
        /// raises the event.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // With no subscriber, for instance a record filled in code before any view binds to
            // it, each notifying setter is just a store.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // This record is passed as sender, so one handler attached to many records can
                    // tell which record changed.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
