/*
 * Holds one bindable record for a report. Its flat properties cover filter dates, voucher and
 * branch details, customer and item lines, amounts, booking quantities and job-work text, and
 * callers set and read them directly. Values are stored as given, and no property is computed from
 * another except the two yyyy-MM-dd strings that format FromDate and ToDate. Many setters raise
 * PropertyChanged through FireProperyChanged so a bound view refreshes. The rest assign silently,
 * so changes to those show only when the view reads them again.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace PrivoLia
{
    public class DynamicTMSReportData : INotifyPropertyChanged
    {
        #region Members
        /// <summary>
        /// Both range ends read the clock separately when the object is built, so the default range
        /// holds the creation moment with its time of day, not midnight, and the two may differ by
        /// a few ticks.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        /// <summary>
        /// Date, Time and the other date-like text fields below are kept as plain strings with no
        /// parsing or format check, and each starts as an empty string.
        /// </summary>
        private String date = String.Empty;
        private String time = String.Empty;
        private string vs = String.Empty;
        private string vn = String.Empty;
        private string voucherNo = String.Empty;
        private string branch = String.Empty;
        private string branchZone = String.Empty;
        private string account = String.Empty;
        private string contraAccount = String.Empty;
        private string cashaccount = String.Empty;
        private string customer = String.Empty;
        private string mobileNo = String.Empty;
        private string email = String.Empty;
        /// <summary>
        /// Money and quantity fields start at zero, and nothing here keeps TotalAmount, Advance and
        /// BalanceDue in step, so a caller that changes one must set the others itself.
        /// </summary>
        private decimal totalAmount = 0;
        private decimal advance = 0;
        private decimal balanceDue = 0;
        private string deliveryDate = String.Empty;
        private string trailDate = String.Empty;
        private string remarks = String.Empty;
        private long itemId = 0;
        private string item = String.Empty;
        private decimal qty = 0;
        private decimal rate = 0;
        private decimal amount = 0;
        private string lineInfo = String.Empty;
        private string specialNotes = String.Empty;
        private string note1 = String.Empty;
        private string note2 = String.Empty;
        private string note3 = String.Empty;
        private string formula1 = String.Empty;
        private string formula2 = String.Empty;
        private string formula3 = String.Empty;
        private string formula4 = String.Empty;
        private string formula5 = String.Empty;
        private string narration1 = String.Empty;
        private string transactionStatus = String.Empty;
        private int menuItemId = 0;
        private String userName = string.Empty;
        private int rowNo = 0;
        private long transId = 0;
        /// <summary>
        /// This is a public field rather than a property, and each instance creates it empty;
        /// callers add, remove or replace its items directly, and reassigning the field raises no
        /// PropertyChanged.
        /// </summary>
        public ObservableCollection<TMSMeasurementData> measurementsDataSource = new ObservableCollection<TMSMeasurementData>();
        private decimal payment = 0;
        private decimal balance = 0;
        private decimal refund = 0;
        #endregion Members
        #region Properties
        /// <summary>
        /// ItemId, RowNo, TransId and the customer contact properties below assign without raising
        /// PropertyChanged, so a bound view sees a new value only when it reads the property again.
        /// </summary>
        public long ItemId { set { this.itemId = value; } get { return this.itemId; } }
        public int RowNo { set { this.rowNo = value; } get { return this.rowNo; } }
        public long TransId { set { this.transId = value; } get { return this.transId; } }
        public string Customer { get { return this.customer; } set { this.customer = value; } }
        public string MobileNo { get { return this.mobileNo; } set { this.mobileNo = value; } }
        public string Email { get { return this.email; } set { this.email = value; } }
        public string DeliveryDate { get { return this.deliveryDate; } set { this.deliveryDate = value; } }
        public string TrailDate { get { return this.trailDate; } set { this.trailDate = value; } }
        /// <summary>
        /// Each notifying setter raises the event with its own property name, even when the new
        /// value equals the old one.
        /// </summary>
        public decimal TotalAmount { get { return this.totalAmount; } set { this.totalAmount = value; FireProperyChanged("TotalAmount"); } }
        public decimal Advance { get { return this.advance; } set { this.advance = value; FireProperyChanged("Advance"); } }
        public decimal BalanceDue { get { return this.balanceDue; } set { this.balanceDue = value; FireProperyChanged("BalanceDue"); } }
        public string Item { get { return this.item; } set { this.item = value; FireProperyChanged("Item"); } }
        public decimal Qty { get { return this.qty; } set { this.qty = value; FireProperyChanged("Qty"); } }
        public decimal Rate { get { return this.rate; } set { this.rate = value; FireProperyChanged("Rate"); } }
        public decimal Amount { get { return this.amount; } set { this.amount = value; FireProperyChanged("Amount"); } }
        public string LineInfo { get { return this.lineInfo; } set { this.lineInfo = value; FireProperyChanged("LineInfo"); } }
        public string SpecialNotes { get { return this.specialNotes; } set { this.specialNotes = value; FireProperyChanged("SpecialNotes"); } }
        public string Note1 { get { return this.note1; } set { this.note1 = value; FireProperyChanged("Note1"); } }
        public string Note2 { get { return this.note2; } set { this.note2 = value; FireProperyChanged("Note2"); } }
        public string Note3 { get { return this.note3; } set { this.note3 = value; FireProperyChanged("Note3"); } }
        public String Time { get { return this.time; } set { this.time = value; } }
        public string UserName { get { return this.userName; } set { this.userName = value; } }
        public int MenuItemId { get { return this.menuItemId; } set { this.menuItemId = value; } }
        /// <summary>
        /// TransactionStatus notifies, unlike the UserName, MenuItemId and Narration1 properties
        /// around it.
        /// </summary>
        public string TransactionStatus { get { return this.transactionStatus; } set { this.transactionStatus= value; FireProperyChanged("TransactionStatus"); } }
        public string Narration1 { get { return this.narration1; } set { this.narration1 = value; } }
        /// <summary>
        /// RNo is an auto-property separate from RowNo, and setting one leaves the other unchanged.
        /// </summary>
        public int RNo { get; set; }
        /// <summary>
        /// Setting FromDate raises only FromDate, so a view bound to FromDateAsyyyyMMdd is not told
        /// that the formatted text changed; the same holds for ToDate.
        /// </summary>
        public DateTime FromDate { get { return this.fromDate; } set { this.fromDate = value; FireProperyChanged("FromDate"); } }
        /// <summary>
        /// Formats with a custom pattern of four-digit year, two-digit month and two-digit day
        /// joined by hyphens, and the time of day is dropped.
        /// </summary>
        public string FromDateAsyyyyMMdd { get { return FromDate.ToString("yyyy-MM-dd"); } }
        public DateTime ToDate { get { return this.toDate; } set { this.toDate = value; FireProperyChanged("ToDate"); } }
        public string ToDateAsyyyyMMdd { get { return ToDate.ToString("yyyy-MM-dd"); } }
        public string Date { get { return this.date; } set { this.date = value; } }
        public string VS { get { return this.vs; } set { this.vs = value; } }
        public string VN { get { return this.vn; } set { this.vn = value; } }
        public string VoucherNo { get { return this.voucherNo; } set { this.voucherNo = value; } }
        public string Branch { get { return this.branch; } set { this.branch = value; } }
        public string BranchZone { get { return this.branchZone; } set { this.branchZone = value; } }
        public string Account { get { return this.account; } set { this.account = value; } }
        public string Remarks { get { return this.remarks; } set { this.remarks = value; } }
        public string ContraAccount { get { return this.contraAccount; } set { this.contraAccount = value; } }
        public string CashAccount { get { return this.cashaccount; } set { this.cashaccount = value; } }
        /// <summary>
        /// PendingId is an auto-property and never raises PropertyChanged.
        /// </summary>
        public int PendingId { get; set; }
        public string Formula1 { get { return this.formula1; } set { this.formula1 = value; FireProperyChanged("Formula1"); } }
        public string Formula2 { get { return this.formula2; } set { this.formula2 = value; FireProperyChanged("Formula2"); } }
        public string Formula3 { get { return this.formula3; } set { this.formula3 = value; FireProperyChanged("Formula3"); } }
        public string Formula4 { get { return this.formula4; } set { this.formula4 = value; FireProperyChanged("Formula4"); } }
        public string Formula5 { get { return this.formula5; } set { this.formula5 = value; FireProperyChanged("Formula5"); } }
        #endregion Properties
        /// <summary>
        /// The constructor does nothing, so every field keeps its initializer: strings start empty
        /// rather than null and numbers start at zero.
        /// </summary>
        public DynamicTMSReportData()
        { }
        #region Event Handler
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for one name, and every notifying setter in the class calls it.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            // With no subscribers the call does nothing, so setters still work when nothing is
            // bound.
            if (this.PropertyChanged != null)
            {
                // A null or empty name is dropped here, so this method can never announce that all
                // properties changed.
                if (!String.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Payment, Balance and Refund notify but are independent of each other and of Amount, and
        /// no arithmetic links them.
        /// </summary>
        public decimal Payment { get { return this.payment; } set { this.payment = value; FireProperyChanged("Payment"); } }
        public decimal Balance { get { return this.balance; } set { this.balance = value; FireProperyChanged("Balance"); } }
        public decimal Refund { get { return this.refund; } set { this.refund = value; FireProperyChanged("Refund"); } }

        private decimal bookingqty = 0;
        /// <summary>
        /// Booking, pending, allocated and delivered quantities are each stored separately, and
        /// Pendingqty is not computed from the others.
        /// </summary>
        public decimal Bookingqty { get { return this.bookingqty; } set { this.bookingqty = value; FireProperyChanged("Bookingqty"); } }

        private decimal pendingqty = 0;
        public decimal Pendingqty { get { return this.pendingqty; } set { this.pendingqty = value; FireProperyChanged("Pendingqty"); } }

        private decimal allocateqty = 0;
        public decimal AllocateQty { get { return this.allocateqty; } set { this.allocateqty = value; FireProperyChanged("AllocateQty"); } }

        private decimal deliveryqty = 0;
        public decimal Deliveryqty { get { return this.deliveryqty; } set { this.deliveryqty = value; FireProperyChanged("Deliveryqty"); } }

        private string actualdeliverydate = String.Empty;
        /// <summary>
        /// Actualdeliverydate is text and does not notify, unlike the quantity properties around
        /// it.
        /// </summary>
        public string Actualdeliverydate { get { return this.actualdeliverydate; } set { this.actualdeliverydate = value; } }

        private decimal bookingvalue = 0;
        public decimal Bookingvalue { get { return this.bookingvalue; } set { this.bookingvalue = value; FireProperyChanged("Bookingvalue"); } }

        private decimal alreadypaidamount = 0;
        public decimal Alreadypaidamount { get { return this.alreadypaidamount; } set { this.alreadypaidamount = value; FireProperyChanged("Alreadypaidamount"); } }

        private decimal currenpaidamount = 0;
        public decimal Currenpaidamount { get { return this.currenpaidamount; } set { this.currenpaidamount = value; FireProperyChanged("Currenpaidamount"); } }

        private decimal balancedue = 0;
        /// <summary>
        /// Balancedue has its own field and event name and is a different property from BalanceDue
        /// above. Writing one leaves the other unchanged, and bindings must use the exact casing.
        /// </summary>
        public decimal Balancedue { get { return this.balancedue; } set { this.balancedue = value; FireProperyChanged("Balancedue"); } }


        private string bookingno = String.Empty;
        /// <summary>
        /// Bookingno and the job-work, date and description strings that follow assign silently,
        /// with no PropertyChanged.
        /// </summary>
        public string Bookingno
        {
            get { return this.bookingno; }
            set { this.bookingno = value; }
        }

        private string worker = String.Empty;
        public string Worker
        {
            get { return this.worker; }
            set { this.worker = value; }
        }

        private string presentjobwork = String.Empty;
        public string Presentjobwork
        {
            get { return this.presentjobwork; }
            set { this.presentjobwork = value; }
        }

        private string allocatejobwork = String.Empty;
        public string Allocatejobwork
        {
            get { return this.allocatejobwork; }
            set { this.allocatejobwork = value; }
        }

        private string bookingdate = String.Empty;
        public string Bookingdate
        {
            get { return this.bookingdate; }
            set { this.bookingdate = value; }
        }
        private string description = String.Empty;
        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        /// <summary>
        /// Presentjobworkid and Allocatejobworkid hold identifiers as strings, so callers must
        /// convert them if they need numbers.
        /// </summary>
        private string presentjobworkid = String.Empty;
        public string Presentjobworkid
        {
            get { return this.presentjobworkid; }
            set { this.presentjobworkid = value; }
        }

        private string allocatejobworkid = String.Empty;
        public string Allocatejobworkid
        {
            get { return this.allocatejobworkid; }
            set { this.allocatejobworkid = value; }
        }

        #endregion
    }
}
