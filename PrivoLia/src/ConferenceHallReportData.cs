/*
 * Holds one row of hall and reservation report data. It covers a date range, guest and contact
 * details, room and rate figures, taxes, discounts, payments and counts, and lets a bound view
 * observe changes through INotifyPropertyChanged. The class computes nothing: every amount, rate
 * and count is whatever the caller assigns, so per-day figures, totals and balances agree only if
 * the code that fills the object makes them agree. Setters that call FirePropertyChanged raise
 * PropertyChanged with their own property name, while the rest only store the value. The two
 * AsyyyyMMdd getters derive text from the date range on every read.
 */
using PrivoLia.PMSModel;
using TalleTor;
using TalleTor.Constants;
using System;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Windows.Controls;


namespace PrivoLia
{
    /// <summary>
    /// Each instance is independent: all state lives in private instance fields, there are no
    /// static members, and the only outward hook is the PropertyChanged event that listeners attach
    /// to.
    /// </summary>
    public class ConferenceHallReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// Both range bounds start at the local clock time of construction, time of day included,
        /// so an object that is never filled in reports a zero-length range ending at the moment it
        /// was created.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now; 
        /// <summary>
        /// Dates and times outside the range are kept as strings, so this class neither parses nor
        /// validates them; whatever text the caller stores comes back unchanged, and an unset one
        /// reads as empty text.
        /// </summary>
        private string date = string.Empty;
        /// <summary>
        /// Voucher and reservation numbers are text, not numbers, so leading zeros or letters
        /// survive as given and nothing checks their format or uniqueness.
        /// </summary>
        private string voucherNo = string.Empty;
        private string gCOVoucherNo = string.Empty;
        private string rRVoucherNo = string.Empty;
        private string branch = string.Empty; 
        private string executive = string.Empty;
        private string resvNo = string.Empty;
         
        private string agent = string.Empty;
        
        private string customerName = string.Empty;
        private string lastName = string.Empty;
        
        private string mobile = string.Empty;
        /// <summary>
        /// Age, grace and day counts are int and default to zero; nothing here rejects negative
        /// values.
        /// </summary>
        private int age = 0; 
        private string gender = string.Empty; 
        private string company = string.Empty;
        private string incomeAccount = string.Empty;
        private string address1 = string.Empty; 
        private string address2 = string.Empty; 
        private string city = string.Empty; 
        private string pin = string.Empty; 
        private string phone = string.Empty; 
        private string email = string.Empty; 
        private string intermediateDate = string.Empty; 
        private string intermediateTime = string.Empty; 
        private int grace = 0; 
        private int checkIndays = 0; 
        private string stayingFor = string.Empty;
        /// <summary>
        /// Declared as decimal, so fractional values are accepted as stored.
        /// </summary>
        private decimal totalNumbers = 0; 
        private string reservationDate = string.Empty; 
        private string reservationTime = string.Empty; 
        private string checkInDate = string.Empty; 
        private string checkInTime = string.Empty; 
        private int days = 0; 
        private string room = string.Empty; 
        private string roomType = string.Empty;
         
        private string priceList = string.Empty;
         
        /// <summary>
        /// Money figures come as groups of rate, per-day value and total (discount, the one named
        /// ST, luxury tax, final discount), plus per-day and total for rent and amount. All default
        /// to zero, and the class keeps no link inside a group, so setting DiscRate leaves
        /// DiscPerDay and Disc as they were.
        /// </summary>
        private decimal roomRentPerDay = 0; 
        private decimal roomRent = 0; 
        private decimal discRate = 0; 
        private decimal discPerDay = 0;
        private decimal disc = 0;
        private decimal stRate = 0;
        private decimal stPerDay = 0;
        private decimal st = 0;
        private decimal luxuryTaxRate = 0;
        private decimal luxuryTaxPerDay = 0; 
        private decimal luxuryTax = 0;
        private decimal finalDiscRate = 0;
         
        private decimal finalDiscPerDay = 0;
        private decimal finalDisc = 0;
         
