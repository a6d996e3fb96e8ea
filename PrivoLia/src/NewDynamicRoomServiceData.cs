using System;
using System.ComponentModel;
using System.Data.SqlClient;
using BrivaVio;
using TalleTor;
namespace PrivoLia
{
    /// <summary>
    /// Holds one record's values for the front-office and billing screens. No setter here computes
    /// or adjusts any other value, so totals, taxes, per-day amounts and balances stay exactly as
    /// callers last assigned them. String values start empty rather than null, and numbers start at
    /// zero, until a caller assigns them.
    /// </summary>
    public class NewDynamicRoomServiceData : INotifyPropertyChanged
    {
        /// <summary>
        /// Captured when the instance is created, including the time of day. ToDate, AsAtDate,
        /// FromTime and ToTime each read the clock separately, so on a new record they can differ
        /// by a few ticks.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        /// <summary>
        /// Get or set FromDate
        /// </summary>
        public DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                // The field is stored before the event is raised, so handlers that read FromDate
                // see the new value. If a handler throws, the new value stays stored and the
                // exception passes out of the setter.
                fromDate = value;
                FirePropertyChanged("FromDate");
            }
        }
        /// <summary>
        /// Year, month and day with four, two and two digits; the time of day is dropped. Every
        /// part is zero-padded, so these strings sort as plain text in date order. The year comes
        /// from the current culture's calendar.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return this.FromDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Get FromDate as dd-MM-yyyy
        /// </summary>
        public string FromDateAsddMMyyyy
        {
            get
            {
                return this.FromDate.ToString("dd-MM-yyyy");
            }
        }
        /// <summary>
        /// Nothing here keeps ToDate on or after FromDate; either can be set to any value
        /// independently.
        /// </summary>
        private DateTime toDate = DateTime.Now;
        /// <summary>
        /// Get or set ToDate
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
        /// Same rules as FromDateAsyyyyMMdd: zero-padded, time of day dropped, and no notification
        /// when ToDate changes.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return this.ToDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Day first, so these strings do not sort in date order as text.
        /// </summary>
        public string ToDateAsddMMyyyy
        {
            get
            {
                return this.ToDate.ToString("dd-MM-yyyy");
            }
        }
        /// <summary>
        /// Stored as text with no parsing or checking here; its format is whatever the caller
        /// assigns. The same holds for CheckInDate, CheckInTime, ReservationDate, CheckOutDate and
        /// the other date and time strings.
        /// </summary>
        private string date = string.Empty;
        /// <summary>
        /// Get or set date
        /// </summary>
        public string Date
        {
            get { return date; }
            set { date = value; }
        }
        private string voucherNo = string.Empty;
        /// <summary>
        /// Get or set VoucherNo
        /// </summary>
        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }
        private string rRVoucherNo = string.Empty;
        /// <summary>
        /// Get or set RRVoucherNo
        /// </summary>
        public string RRVoucherNo
        {
            get { return rRVoucherNo; }
            set { rRVoucherNo = value; }
        }
        private string branch = string.Empty;
        /// <summary>
        /// Get or set Branch
        /// </summary>
        public string Branch
        {
            get { return branch; }
            set { branch = value; }
        }
        private string executive = string.Empty;
        /// <summary>
        /// Get or set Executive
        /// </summary>
        public string Executive
        {
            get { return executive; }
            set { executive = value; }
        }
        private string agent = string.Empty;
        /// <summary>
        /// Get or set Agent
        /// </summary>
        public string Agent
        {
            get { return agent; }
            set { agent = value; }
        }
        private string customerName = string.Empty;
        /// <summary>
        /// Get or set CustomerName
        /// </summary>
        public string CustomerName
        {
            get { return customerName; }
            set { customerName = value; }
        }
        private int age = 0;
        /// <summary>
        /// Get or set Age
        /// </summary>
        public int Age
        {
            get { return age; }
            set { age = value; }
        }
        private string company = string.Empty;
        /// <summary>
        /// Get or set Company
        /// </summary>
        public string Company
        {
            get { return company; }
            set { company = value; }
        }
        string vouchertype = string.Empty;
        /// <summary>
        /// Get or set Vouchertype
        /// </summary>
        public string Vouchertype
        {
            get { return vouchertype; }
            set { vouchertype = value; }
        }
        private string address1 = string.Empty;
        /// <summary>
        /// Get or set Address1
        /// </summary>
        public string Address1
        {
            get { return address1; }
            set { address1 = value; }
        }
        private string address2 = string.Empty;
        /// <summary>
        /// Get or set Address2
        /// </summary>
        public string Address2
        {
            get { return address2; }
            set { address2 = value; }
        }
        private string city = string.Empty;
        /// <summary>
        /// Get or set City
        /// </summary>
        public string City
        {
            get { return city; }
            set { city = value; }
        }
        private string pin = string.Empty;
        /// <summary>
        /// Get or set Pin
        /// </summary>
        public string Pin
        {
            get { return pin; }
            set { pin = value; }
        }
        private string phone = string.Empty;
        /// <summary>
        /// Get or set Phone
        /// </summary>
        public string Phone
        {
            get { return phone; }
            set { phone = value; }
        }
        /// <summary>
        /// Mobile notifies bound screens, but Phone above does not, even though both hold contact
        /// numbers.
        /// </summary>
        private string mobile = string.Empty;
        /// <summary>
        /// Get or set Mobile
        /// </summary>
        public string Mobile
        {
            get { return mobile; }
            set { mobile = value; FirePropertyChanged("Mobile"); }
        }
        private string email = string.Empty;
        /// <summary>
        /// Get or set email
        /// </summary>
        public string Email
        {
            get { return email; }
            set { email = value; FirePropertyChanged("Email"); }
        }
        private string comingFrom = string.Empty;
        /// <summary>
        /// Get or set ComingFrom
        /// </summary>
        public string ComingFrom
        {
            get { return comingFrom; }
            set { comingFrom = value; }
        }
        private string stayingFor = string.Empty;
        /// <summary>
        /// Get or set StayingFor
        /// </summary>
        public string StayingFor
        {
            get { return stayingFor; }
            set { stayingFor = value; FirePropertyChanged("StayingFor"); }
        }
        /// <summary>
        /// Days, NoOfDays, CheckIndays, OccupiedDays and AvailDays are separate stored values. None
        /// is derived from FromDate and ToDate or from each other, and NoOfDays is the only one
        /// that raises no notification.
        /// </summary>
        private int days = 0;
        /// <summary>
        /// Get or set Days
        /// </summary>
        public int Days
        {
            get { return days; }
            set { days = value; FirePropertyChanged("Days"); }
        }
        private decimal totalNumbers = 0;
        /// <summary>
        /// Get or set TotalNumbers
        /// </summary>
        public decimal TotalNumbers
        {
            get { return totalNumbers; }
            set { totalNumbers = value; FirePropertyChanged("TotalNumbers"); }
        }
        private int checkInCount = 0;
        /// <summary>
        /// Get or set CheckInCount
        /// </summary>
        public int CheckInCount
        {
            get { return checkInCount; }
            set { checkInCount = value; FirePropertyChanged("CheckInCount"); }
        }
        private int reservationCount = 0;
        /// <summary>
        /// Get or set ReservationCount
        /// </summary>
        public int ReservationCount
        {
            get { return reservationCount; }
            set { reservationCount = value; FirePropertyChanged("ReservationCount"); }
        }
        private string checkInTime = string.Empty;
        /// <summary>
        /// Get or set CheckInTime
        /// </summary>
        public string CheckInTime
        {
            get { return checkInTime; }
            set { checkInTime = value; }
        }
        /// <summary>
        /// Room1 and Room are separate fields. Setting one never changes the other, and neither
        /// raises a change notification.
        /// </summary>
        private string room1 = string.Empty;
        /// <summary>
        /// Get or set Room
        /// </summary>
        public string Room1
        {
            get { return room1; }
            set { room1 = value; }
        }
        private string room = string.Empty;
        /// <summary>
        /// Get or set Room
        /// </summary>
        public string Room
        {
            get { return room; }
            set { room = value; }
        }
        /// <summary>
        /// RoomType1 and RoomType are separate fields, and only RoomType raises a change
        /// notification.
        /// </summary>
        private string roomType1 = string.Empty;
        /// <summary>
        /// Get or set RoomType1
        /// </summary>
        public string RoomType1
        {
            get { return roomType1; }
            set { roomType1 = value; }
        }
        private string roomType = string.Empty;
        /// <summary>
        /// Get or set RoomType
        /// </summary>
        public string RoomType
        {
            get { return roomType; }
            set { roomType = value; FirePropertyChanged("RoomType"); }
        }
        private string remarks = string.Empty;
        /// <summary>
        /// Get or set Remarks
        /// </summary>
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        private string checkInDate = String.Empty;

        /// <summary>
        /// Backing field of Narration, whose property is declared much further down, beside Party.
        /// </summary>
        private string narration = string.Empty;
        /// <summary>
        /// Get or set CheckInDate
        /// </summary>
        public string CheckInDate
        {
            get { return checkInDate; }
            set { checkInDate = value; }
        }
        private string availRooms = string.Empty;
        /// <summary>
        /// Get or set AvailRooms
        /// </summary>
        public string AvailRooms
        {
            get { return availRooms; }
            set { availRooms = value; FirePropertyChanged("AvailRooms"); }
        }
        private string currentRoom = string.Empty;
        /// <summary>
        /// Get or set CurrentRoom
        /// </summary>
        public string CurrentRoom
        {
            get { return currentRoom; }
            set { currentRoom = value; FirePropertyChanged("CurrentRoom"); }
        }
        private string reservationDate = string.Empty;
        /// <summary>
        /// Get or set ReservationDate
        /// </summary>
        public string ReservationDate
        {
            get { return reservationDate; }
            set { reservationDate = value; }
        }
        private string reservationTime = string.Empty;
        /// <summary>
        /// Get or set ReservationTime
        /// </summary>
        public string ReservationTime
        {
            get { return reservationTime; }
            set { reservationTime = value; }
        }
        private string resvNo = string.Empty;
        /// <summary>
        /// Get or set ResvNo
        /// </summary>
        public string ResvNo
        {
            get { return resvNo; }
            set { resvNo = value; FirePropertyChanged("ResvNo"); }
        }
        private string status = string.Empty;
        /// <summary>
        /// Get or set Status
        /// </summary>
        public string Status
        {
            get { return status; }
            set { status = value; }
        }
        private int noOfRooms = 0;
        /// <summary>
        /// Get or set NoOfRooms
        /// </summary>
        public int NoOfRooms
        {
            get { return noOfRooms; }
            set { noOfRooms = value; }
        }
        private int occupiedRooms = 0;
        /// <summary>
        /// Get or set OccupiedRooms
        /// </summary>
        public int OccupiedRooms
        {
            get { return occupiedRooms; }
            set { occupiedRooms = value; }
        }
        /// <summary>
        /// Amount, TotalAmount, FinalAmount, AmountDue and BillValue are independent stores.
        /// Changing one leaves the others unchanged, so a caller recalculating a bill must assign
        /// each one it uses.
        /// </summary>
        private decimal amount = 0;
        /// <summary>
        /// Get or set Amount
        /// </summary>
        public decimal Amount
        {
            get { return amount; }
            set { amount = value; FirePropertyChanged("Amount"); }
        }
        private string formula1 = string.Empty;
        /// <summary>
        /// Get or set Formula1
        /// </summary>
        public string Formula1
        {
            get { return formula1; }
            set { formula1 = value; FirePropertyChanged("Formula1"); }
        }
        private string formula2 = string.Empty;
        /// <summary>
        /// Get or set Formula2
        /// </summary>
        public string Formula2
        {
            get { return formula2; }
            set { formula2 = value; FirePropertyChanged("Formula2"); }
        }
        private string formula3 = string.Empty;
        /// <summary>
        /// Get or set Formula3
        /// </summary>
        public string Formula3
        {
            get { return formula3; }
            set { formula3 = value; FirePropertyChanged("Formula3"); }
        }
        private string formula4 = string.Empty;
        /// <summary>
        /// Get or set Formula4
        /// </summary>
        public string Formula4
        {
            get { return formula4; }
            set { formula4 = value; FirePropertyChanged("Formula4"); }
        }
        private string formula5 = string.Empty;
        /// <summary>
        /// Get or set Formula5
        /// </summary>
        public string Formula5
        {
            get { return formula5; }
            set { formula5 = value; FirePropertyChanged("Formula5"); }
        }
        private decimal balance = 0;
        /// <summary>
        /// Get or set Balance
        /// </summary>
        public decimal Balance
        {
            get { return balance; }
            set { balance = value; FirePropertyChanged("Balance"); }
        }
        private string color = string.Empty;
        /// <summary>
        /// Get or set Color
        /// </summary>
        public string Color
        {
            get { return color; }
            set { color = value; FirePropertyChanged("Color"); }
        }
        private string size = string.Empty;
        /// <summary>
        /// Get or set Size
        /// </summary>
        public string Size
        {
            get { return size; }
            set { size = value; FirePropertyChanged("Size"); }
        }
        private string unit = string.Empty;
        /// <summary>
        /// Get or set Unit
        /// </summary>
        public string Unit
        {
            get { return unit; }
            set { unit = value; FirePropertyChanged("Unit"); }
        }
        private string product = string.Empty;
        /// <summary>
        /// Get or set Product
        /// </summary>
        public string Product
        {
            get { return product; }
            set { product = value; FirePropertyChanged("Product"); }
        }
        private string contraAccount = string.Empty;
        /// <summary>
        /// Get or set Contra
        /// </summary>
        public string ContraAccount
        {
            get { return contraAccount; }
            set { contraAccount = value; FirePropertyChanged("ContraAccount"); }
        }
        /// <summary>
        /// RoomRent, RoomRentPerDay, TotalRoomRent, AvailRoomRent and ToRoomRentPerDay are kept
        /// apart. Nothing here multiplies a per-day value by a day count to fill a total.
        /// </summary>
        private decimal roomRent = 0;
        /// <summary>
        /// Get or set RoomRent
        /// </summary>
        public decimal RoomRent
        {
            get { return roomRent; }
            set { roomRent = value; FirePropertyChanged("RoomRent"); }
        }
        private decimal totalAmount = 0;
        /// <summary>
        /// Get or set TotalAmount
        /// </summary>
        public decimal TotalAmount
        {
            get { return totalAmount; }
            set { totalAmount = value; FirePropertyChanged("TotalAmount"); }
        }
        private decimal guestCharge = 0;
        /// <summary>
        /// Get or set GuestCharge
        /// </summary>
        public decimal GuestCharge
        {
            get { return guestCharge; }
            set { guestCharge = value; FirePropertyChanged("GuestCharge"); }
        }
        private decimal advancePaid = 0;
        /// <summary>
        /// Get or set AdvancePaid
        /// </summary>
        public decimal AdvancePaid
        {
            get { return advancePaid; }
            set { advancePaid = value; FirePropertyChanged("AdvancePaid"); }
        }
        private string advanceAccount = string.Empty;
        /// <summary>
        /// Get or set AdvanceAccount
        /// </summary>
        public string AdvanceAccount
        {
            get { return advanceAccount; }
            set { advanceAccount = value; FirePropertyChanged("AdvanceAccount"); }
        }
        private string singleOccupancy = string.Empty;
        /// <summary>
        /// Get or set SingleOccupancy
        /// </summary>
        public string SingleOccupancy
        {
            get { return singleOccupancy; }
            set { singleOccupancy = value; FirePropertyChanged("SingleOccupancy"); }
        }
        private decimal cf = 0;
        /// <summary>
        /// Get or set CF
        /// </summary>
        public decimal CF
        {
            get { return cf; }
            set { cf = value; FirePropertyChanged("CF"); }
        }
        private decimal qty = 0;
        /// <summary>
        /// Get or set Qty
        /// </summary>
        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }
        private decimal totalQty = 0;
        /// <summary>
        /// Get or set TotalQty
        /// </summary>
        public decimal TotalQty
        {
            get { return totalQty; }
            set { totalQty = value; FirePropertyChanged("TotalQty"); }
        }
        private decimal qtyInBase = 0;
        /// <summary>
        /// Get or set QtyInBase
        /// </summary>
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set { qtyInBase = value; FirePropertyChanged("QtyInBase"); }
        }
        private decimal billValue = 0;
        /// <summary>
        /// Get or set BillValue
        /// </summary>
        public decimal BillValue
        {
            get { return billValue; }
            set { billValue = value; FirePropertyChanged("BillValue"); }
        }
        private decimal mrp = 0;
        /// <summary>
        /// Get or set MRP
        /// </summary>
        public decimal MRP
        {
            get { return mrp; }
            set { mrp = value; FirePropertyChanged("MRP"); }
        }
        private decimal rate = 0;
        /// <summary>
        /// Get or set Rate
        /// </summary>
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; FirePropertyChanged("Rate"); }
        }
        private decimal gross = 0;
        /// <summary>
        /// Get or set Gross
        /// </summary>
        public decimal Gross
        {
            get { return gross; }
            set { gross = value; FirePropertyChanged("Gross"); }
        }
        private decimal totalGross = 0;
        /// <summary>
        /// Get or set TotalGross
        /// </summary>
        public decimal TotalGross
        {
            get { return totalGross; }
            set { totalGross = value; FirePropertyChanged("TotalGross"); }
        }
        private decimal discRate = 0;
        /// <summary>
        /// Get or set DiscRate
        /// </summary>
        public decimal DiscRate
        {
            get { return discRate; }
            set { discRate = value; FirePropertyChanged("DiscRate"); }
        }
        private decimal disc = 0;
        /// <summary>
        /// Get or set Disc
        /// </summary>
        public decimal Disc
        {
            get { return disc; }
            set { disc = value; FirePropertyChanged("Disc"); }
        }
        private decimal totalDisc = 0;
        /// <summary>
        /// Get or set TotalDisc
        /// </summary>
        public decimal TotalDisc
        {
            get { return totalDisc; }
            set { totalDisc = value; FirePropertyChanged("TotalDisc"); }
        }
        private decimal stRate = 0;
        /// <summary>
        /// Get or set STRate
        /// </summary>
        public decimal STRate
        {
            get { return stRate; }
            set { stRate = value; FirePropertyChanged("STRate"); }
        }
        private decimal st = 0;
        /// <summary>
        /// Get or set ST
        /// </summary>
        public decimal ST
        {
            get { return st; }
            set { st = value; FirePropertyChanged("ST"); }
        }
        private decimal edCessRate = 0;
        /// <summary>
        /// Get or set EdCessRate
        /// </summary>
        public decimal EdCessRate
        {
            get { return edCessRate; }
            set { edCessRate = value; FirePropertyChanged("EdCessRate"); }
        }
        private decimal edCess = 0;
        /// <summary>
        /// Get or set EdCess
        /// </summary>
        public decimal EdCess
        {
            get { return edCess; }
            set { edCess = value; FirePropertyChanged("EdCess"); }
        }
        private decimal shEdCessRate = 0;
        /// <summary>
        /// Get or set SHEdCessRate
        /// </summary>
        public decimal SHEdCessRate
        {
            get { return shEdCessRate; }
            set { shEdCessRate = value; FirePropertyChanged("SHEdCessRate"); }
        }
        private decimal shEdCess = 0;
        /// <summary>
        /// Get or set SHEdCess
        /// </summary>
        public decimal SHEdCess
        {
            get { return shEdCess; }
            set { shEdCess = value; FirePropertyChanged("SHEdCess"); }
        }
        private decimal vatRate = 0;
        /// <summary>
        /// Get or set VATRate
        /// </summary>
        public decimal VATRate
        {
            get { return vatRate; }
            set { vatRate = value; FirePropertyChanged("VATRate"); }
        }
        private decimal vat = 0;
        /// <summary>
        /// Get or set VAT
        /// </summary>
        public decimal VAT
        {
            get { return vat; }
            set { vat = value; FirePropertyChanged("VAT"); }
        }
        private decimal totalVat = 0;
        /// <summary>
        /// Get or set TotalVAT
        /// </summary>
        public decimal TotalVAT
        {
            get { return totalVat; }
            set { totalVat = value; FirePropertyChanged("TotalVAT"); }
        }
        private decimal cstRate = 0;
        /// <summary>
        /// Get or set CSTRate
        /// </summary>
        public decimal CSTRate
        {
            get { return cstRate; }
            set { cstRate = value; FirePropertyChanged("CSTRate"); }
        }
        private decimal cst = 0;
        /// <summary>
        /// Get or set CST
        /// </summary>
        public decimal CST
        {
            get { return cst; }
            set { cst = value; FirePropertyChanged("CST"); }
        }
        private decimal net = 0;
        /// <summary>
        /// Get or set Net
        /// </summary>
        public decimal Net
        {
            get { return net; }
            set { net = value; FirePropertyChanged("Net"); }
        }
        private decimal totalNet = 0;
        /// <summary>
        /// Get or set TotalNet
        /// </summary>
        public decimal TotalNet
        {
            get { return totalNet; }
            set { totalNet = value; FirePropertyChanged("TotalNet"); }
        }
        private decimal cash = 0;
        /// <summary>
        /// Get or set Cash
        /// </summary>
        public decimal Cash
        {
            get { return cash; }
            set { cash = value; FirePropertyChanged("Cash"); }
        }
        private decimal card = 0;
        /// <summary>
        /// Get or set Card
        /// </summary>
        public decimal Card
        {
            get { return card; }
            set { card = value; FirePropertyChanged("Card"); }
        }
        private decimal refund = 0;
        /// <summary>
        /// Get or set Refund
        /// </summary>
        public decimal Refund
        {
            get { return refund; }
            set { refund = value; FirePropertyChanged("Refund"); }
        }
        private string cashAccount = string.Empty;
        /// <summary>
        /// Get or set CashAccount
        /// </summary>
        public string CashAccount
        {
            get { return cashAccount; }
            set { cashAccount = value; FirePropertyChanged("CashAccount"); }
        }
        private string cardAccount = string.Empty;
        /// <summary>
        /// Get or set CardAccount
        /// </summary>
        public string CardAccount
        {
            get { return cardAccount; }
            set { cardAccount = value; FirePropertyChanged("CardAccount"); }
        }
        private string userName = string.Empty;
        /// <summary>
        /// Get or set UserName
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set { userName = value; FirePropertyChanged("UserName"); }
        }
        private int occupiedDays = 0;
        /// <summary>
        /// Get or set OccupiedDays
        /// </summary>
        public int OccupiedDays
        {
            get { return occupiedDays; }
            set { occupiedDays = value; FirePropertyChanged("OccupiedDays"); }
        }
        private int availDays = 0;
        /// <summary>
        /// Get or set AvailDays
        /// </summary>
        public int AvailDays
        {
            get { return availDays; }
            set { availDays = value; FirePropertyChanged("AvailDays"); }
        }
        /// <summary>
        /// Payment, PaidAmount, TotalPayment, TotalPaid and TotalReceipts are separate values.
        /// TotalPayment does not notify, while the other four do.
        /// </summary>
        private decimal payment = 0;
        /// <summary>
        /// Get or set Payment
        /// </summary>
        public decimal Payment
        {
            get { return payment; }
            set { payment = value; FirePropertyChanged("Payment"); }
        }
        private decimal paidAmount = 0;
        /// <summary>
        /// Get or set PaidAmount
        /// </summary>
        public decimal PaidAmount
        {
            get { return paidAmount; }
            set { paidAmount = value; FirePropertyChanged("PaidAmount"); }
        }
        private string checkOutDate = string.Empty;
        /// <summary>
        /// Get or set CheckOutDate
        /// </summary>
        public string CheckOutDate
        {
            get { return checkOutDate; }
            set { checkOutDate = value; FirePropertyChanged("CheckOutDate"); }
        }
        private string checkOutTime = string.Empty;
        /// <summary>
        /// Get or set CheckOutTime
        /// </summary>
        public string CheckOutTime
        {
            get { return checkOutTime; }
            set { checkOutTime = value; FirePropertyChanged("CheckOutTime"); }
        }
        /// <summary>
        /// ServicesAmount and ServiceAmount, declared further down, are separate fields that are
        /// easy to confuse. Only ServicesAmount raises a change notification.
        /// </summary>
        private decimal servicesAmount = 0;
        /// <summary>
        /// Get or set ServicesAmount
        /// </summary>
        public decimal ServicesAmount
        {
            get { return servicesAmount; }
            set { servicesAmount = value; FirePropertyChanged("ServicesAmount"); }
        }
        private string incomeAccount = string.Empty;
        /// <summary>
        /// Get or set IncomeAccount
        /// </summary>
        public string IncomeAccount
        {
            get { return incomeAccount; }
            set { incomeAccount = value; FirePropertyChanged("IncomeAccount"); }
        }
        private decimal roomRentPerDay = 0;
        /// <summary>
        /// Get or set RoomRentPerDay
        /// </summary>
        public decimal RoomRentPerDay
        {
            get { return roomRentPerDay; }
            set { roomRentPerDay = value; FirePropertyChanged("RoomRentPerDay"); }
        }
        private decimal discPerDay = 0;
        /// <summary>
        /// Get or set DiscPerDay
        /// </summary>
        public decimal DiscPerDay
        {
            get { return discPerDay; }
            set { discPerDay = value; FirePropertyChanged("DiscPerDay"); }
        }
        private decimal guestChargePerDay = 0;
        /// <summary>
        /// Get or set GuestChargePerDay
        /// </summary>
        public decimal GuestChargePerDay
        {
            get { return guestChargePerDay; }
            set { guestChargePerDay = value; FirePropertyChanged("GuestChargePerDay"); }
        }
        private decimal pendingAmount = 0;
        /// <summary>
        /// Get or set PendingAmount
        /// </summary>
        public decimal PendingAmount
        {
            get { return pendingAmount; }
            set { pendingAmount = value; FirePropertyChanged("PendingAmount"); }
        }
        private string checkInVNo = string.Empty;
        /// <summary>
        /// Get or set CheckInVNo
        /// </summary>
        public string CheckInVNo
        {
            get { return checkInVNo; }
            set { checkInVNo = value; FirePropertyChanged("CheckInVNo"); }
        }
        private string receivablesOrNot = string.Empty;
        /// <summary>
        /// Get or set ReceivablesOrNot
        /// </summary>
        public string ReceivablesOrNot
        {
            get { return receivablesOrNot; }
            set { receivablesOrNot = value; FirePropertyChanged("ReceivablesOrNot"); }
        }
        private decimal luxuryTaxRate = 0;
        /// <summary>
        /// Get or set LuxuryTaxRate
        /// </summary>
        public decimal LuxuryTaxRate
        {
            get { return luxuryTaxRate; }
            set { luxuryTaxRate = value; FirePropertyChanged("LuxuryTaxRate"); }
        }
        private decimal luxuryTax = 0;
        /// <summary>
        /// Get or set LuxuryTax
        /// </summary>
        public decimal LuxuryTax
        {
            get { return luxuryTax; }
            set { luxuryTax = value; FirePropertyChanged("LuxuryTax"); }
        }
        private decimal finalDiscRate = 0;
        /// <summary>
        /// Get or set FinalDiscRate
        /// </summary>
        public decimal FinalDiscRate
        {
            get { return finalDiscRate; }
            set { finalDiscRate = value; FirePropertyChanged("FinalDiscRate"); }
        }
        private decimal finalDisc = 0;
        /// <summary>
        /// Get or set FinalDisc
        /// </summary>
        public decimal FinalDisc
        {
            get { return finalDisc; }
            set { finalDisc = value; FirePropertyChanged("FinalDisc"); }
        }
        private decimal serviceChargeRate = 0;
        /// <summary>
        /// Get or set ServiceChargeRate
        /// </summary>
        public decimal ServiceChargeRate
        {
            get { return serviceChargeRate; }
            set { serviceChargeRate = value; FirePropertyChanged("ServiceChargeRate"); }
        }
        private decimal serviceCharges = 0;
        /// <summary>
        /// Get or set ServiceCharges
        /// </summary>
        public decimal ServiceCharges
        {
            get { return serviceCharges; }
            set { serviceCharges = value; FirePropertyChanged("ServiceCharges"); }
        }
        private string luxuryTaxAccount = string.Empty;
        /// <summary>
        /// Get or set LuxuryTaxAccount
        /// </summary>
        public string LuxuryTaxAccount
        {
            get { return luxuryTaxAccount; }
            set { luxuryTaxAccount = value; FirePropertyChanged("LuxuryTaxAccount"); }
        }
        private decimal availRoomRent = 0;
        /// <summary>
        /// Get or set AvailRoomRent
        /// </summary>
        public decimal AvailRoomRent
        {
            get { return availRoomRent; }
            set { availRoomRent = value; FirePropertyChanged("AvailRoomRent"); }
        }
        private decimal netCash = 0;
        /// <summary>
        /// Get or set NetCash
        /// </summary>
        public decimal NetCash
        {
            get { return netCash; }
            set { netCash = value; FirePropertyChanged("NetCash"); }
        }
        private string effectiveCheckInDate = string.Empty;
        /// <summary>
        /// Get or set EffectiveCheckInDate
        /// </summary>
        public string EffectiveCheckInDate
        {
            get { return effectiveCheckInDate; }
            set { effectiveCheckInDate = value; FirePropertyChanged("EffectiveCheckInDate"); }
        }
        private string effectiveCheckInTime = string.Empty;
        /// <summary>
        /// Get or set EffectiveCheckInTime
        /// </summary>
        public string EffectiveCheckInTime
        {
            get { return effectiveCheckInTime; }
            set { effectiveCheckInTime = value; FirePropertyChanged("EffectiveCheckInTime"); }
        }
        private string refKOTBillNo = string.Empty;
        /// <summary>
        /// Get or set RefKOTBillNo
        /// </summary>
        public string RefKOTBillNo
        {
            get { return refKOTBillNo; }
            set { refKOTBillNo = value; FirePropertyChanged("RefKOTBillNo"); }
        }
        private decimal totalServiceTax = 0;
        /// <summary>
        /// Get or set TotalServiceTax
        /// </summary>
        public decimal TotalServiceTax
        {
            get { return totalServiceTax; }
            set { totalServiceTax = value; FirePropertyChanged("TotalServiceTax"); }
        }
        private decimal totalServiceCharge = 0;
        /// <summary>
        /// Get or set TotalServiceCharge
        /// </summary>
        public decimal TotalServiceCharge
        {
            get { return totalServiceCharge; }
            set { totalServiceCharge = value; FirePropertyChanged("TotalServiceCharge"); }
        }
        private string priceList = string.Empty;
        /// <summary>
        /// Get or set PriceList
        /// </summary>
        public string PriceList
        {
            get { return priceList; }
            set { priceList = value; FirePropertyChanged("PriceList"); }
        }
        private string taxClass = string.Empty;
        /// <summary>
        /// Get or set TaxClass
        /// </summary>
        public string TaxClass
        {
            get { return taxClass; }
            set { taxClass = value; FirePropertyChanged("TaxClass"); }
        }
        private string fullName = string.Empty;
        /// <summary>
        /// Get or set FullName
        /// </summary>
        public string FullName
        {
            get { return fullName; }
            set { fullName = value; FirePropertyChanged("FullName"); }
        }
        private string lastName = string.Empty;
        /// <summary>
        /// Get or set LastName
        /// </summary>
        public string LastName
        {
            get { return lastName; }
            set { lastName = value; FirePropertyChanged("LastName"); }
        }
        private string gender = string.Empty;
        /// <summary>
        /// Get or set Gender
        /// </summary>
        public string Gender
        {
            get { return gender; }
            set { gender = value; FirePropertyChanged("Gender"); }
        }
        private string purpose = string.Empty;
        /// <summary>
        /// Get or set Purpose
        /// </summary>
        public string Purpose
        {
            get { return purpose; }
            set { purpose = value; FirePropertyChanged("Purpose"); }
        }
        private string idProof = string.Empty;
        /// <summary>
        /// Get or set IdProof
        /// </summary>
        public string IdProof
        {
            get { return idProof; }
            set { idProof = value; FirePropertyChanged("IdProof"); }
        }
        private decimal stPerDay = 0;
        /// <summary>
        /// Get or set STPerDay
        /// </summary>
        public decimal STPerDay
        {
            get { return stPerDay; }
            set { stPerDay = value; FirePropertyChanged("STPerDay"); }
        }
        private decimal luxuryTaxPerDay = 0;
        /// <summary>
        /// Get or set LuxuryTaxPerDay
        /// </summary>
        public decimal LuxuryTaxPerDay
        {
            get { return luxuryTaxPerDay; }
            set { luxuryTaxPerDay = value; FirePropertyChanged("LuxuryTaxPerDay"); }
        }
        private decimal finalDiscPerDay = 0;
        /// <summary>
        /// Get or set FinalDiscPerDay
        /// </summary>
        public decimal FinalDiscPerDay
        {
            get { return finalDiscPerDay; }
            set { finalDiscPerDay = value; FirePropertyChanged("FinalDiscPerDay"); }
        }
        private decimal amountBeforeTaxesPerDay = 0;
        /// <summary>
        /// Get or set AmountBeforeTaxesPerDay
        /// </summary>
        public decimal AmountBeforeTaxesPerDay
        {
            get { return amountBeforeTaxesPerDay; }
            set { amountBeforeTaxesPerDay = value; FirePropertyChanged("AmountBeforeTaxesPerDay"); }
        }
        private decimal amountBeforeTaxes = 0;
        /// <summary>
        /// Get or set AmountBeforeTaxes
        /// </summary>
        public decimal AmountBeforeTaxes
        {
            get { return amountBeforeTaxes; }
            set { amountBeforeTaxes = value; FirePropertyChanged("AmountBeforeTaxes"); }
        }
        private decimal totalAmountPerDay = 0;
        /// <summary>
        /// Get or set TotalAmountPerDay
        /// </summary>
        public decimal TotalAmountPerDay
        {
            get { return totalAmountPerDay; }
            set { totalAmountPerDay = value; FirePropertyChanged("TotalAmountPerDay"); }
        }
        private string storageBin = string.Empty;
        /// <summary>
        /// Get or set StorageBin
        /// </summary>
        public string StorageBin
        {
            get { return storageBin; }
            set { storageBin = value; }
        }
        private string transporter = string.Empty;
        /// <summary>
        /// Get or set Transporter
        /// </summary>
        public string Transporter
        {
            get { return transporter; }
            set { transporter = value; }
        }
        private string description = string.Empty;
        /// <summary>
        /// Get or set Description
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        private string group = string.Empty;
        /// <summary>
        /// Get or set Group
        /// </summary>
        public string Group
        {
            get { return group; }
            set { group = value; }
        }
        private string brand = string.Empty;
        /// <summary>
        /// Get or set Brand
        /// </summary>
        public string Brand
        {
            get { return brand; }
            set { brand = value; }
        }
        private string category = string.Empty;
        /// <summary>
        /// Get or set Category
        /// </summary>
        public string Category
        {
            get { return category; }
            set { category = value; }
        }
        private string subCategory = string.Empty;
        /// <summary>
        /// Get or set SubCategory
        /// </summary>
        public string SubCategory
        {
            get { return subCategory; }
            set { subCategory = value; }
        }
        private string history = string.Empty;
        /// <summary>
        /// Get or set History
        /// </summary>
        public string History
        {
            get { return history; }
            set { history = value; }
        }
        /// <summary>
        /// The MRP difference values do not notify bound screens and are not computed from MRP,
        /// Rate or Gross here; callers must set them.
        /// </summary>
        private decimal mRPMinusRate = 0;
        /// <summary>
        /// Get or set MRPMinusRate
        /// </summary>
        public decimal MRPMinusRate
        {
            get { return mRPMinusRate; }
            set { mRPMinusRate = value; }
        }
        private decimal mRPAmount = 0;
        /// <summary>
        /// Get or set MRPAmount
        /// </summary>
        public decimal MRPAmount
        {
            get { return mRPAmount; }
            set { mRPAmount = value; }
        }
        private decimal mRPAmountMinusGross = 0;
        /// <summary>
        /// Get or set MRPAmountMinusGross
        /// </summary>
        public decimal MRPAmountMinusGross
        {
            get { return mRPAmountMinusGross; }
            set { mRPAmountMinusGross = value; }
        }
        /// <summary>
        /// TotalTaxes does not notify and is not summed from ST, VAT, CST, LuxuryTax or the cess
        /// values; it holds only what a caller assigns.
        /// </summary>
        private decimal totalTaxes = 0;
        /// <summary>
        /// Get or set totalTaxes
        /// </summary>
        public decimal TotalTaxes
        {
            get { return totalTaxes; }
            set { totalTaxes = value; }
        }
        /// <summary>
        /// Get or set Narration
        /// </summary>
        public string Narration
        {
            get { return narration; }
            set { narration = value; }
        }
        private string party = string.Empty;
        /// <summary>
        /// Get or set Party
        /// </summary>
        public string Party
        {
            get { return party; }
            set { party = value; }
        }
        private decimal totalRoomRent = 0;
        /// <summary>
        /// Get or set TotalRoomRent
        /// </summary>
        public decimal TotalRoomRent
        {
            get { return totalRoomRent; }
            set { totalRoomRent = value; }
        }
        private int noOfDays = 0;
        /// <summary>
        /// Get or set NoOfDays
        /// </summary>
        public int NoOfDays
        {
            get { return noOfDays; }
            set { noOfDays = value; }
        }
        private decimal finalAmount = 0;
        /// <summary>
        /// Get or set FinalAmount
        /// </summary>
        public decimal FinalAmount
        {
            get { return finalAmount; }
            set { finalAmount = value; }
        }
        private decimal totalPayment = 0;
        /// <summary>
        /// Get or set TotalPayment
        /// </summary>
        public decimal TotalPayment
        {
            get { return totalPayment; }
            set { totalPayment = value; }
        }
        private int rank = 0;
        /// <summary>
        /// Get or set Rank
        /// </summary>
        public int Rank
        {
            get { return rank; }
            set { rank = value; }
        }
        private decimal toRoomRentPerDay = 0;
        /// <summary>
        /// Get or set ToRoomRentPerDay
        /// </summary>
        public decimal ToRoomRentPerDay
        {
            get { return toRoomRentPerDay; }
            set { toRoomRentPerDay = value; }
        }
        private string nameForPrinting = string.Empty;

        /// <summary>
        /// Get or set RNo
        /// </summary>
        public int RNo { get; set; }
        private decimal amoutBeforeServices = 0;
        /// <summary>
        /// Get or set AmoutBeforeServices
        /// </summary>
        public decimal AmoutBeforeServices
        {
            get { return amoutBeforeServices; }
            set { amoutBeforeServices = value; FirePropertyChanged("AmoutBeforeServices"); }
        }
        private decimal amountBeforeRoundoff = 0;
        /// <summary>
        /// Get or set AmountBeforeRoundoff
        /// </summary>
        public decimal AmountBeforeRoundoff
        {
            get { return amountBeforeRoundoff; }
            set { amountBeforeRoundoff = value; FirePropertyChanged("AmountBeforeRoundoff"); }
        }
        private string roundoffType = string.Empty;
        /// <summary>
        /// Get or set RoundoffType
        /// </summary>
        public string RoundoffType
        {
            get { return roundoffType; }
            set { roundoffType = value; FirePropertyChanged("RoundoffType"); }
        }
        /// <summary>
        /// Roundoff, RoundoffType, AmountBeforeRoundoff and BillValueBeforeRoundoff are not tied to
        /// AmountDue or BillValue here. A caller changing one must update the related values
        /// itself.
        /// </summary>
        private decimal roundoff = 0;
        /// <summary>
        /// Get or set Roundoff
        /// </summary>
        public decimal Roundoff
        {
            get { return roundoff; }
            set { roundoff = value; FirePropertyChanged("Roundoff"); }
        }
        private decimal amountDue = 0;
        /// <summary>
        /// Get or set AmountDue
        /// </summary>
        public decimal AmountDue
        {
            get { return amountDue; }
            set { amountDue = value; FirePropertyChanged("AmountDue"); }
        }
        private string customerAccount = string.Empty;
        /// <summary>
        /// Get or set CustomerAccount
        /// </summary>
        public string CustomerAccount
        {
            get { return customerAccount; }
            set { customerAccount = value; FirePropertyChanged("CustomerAccount"); }
        }
        private string intermediateDate = string.Empty;
        /// <summary>
        /// Get or set IntermediateDate
        /// </summary>
        public string IntermediateDate
        {
            get { return intermediateDate; }
            set { intermediateDate = value; FirePropertyChanged("IntermediateDate"); }
        }
        private string intermediateTime = string.Empty;
        /// <summary>
        /// Get or set IntermediateTime
        /// </summary>
        public string IntermediateTime
        {
            get { return intermediateTime; }
            set { intermediateTime = value; FirePropertyChanged("IntermediateTime"); }
        }
        private int checkIndays = 0;
        /// <summary>
        /// Get or set CheckIndays
        /// </summary>
        public int CheckIndays
        {
            get { return checkIndays; }
            set { checkIndays = value; FirePropertyChanged("CheckIndays"); }
        }
        private decimal billValueBeforeRoundoff = 0;
        /// <summary>
        /// Get or set BillValueBeforeRoundoff
        /// </summary>
        public decimal BillValueBeforeRoundoff
        {
            get { return billValueBeforeRoundoff; }
            set { billValueBeforeRoundoff = value; FirePropertyChanged("BillValueBeforeRoundoff"); }
        }
        /// <summary>
        /// Like fromDate, this starts at the creation time, including the time of day, until a
        /// caller assigns another value.
        /// </summary>
        private DateTime asAtDate = DateTime.Now;
        /// <summary>
        /// Get or set AsAtDate
        /// </summary>
        public DateTime AsAtDate
        {
            get { return asAtDate; }
            set { asAtDate = value; FirePropertyChanged("AsAtDate"); }
        }
        /// <summary>
        /// Zero-padded year-month-day text that sorts in date order as plain text. Setting AsAtDate
        /// raises only "AsAtDate", so a binding to this property is not told it changed.
        /// </summary>
        public string AsAtDateAsyyyyMMdd
        {
            get
            {
                return this.AsAtDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// ServiceTax, ST and TotalServiceTax are three separate stored values; none is computed
        /// from another here.
        /// </summary>
        private decimal serviceTax = 0;
        /// <summary>
        /// Get or set ServiceTax
        /// </summary>
        public decimal ServiceTax
        {
            get { return serviceTax; }
            set { serviceTax = value; FirePropertyChanged("ServiceTax"); }
        }
        private int occupancyCount = 0;
        /// <summary>
        /// Get or set OccupancyCount
        /// </summary>
        public int OccupancyCount
        {
            get { return occupancyCount; }
            set { occupancyCount = value; FirePropertyChanged("OccupancyCount"); }
        }
        private int grace = 0;
        /// <summary>
        /// Get or set Grace
        /// </summary>
        public int Grace
        {
            get { return grace; }
            set { grace = value; FirePropertyChanged("Grace"); }
        }
        private string checkOutVNo = string.Empty;
        /// <summary>
        /// Get or set CheckOutVNo
        /// </summary>
        public string CheckOutVNo
        {
            get { return checkOutVNo; }
            set { checkOutVNo = value; FirePropertyChanged("CheckOutVNo"); }
        }
        private string retrievedDate = string.Empty;
        /// <summary>
        /// Get or set RetrievedDate
        /// </summary>
        public string RetrievedDate
        {
            get { return retrievedDate; }
            set { retrievedDate = value; FirePropertyChanged("RetrievedDate"); }
        }
        private decimal totalPaid = 0;
        /// <summary>
        /// Get or set TotalPaid
        /// </summary>
        public decimal TotalPaid
        {
            get { return totalPaid; }
            set { totalPaid = value; FirePropertyChanged("TotalPaid"); }
        }
        /// <summary>
        /// Get or set RetrievedTime
        /// </summary>
        private string retrievedTime = string.Empty;

        public string RetrievedTime
        {
            get { return retrievedTime; }
            set { retrievedTime = value; FirePropertyChanged("RetrievedTime"); }
        }

        private int select = 0;
        /// <summary>
        /// Get or set Select
        /// </summary>
        public int Select
        {
            get { return select; }
            set { select = value; FirePropertyChanged("Select"); }
        }
        /// <summary>
        /// TotalBillValue is not a running sum of BillValue across records; it holds only what a
        /// caller assigns.
        /// </summary>
        private decimal totalBillValue = 0;
        /// <summary>
        /// Get or set TotalBillValue
        /// </summary>
        public decimal TotalBillValue
        {
            get { return totalBillValue; }
            set { totalBillValue = value; FirePropertyChanged("TotalBillValue"); }
        }
        private int menuItemId = 0;
        /// <summary>
        /// Get or set MenuItemId
        /// </summary>
        public int MenuItemId
        {
            get { return menuItemId; }
            set { menuItemId = value; }
        }
        private decimal complimentaryAmount = 0;
        /// <summary>
        /// Get or set ComplimentaryAmount
        /// </summary>
        public decimal ComplimentaryAmount
        {
            get { return complimentaryAmount; }
            set { complimentaryAmount = value; }
        }
        private decimal epCharges = 0;
        /// <summary>
        /// Get or set EPcharges
        /// </summary>
        public decimal EPCharges
        {
            get { return epCharges; }
            set { epCharges = value; }
        }
        private decimal ebCharges = 0;
        /// <summary>
        /// Get or set EBcharges
        /// </summary>
        public decimal EBCharges
        {
            get { return ebCharges; }
            set { ebCharges = value; }
        }
        private int inclusive = 0;
        /// <summary>
        /// Get or set Inclusive
        /// </summary>
        public int Inclusive
        {
            get { return inclusive; }
            set { inclusive = value; }
        }
        private string isComplimentary = string.Empty;
        /// <summary>
        /// Get or set IsComplimentary
        /// </summary>
        public string IsComplimentary
        {
            get { return isComplimentary; }
            set { isComplimentary = value; }
        }
        private string time = string.Empty;
        /// <summary>
        /// Get or set Time
        /// </summary>
        public string Time
        {
            get { return time; }
            set { time = value; }
        }
        private string productHSN = string.Empty;
        /// <summary>
        /// Get or set ProductHSN
        /// </summary>
        public string ProductHSN
        {
            get { return productHSN; }
            set { productHSN = value; }
        }
        private string companyGST = string.Empty;
        /// <summary>
        /// Get or set CompanyGST
        /// </summary>
        public string CompanyGST
        {
            get { return companyGST; }
            set { companyGST = value; }
        }
        /// <summary>
        /// Backing field of IsConstructer, whose property is declared below the change-notification
        /// members.
        /// </summary>
        private bool isConstructer = false;


        /// <summary>
        /// Raised synchronously by the setters, on whichever thread assigns the property. WPF
        /// bindings listen to this event to refresh their targets.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Runs every handler before the calling setter returns. A null or empty name is dropped,
        /// so this never sends the empty-name signal that WPF treats as "all properties changed".
        /// Each property must be raised by its own name.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // With no subscribers there is nothing to raise, and invoking the null delegate would
            // throw a NullReferenceException.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Get or set IsConstructer
        /// </summary>
        public bool IsConstructer
        {
            get { return isConstructer; }
            set { isConstructer = value; FirePropertyChanged("IsConstructer"); }
        }
        private long transId = 0;
        /// <summary>
        /// Get or set TransId
        /// </summary>
        public long TransId
        {
            get { return transId; }
            set { transId = value; }
        }
        private long productId = 0;
        /// <summary>
        /// Get or set ProductId
        /// </summary>
        public long ProductId
        {
            get { return productId; }
            set { productId = value; }
        }
        private int productRNo = 0;
        /// <summary>
        /// Get or set ProductRNo
        /// </summary>
        public int ProductRNo
        {
            get { return productRNo; }
            set { productRNo = value; }
        }
        private string idProofNo = string.Empty;
        /// <summary>
        /// Get or set IdProofNo
        /// </summary>
        public string IdProofNo
        {
            get { return idProofNo; }
            set { idProofNo = value; }
        }
        private string chkInVNoDate = string.Empty;
        /// <summary>
        /// Get or set ChkInVNoDate
        /// </summary>
        public string ChkInVNoDate
        {
            get { return chkInVNoDate; }
            set { chkInVNoDate = value; }
        }
        /// <summary>
        /// ServiceAmount is separate from ServicesAmount, declared earlier, and unlike it raises no
        /// change notification.
        /// </summary>
        private decimal serviceAmount = 0;
        /// <summary>
        /// Get or set ServiceAmount
        /// </summary>
        public decimal ServiceAmount
        {
            get { return serviceAmount; }
            set { serviceAmount = value; }
        }
        /// <summary>
        /// ExtraBeds and ExtraPersons are decimals and do not notify. Nothing here links them to
        /// EBCharges, EPCharges or the guest counts.
        /// </summary>
        private decimal extraBeds = 0;
        /// <summary>
        /// Get or set ExtraBeds
        /// </summary>
        public decimal ExtraBeds
        {
            get { return extraBeds; }
            set { extraBeds = value; }
        }
        private decimal extraPersons = 0;
        /// <summary>
        /// Get or set ExtraPersons
        /// </summary>
        public decimal ExtraPersons
        {
            get { return extraPersons; }
            set { extraPersons = value; }
        }
        /// <summary>
        /// Time of creation on the 24-hour clock, hours and minutes zero-padded; five past two in
        /// the afternoon gives "14:05". The ':' in the format is the culture's time separator, so a
        /// culture with a different separator changes the text. Not linked to FromDate: changing
        /// FromDate leaves FromTime as it is.
        /// </summary>
        private string fromTime = DateTime.Now.ToString("HH:mm");
        /// <summary>
        /// Get or set FromTime
        /// </summary>
        public string FromTime
        {
            get { return fromTime; }
            set { fromTime = value; FirePropertyChanged("FromTime"); }
        }
        /// <summary>
        /// Same rules as fromTime. Read from the clock separately, so on a new record it can show a
        /// later minute than FromTime.
        /// </summary>
        private string toTime = DateTime.Now.ToString("HH:mm");
        /// <summary>
        /// Get or set ToTime
        /// </summary>
        public string ToTime
        {
            get { return toTime; }
            set { toTime = value; FirePropertyChanged("ToTime"); }
        }
        private decimal totalReceipts = 0;
        /// <summary>
        /// Get or set TotalReceipts
        /// </summary>
        public decimal TotalReceipts
        {
            get { return totalReceipts; }
            set { totalReceipts = value; FirePropertyChanged("TotalReceipts"); }
        }
        /// <summary>
        /// Gents, Ladies and Children are separate counts. Nothing here sums them or checks them
        /// against OccupancyCount or ExtraPersons, and none of them notifies bound screens.
        /// </summary>
        private int gents = 0;
        /// <summary>
        /// Get or set Gents
        /// </summary>
        public int Gents
        {
            get { return gents; }
            set { gents = value; }
        }
        private int ladies = 0;
        /// <summary>
        /// Get or set Ladies
        /// </summary>
        public int Ladies
        {
            get { return ladies; }
            set { ladies = value; }
        }
        private int children = 0;
        /// <summary>
        /// Get or set Children
        /// </summary>
        public int Children
        {
            get { return children; }
            set { children = value; }
        }
    }
}