        private decimal totalAmountPerDay = 0;
        private decimal totalAmount = 0;
        private decimal amountDue = 0;
        private decimal advancePaid = 0;
        /// <summary>
        /// The VAT rate and amount are stored separately and neither is derived from the other or
        /// from TotalAmount.
        /// </summary>
        private decimal vatRate = 0;
        private decimal vat = 0;
        /// <summary>
        /// Account names and the cash and card amounts are set one by one; nothing checks that Cash
        /// plus Card matches TotalPaid or PaidAmount.
        /// </summary>
        private string cashAccount = string.Empty;
        private string cardAccount = string.Empty;
        private decimal cash = 0;
        private decimal card = 0;
        private string checkInVNo = string.Empty;
        /// <summary>
        /// Each payment figure is an independent decimal starting at zero; Balance, Refund and
        /// NetCash are not computed from the others here.
        /// </summary>
        private decimal totalPaid = 0; 
        private decimal paidAmount = 0; 
        private decimal payment = 0; 
        private decimal balance = 0; 
        private decimal refund = 0; 
        private decimal netCash = 0; 
        /// <summary>
        /// These counts are decimals, not integers, so a caller summing them keeps decimal
        /// arithmetic.
        /// </summary>
        private decimal checkInCount = 0; 
        private decimal reservationCount = 0; 
        private string fullName = string.Empty;
        private int rank = 0;
         
        private string remarks = string.Empty;
        private decimal deductions = 0;
        private decimal charges =0;  

        /// <summary>
        /// A new CommonMstData is built with its parameterless constructor for every instance, as
        /// part of constructing this object.
        /// </summary>
        private PrivoLia.CommonMstData hCompany = new PrivoLia.CommonMstData();
        private string companyAddress1 = string.Empty;
        private int menuItemId = 0;
         
        private string cardNo = string.Empty;
        private string checkOutTime = string.Empty;
        private string checkOutDate = string.Empty;
        private decimal lastDisc = 0;
        private decimal checkInRooms = 0;
        private decimal resRooms = 0;
        private decimal totalRooms = 0;
        private decimal guestCharge = 0;
        private decimal guestChargePerDay = 0;
         
        /// <summary>
        /// Formula texts are stored as plain strings and are not evaluated anywhere in this class.
        /// </summary>
        private string formula1 = string.Empty;
        private string formula2 = string.Empty;
        private string formula3 = string.Empty;
        private string formula4 = string.Empty;
        private string formula5 = string.Empty;
        private string time = string.Empty;
        private string userName = string.Empty;

        /// <summary>
        /// Time, UserName, TotalRooms, GuestCharge, GuestChargePerDay, CheckInRooms and ResRooms
        /// only assign and raise no PropertyChanged, so a view bound to them shows a new value only
        /// when it reads the property again.
        /// </summary>
        public string Time
        {
            get { return time; }
            set { time = value; }
        }
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }
        public decimal TotalRooms
        {
            get { return totalRooms; }
            set { totalRooms = value; }
        }
        public decimal GuestCharge
        {
            get { return guestCharge; }
            set { guestCharge = value; }
        }
        public decimal GuestChargePerDay
        {
            get { return guestChargePerDay; }
            set { guestChargePerDay = value; }
        }
        public decimal CheckInRooms
        {
            get { return checkInRooms; }
            set { checkInRooms = value; }
        }
        public decimal ResRooms
        {
            get { return resRooms; }
            set { resRooms = value; }
        }
        /// <summary>
        /// Notifying setters assign the field before calling FirePropertyChanged, so a handler that
        /// reads the property inside the event sees the new value. There is no equality check, so
        /// assigning the same value again still raises the event.
        /// </summary>
        public decimal LastDisc
        {
            get { return lastDisc; }
            set
            {
                lastDisc = value;
                FirePropertyChanged("LastDisc");
            }
        }
        public string CheckOutDate
        {
            get { return checkOutDate; }
            set
            {
                checkOutDate = value;
                FirePropertyChanged("CheckOutDate");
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
        /// Defaults to zero until the caller assigns an id.
        /// </summary>
        public int MenuItemId
        {
            get
            {
                return menuItemId;
            }
            set
            {
                menuItemId = value;
                FirePropertyChanged("MenuItemId");
            }
        }
        /// <summary>
        /// Charges and Deductions are stored as given and are not folded into TotalAmount,
        /// AmountDue or Balance by this class.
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
        /// <summary>
        /// Changing FromDate raises only "FromDate"; FromDateAsyyyyMMdd is recomputed from it but
        /// gets no event of its own, so a view bound to the text form is not told to refresh.
        /// </summary>
        public DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                fromDate = value;
                FirePropertyChanged("FromDate");
            }
        } 
        /// <summary>
        /// Formats on every read with a four-digit year, two-digit month and two-digit day joined
        /// by hyphens, for example month 3 and day 9 give text ending in "-03-09". The time of day
        /// is dropped, so the clock time held by a default FromDate does not show.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get { return FromDate.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Nothing compares ToDate with FromDate, so a range whose end precedes its start is stored
        /// as given.
        /// </summary>
        public DateTime ToDate
        {
            get { return toDate; }
            set
            {
                toDate = value;
                FirePropertyChanged("ToDate");
            }
        } 
        /// <summary>
        /// Like the FromDate form, this is derived on each read from ToDate and has no change
        /// notification of its own.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get { return ToDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Date, VoucherNo, RRVoucherNo, Branch, Executive and Agent only assign, so changes to
        /// them are not announced to bound views.
        /// </summary>
        public string Date
        {
            get { return date; }
            set { date = value; }
        }

        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        } 
        public string RRVoucherNo
        {
            get { return rRVoucherNo; }
            set { rRVoucherNo = value; }
        }
        public string Branch
        {
            get { return branch; }
            set { branch = value; }
        }
        public string Executive
        {
            get { return executive; }
            set { executive = value; }
        }
        public string Agent
        {
            get { return agent; }
            set { agent = value; }
        }
        /// <summary>
        /// ResvNo notifies on change, unlike the voucher numbers above it.
        /// </summary>
        public string ResvNo
        {
            get { return resvNo; }
            set { resvNo = value;
                FirePropertyChanged("ResvNo");
            }
        }
        /// <summary>
        /// CustomerName only assigns while LastName notifies, so a view bound to both refreshes on
        /// its own only for LastName.
        /// </summary>
        public string CustomerName
        {
            get { return customerName; }
            set { customerName = value; }
        }
        public string LastName
        {
            get { return lastName; }
            set {
                lastName = value;
                FirePropertyChanged("LastName");
            }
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
        /// Age accepts any int, negative included, and raises no event.
        /// </summary>
        public int Age
        {
            get { return age; }
            set { age = value; }
        }
        public string Gender
        {
            get { return gender; }
            set {
                gender = value;
                FirePropertyChanged("Gender");
            }
        }
        public string Company
        {
            get { return company; }
            set
            {
                company = value;
                FirePropertyChanged("Company");
            }
        }

        /// <summary>
        /// The account is held as text and is not matched against CashAccount or CardAccount.
        /// </summary>
        public string IncomeAccount
        {
            get { return incomeAccount; }
            set
            {
                incomeAccount = value;
                FirePropertyChanged("IncomeAccount");
            }
        }
        /// <summary>
        /// Address, City, Pin and Phone only assign; Mobile and Email, by contrast, notify.
        /// </summary>
        public string Address1
        {
            get { return address1; }
            set { address1 = value; }
        }
        public string Address2
        {
            get { return address2; }
            set { address2 = value; }
        }
        public string City
        {
            get { return city; }
            set { city = value; }
        }
        public string Pin
        {
            get { return pin; }
            set { pin = value; }
        }
        public string Phone
        {
            get { return phone; }
            set { phone = value; }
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
        /// <summary>
        /// These are strings, so whatever date and time text the caller builds is shown verbatim.
        /// </summary>
        public string IntermediateDate
        {
            get { return intermediateDate; }
            set
            {
                intermediateDate = value;
                FirePropertyChanged("IntermediateDate");
            }
        }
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
        /// Grace is an int with no range check and notifies on change.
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
        public int CheckIndays
        {
            get { return checkIndays; }
            set
            {
                checkIndays = value;
                FirePropertyChanged("CheckIndays");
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
        /// TotalNumbers is a decimal, so fractional values are kept as stored.
        /// </summary>
        public decimal TotalNumbers
        {
            get { return totalNumbers; }
            set
            {
                totalNumbers = value;
                FirePropertyChanged("TotalNumbers");
            }
        }
        /// <summary>
        /// Reservation and check-in dates and times only assign and raise no event, unlike the
        /// check-out ones, which notify.
        /// </summary>
        public string ReservationDate
        {
            get { return reservationDate; }
            set { reservationDate = value; }
        }
        public string ReservationTime
        {
            get { return reservationTime; }
            set { reservationTime = value; }
        }
        public string CheckInDate
        {
            get { return checkInDate; }
            set { checkInDate = value; }
        }
        public string CheckInTime
        {
            get { return checkInTime; }
            set { checkInTime = value; }
        }
        /// <summary>
        /// Days is not used to compute any amount here.
        /// </summary>
        public int Days
        {
            get { return days; }
            set {
                days = value;
                FirePropertyChanged("Days");
            }
        }
        public string Room
        {
            get { return room; }
            set {
                room = value;
                FirePropertyChanged("Room");
            }
        }
        public string RoomType
        {
            get { return roomType; }
            set
            {
                roomType = value;
                FirePropertyChanged("RoomType");
            }
        }
        public string PriceList
        {
            get { return priceList; }
            set
            {
                priceList = value;
                FirePropertyChanged("PriceList");
            }
        }
        /// <summary>
        /// The total is not derived from the per-day value: with Days 3 and RoomRentPerDay 1000,
        /// RoomRent stays 0 until the caller assigns 3000 or another figure itself.
        /// </summary>
        public decimal RoomRentPerDay
        {
            get { return roomRentPerDay; }
            set
            {
                roomRentPerDay = value;
                FirePropertyChanged("RoomRentPerDay");
            }
        }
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
        /// A rate is stored exactly as given; this class applies no percentage or scaling to it.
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
        public decimal DiscPerDay
        {
            get { return discPerDay; }
            set
            {
                discPerDay = value;
                FirePropertyChanged("DiscPerDay");
            }
        }
        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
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
        /// ST is the stored total for its group and is not derived from STRate or STPerDay.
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
        public decimal LuxuryTaxRate
        {
            get { return luxuryTaxRate; }
            set
            {
                luxuryTaxRate = value;
                FirePropertyChanged("LuxuryTaxRate");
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
        public decimal LuxuryTax
        {
            get { return luxuryTax; }
            set
            {
                luxuryTax = value;
                FirePropertyChanged("LuxuryTax");
            }
        }
        /// <summary>
        /// FinalDisc, FinalDiscPerDay and FinalDiscRate are three independent values; changing one
        /// raises an event only for that one.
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
        public decimal FinalDiscPerDay
        {
            get { return finalDiscPerDay; }
            set {
                finalDiscPerDay = value;
                FirePropertyChanged("FinalDiscPerDay");
            }
        }
        public decimal FinalDiscRate
        {
            get { return finalDiscRate; }
            set {
                finalDiscRate = value;
                FirePropertyChanged("FinalDiscRate");
            }
        }
        public decimal TotalAmountPerDay
        {
            get { return totalAmountPerDay; }
            set {
                totalAmountPerDay = value;
                FirePropertyChanged("TotalAmountPerDay");
            }
        }
        /// <summary>
        /// TotalAmount is whatever the caller computed; it is not rebuilt from rent, discounts or
        /// taxes here.
        /// </summary>
        public decimal TotalAmount
        {
            get { return totalAmount; }
            set {
                totalAmount = value;
                FirePropertyChanged("TotalAmount");
            }
        }
        /// <summary>
        /// AmountDue and AdvancePaid are independent, so AmountDue is not reduced when AdvancePaid
        /// changes.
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
        public decimal AdvancePaid
        {
            get { return advancePaid; }
            set
            {
                advancePaid = value;
                FirePropertyChanged("AdvancePaid");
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
        /// <summary>
        /// VAT is not recomputed when VATRate changes.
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
        public string CashAccount
        {
            get { return cashAccount; }
            set
            {
                cashAccount = value;
                FirePropertyChanged("CashAccount");
            }
        }
        public string CardAccount
        {
            get { return cardAccount; }
            set
            {
                cardAccount = value;
                FirePropertyChanged("CardAccount");
            }
        }
        /// <summary>
        /// Cash and Card amounts are separate decimals; negative values are accepted.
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
        public decimal Card
        {
            get { return card; }
            set
            {
                card = value;
                FirePropertyChanged("Card");
            }
        }
        public string CheckInVNo
        {
            get { return checkInVNo; }
            set
            {
                checkInVNo = value;
                FirePropertyChanged("CheckInVNo");
            }
        }
        /// <summary>
        /// TotalPaid, Payment and PaidAmount are three separate stored figures, none derived from
        /// another.
        /// </summary>
        public decimal TotalPaid
        {
            get { return totalPaid; }
            set
            {
                totalPaid = value;
                FirePropertyChanged("TotalPaid");
            }
        }
        public decimal Payment
        {
            get { return payment; }
            set
            {
                payment = value;
                FirePropertyChanged("Payment");
            }
        }
        public decimal PaidAmount
        {
            get { return paidAmount; }
            set
            {
                paidAmount = value;
                FirePropertyChanged("PaidAmount");
            }
        }
        /// <summary>
        /// Balance and Refund may be negative, since nothing bounds them.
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
        public decimal Refund
        {
            get { return refund; }
            set
            {
                refund = value;
                FirePropertyChanged("Refund");
            }
        }
        public decimal NetCash
        {
            get { return netCash; }
            set
            {
                netCash = value;
                FirePropertyChanged("NetCash");
            }
        }
        /// <summary>
        /// Counts notify on change and are not derived from CheckInRooms or ResRooms.
        /// </summary>
        public decimal CheckInCount
        {
            get { return checkInCount; }
            set
            {
                checkInCount = value;
                FirePropertyChanged("CheckInCount");
            }
        }
        public decimal ReservationCount
        {
            get { return reservationCount; }
            set
            {
                reservationCount = value;
                FirePropertyChanged("ReservationCount");
            }
        }
        /// <summary>
        /// Rank only assigns, with no event.
        /// </summary>
        public int Rank
        {
            get { return rank; }
            set { rank = value; }
        }
        public string FullName
        {
            get { return fullName; }
            set
            {
                fullName = value;
                FirePropertyChanged("FullName");
            }
        }
        /// <summary>
        /// Remarks only assigns, with no event.
        /// </summary>
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        /// <summary>
        /// Each of Formula1 to Formula5 stores its text and notifies under its own name.
        /// </summary>
        public string Formula1
        {
            get { return formula1; }
            set {
                formula1 = value;
                FirePropertyChanged("Formula1");
            }
        }
        public string Formula2
        {
            get { return formula2; }
            set {
                formula2 = value;
                FirePropertyChanged("Formula2");
            }
        }
        public string Formula3
        {
            get { return formula3; }
            set {
                formula3 = value;
                FirePropertyChanged("Formula3");
            }
        }
        public string Formula4
        {
            get { return formula4; }
            set {
                formula4 = value;
                FirePropertyChanged("Formula4");
            }
        }
        public string Formula5
        {
            get { return formula5; }
            set {
                formula5 = value;
                FirePropertyChanged("Formula5");
            }
        }
        /// <summary>
        /// Listeners subscribe here; while none are attached, FirePropertyChanged does nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged synchronously on the calling thread with this object as sender,
        /// and skips a null or empty name, although each caller in this class passes a non-empty
        /// literal. Handlers run inside the setter, so an exception thrown by a handler surfaces
        /// from the property assignment after the field has already changed.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
