/*
 * Holds one row of a sales collection report. A row carries voucher identity, branch and party
 * details, per-payment-mode amounts, and paired sale, sale-return and net figures, each stored as
 * a get/set property over a private field. Many setters raise PropertyChanged through
 * FireProperyChanged so a bound view can refresh; the others only store the value. No setter
 * derives one amount from another, so whoever fills the row must set each total. FromDate and
 * ToDate also feed two read-only string properties formatted for queries or display.
 */
using TalleTor;
using System;
using System.ComponentModel;

namespace PrivoLia.RetailModel
{
    /// <summary>
    /// Implements INotifyPropertyChanged, but subscribers receive only the property name, never the
    /// old or new value, so a handler must read the property back to see what changed.
    /// </summary>
    public class FentazaSalesCollectionReportData : INotifyPropertyChanged
    {

        /// <summary>
        /// Each setter from here through UPIAccount stores its value without raising
        /// PropertyChanged. A view already bound to one of these will not refresh if the value
        /// changes later.
        /// </summary>
        public string BranchZone { get { return this.branchZone; } set { this.branchZone = value; } }

        public string VoucherType { get { return this.voucherType; } set { this.voucherType = value; } }

        /// <summary>
        /// Stored as a 64-bit integer and starts at 0, so a row that never had it set cannot be
        /// told apart from one given 0.
        /// </summary>
        public Int64 STransId { get { return this.sTransId; } set { this.sTransId = value; } }

        public decimal Adjusted { get { return this.adjusted; } set { this.adjusted = value; } }

        public decimal BankAccount6 { get { return this.bankAccount6; } set { this.bankAccount6 = value; } }

        public decimal BankAccount1 { get { return this.bankAccount1; } set { this.bankAccount1 = value; } }

        public decimal BankAccount2 { get { return this.bankAccount2; } set { this.bankAccount2 = value; } }

        public decimal BankAccount3 { get { return this.bankAccount3; } set { this.bankAccount3 = value; } }

        public decimal BankAccount4 { get { return this.bankAccount4; } set { this.bankAccount4 = value; } }

        public decimal BankAccount5 { get { return this.bankAccount5; } set { this.bankAccount5 = value; } }

        public string CardAccount { get { return this.cardAccount; }  set { this.cardAccount = value;} }

        public string UPIAccount { get { return this.upiAccount; } set { this.upiAccount = value; } }

        /// <summary>
        /// From here most setters raise PropertyChanged with a literal name equal to the property's
        /// own name. Renaming a property without changing its string makes the notification name a
        /// property that no longer exists, so bound views stop updating.
        /// </summary>
        public decimal SAssVal { get { return this.sAssVal; } set { this.sAssVal = value; FireProperyChanged("SAssVal"); } }

        public decimal SRAssVal { get { return this.srAssVal; } set { this.srAssVal = value; FireProperyChanged("SRAssVal"); } }

        public decimal SST { get { return this.sST; } set { this.sST = value; FireProperyChanged("SST"); } }

        public decimal SRST { get { return this.srST; } set { this.srST = value; FireProperyChanged("SRST"); } }

        public decimal SVAT { get { return this.sVAT; } set { this.sVAT = value; FireProperyChanged("SVAT"); } }

        public decimal SRVAT { get { return this.srVAT; } set { this.srVAT = value; FireProperyChanged("SRVAT"); } }

        public decimal SCST { get { return this.sCST; } set { this.sCST = value; FireProperyChanged("SCST"); } }

        public decimal SRCST { get { return this.srCST; } set { this.srCST = value; FireProperyChanged("SRCST"); } }

        public decimal SEdCess { get { return this.sEdCess; } set { this.sEdCess = value; FireProperyChanged("SEdCess"); } }

        public decimal SREdCess { get { return this.srEdCess; } set { this.srEdCess = value; FireProperyChanged("SREdCess"); } }

        public decimal EdCess { get { return this.edCess; } set { this.edCess = value; FireProperyChanged("EdCess"); } }

        public decimal CST { get { return this.cst; } set { this.cst = value; FireProperyChanged("CST"); } }

        public decimal VAT { get { return this.vat; } set { this.vat = value; FireProperyChanged("VAT"); } }

        public decimal ST { get { return this.st; } set { this.st = value; FireProperyChanged("ST"); } }

        public decimal AssVal { get { return this.assVal; } set { this.assVal = value; FireProperyChanged("AssVal"); } }

        /// <summary>
        /// PartyGST and CouponsAmount store their values silently, like the account fields above.
        /// </summary>
        public string PartyGST { get { return this.partyGST; } set { this.partyGST = value; } }

        public decimal CouponsAmount { get { return this.couponsAmount; } set { this.couponsAmount = value; } }

        public decimal SaleReturnValue { get { return this.saleReturnValue; } set { this.saleReturnValue = value; FireProperyChanged("SaleReturnValue"); } }

        public string UserName { get { return this.userName; } set { this.userName = value; FireProperyChanged("UserName"); } }

        public decimal SGross { get { return this.sGross; } set { this.sGross = value; FireProperyChanged("SGross"); } }

        public decimal SRGross { get { return this.sRGross; } set { this.sRGross = value; FireProperyChanged("SRGross"); } }

        /// <summary>
        /// NetGross is its own stored value, not computed from SGross and SRGross. For example,
        /// setting SGross to 1000 and SRGross to 200 leaves NetGross at 0 and raises no NetGross
        /// notification until it is set directly. The same holds for the other Net and Total pairs
        /// below.
        /// </summary>
        public decimal NetGross { get { return this.netGross; } set { this.netGross = value; FireProperyChanged("NetGross"); } }

        public decimal SDisc { get { return this.sDisc; } set { this.sDisc = value; FireProperyChanged("SDisc"); } }

        public decimal SRDisc { get { return this.sRDisc; } set { this.sRDisc = value; FireProperyChanged("SRDisc"); } }

        public decimal NetDisc { get { return this.netDisc; } set { this.netDisc = value; FireProperyChanged("NetDisc"); } }

        public decimal SNet { get { return this.sNet; } set { this.sNet = value; FireProperyChanged("SNet"); } }

        public decimal SRNet { get { return this.sRNet; } set { this.sRNet = value; FireProperyChanged("SRNet"); } }

        public decimal TotalNet { get { return this.totalNet; } set { this.totalNet = value; FireProperyChanged("TotalNet"); } }

        public decimal SValue { get { return this.sValue; } set { this.sValue = value; FireProperyChanged("SValue"); } }

        public decimal SRValue { get { return this.sRValue; } set { this.sRValue = value; FireProperyChanged("SRValue"); } }

        public decimal NetSaleValue { get { return this.netSaleValue; } set { this.netSaleValue = value; FireProperyChanged("NetSaleValue"); } }

        public decimal SCash
        {
            get { return this.sCash; }
            set { this.sCash = value; FireProperyChanged("SCash"); }
        }

        public decimal SRCash { get { return this.sRCash; } set { this.sRCash = value; FireProperyChanged("SRCash"); } }

        public decimal NetCash { get { return this.netCash; } set { this.netCash = value; FireProperyChanged("NetCash"); } }

        public decimal SCard { get { return this.sCard; } set { this.sCard = value; FireProperyChanged("SCard"); } }

        public decimal SRCard { get { return this.sRCard; } set { this.sRCard = value; FireProperyChanged("SRCard"); } }

        public decimal NetCard { get { return this.netCard; } set { this.netCard = value; FireProperyChanged("NetCard"); } }

        /// <summary>
        /// The notification name "UPINetCard" matches the property, although the field it writes is
        /// named upinetcard.
        /// </summary>
        public decimal UPINetCard { get { return this.upinetcard; } set { this.upinetcard = value; FireProperyChanged("UPINetCard"); } }

        public decimal UPI { get { return this.upi; } set { this.upi = value; FireProperyChanged("UPI"); } }

        /// <summary>
        /// Time and Month are plain strings set without notification; nothing here parses or checks
        /// their format.
        /// </summary>
        public string Time { get { return this.time; } set { this.time = value; } }

        public string Month { get { return this.month; } set { this.month = value; } }

        public decimal RedimValue { get { return this.redimValue; } set { this.redimValue = value; FireProperyChanged("RedimValue"); } }

        /// <summary>
        /// MenuItemId is stored silently and starts at 0.
        /// </summary>
        public int MenuItemId { get { return this.menuItemId; } set { this.menuItemId = value; } }

        /// <summary>
        /// Auto-property with no backing field and no notification; it defaults to 0.
        /// </summary>
        public int RNo { get; set; }

        public string VS { get { return this.vS; } set { this.vS = value; FireProperyChanged("VS"); } }

        public string VN { get { return this.vN; } set { this.vN = value; FireProperyChanged("VN"); } }

        public string Formula4 { get { return this.formula4; } set { this.formula4 = value; FireProperyChanged("Formula4"); } }

        public string Formula5 { get { return this.formula5; } set { this.formula5 = value; FireProperyChanged("Formula5"); } }

        public decimal Disc { get { return this.disc; } set { this.disc = value; FireProperyChanged("Disc"); } }

        public decimal Gross { get { return this.gross; } set { this.gross = value; FireProperyChanged("Gross"); } }

        /// <summary>
        /// Date is kept as a string, not a DateTime, and starts empty. Date, VoucherNo and Branch
        /// all store silently.
        /// </summary>
        public string Date { get { return this.date; } set { this.date = value; } }

        public string VoucherNo { get { return this.voucherNo; } set { this.voucherNo = value; } }

        public string Branch { get { return this.branch; } set { this.branch = value; } }

        public decimal Net { get { return this.net; } set { this.net = value; FireProperyChanged("Net"); } }

        public decimal Roundoff { get { return this.roundoff; } set { this.roundoff = value; FireProperyChanged("Roundoff"); } }

        public decimal BillValue { get { return this.billValue; } set { this.billValue = value; FireProperyChanged("BillValue"); } }

        public decimal Cash { get { return this.cash; } set { this.cash = value; FireProperyChanged("Cash"); } }

        public decimal Card { get { return this.card; } set { this.card = value; FireProperyChanged("Card"); } }

        public decimal Refund { get { return this.refund; } set { this.refund = value; FireProperyChanged("Refund"); } }

        public decimal CreditVoucher { get { return this.creditVoucher; } set { this.creditVoucher = value; FireProperyChanged("CreditVoucher"); } }

        public decimal Exchange { get { return this.exchange; } set { this.exchange = value; FireProperyChanged("Exchange"); } }

        public string Formula1 { get { return this.formula1; } set { this.formula1 = value; FireProperyChanged("Formula1"); } }

        public string Formula2 { get { return this.formula2; } set { this.formula2 = value; FireProperyChanged("Formula2"); } }

        public string Formula3 { get { return this.formula3; } set { this.formula3 = value; FireProperyChanged("Formula3"); } }

        /// <summary>
        /// Read-only: formats FromDate as a four-digit year, two-digit month and two-digit day
        /// joined by hyphens, dropping the time of day. The custom format uses the current
        /// culture's calendar. Setting FromDate raises only "FromDate", so a view bound to this
        /// string gets no change notice.
        /// </summary>
        public string FromDateAsyyyyMMdd { get { return this.FromDate.ToString("yyyy-MM-dd"); } }

        /// <summary>
        /// Same formatting as FromDateAsyyyyMMdd, applied to ToDate; it is not refreshed by a
        /// ToDate notification either.
        /// </summary>
        public string ToDateAsyyyyMMdd { get { return this.ToDate.ToString("yyyy-MM-dd"); } }

        /// <summary>
        /// Neither setter checks that FromDate is on or before ToDate.
        /// </summary>
        public DateTime ToDate { get { return this.toDate; } set { this.toDate = value; FireProperyChanged("ToDate"); } }

        public DateTime FromDate { get { return this.fromDate; } set { this.fromDate = value; FireProperyChanged("FromDate"); } }

        /// <summary>
        /// Backed by the field Creditamt; the notification name still uses the public property name
        /// CreditAmount.
        /// </summary>
        public decimal CreditAmount { get { return Creditamt; } set { Creditamt = value; FireProperyChanged("CreditAmount"); } }

        /// <summary>
        /// Stores the value unchanged, including null, then raises "PartyName".
        /// </summary>
        public string PartyName
        {
            get
            {
                return this.partyname;
            }
            set
            {
                this.partyname = value;
                FireProperyChanged("PartyName");
            }

        }

        /// <summary>
        /// String fields start as String.Empty, so getters return an empty string rather than null
        /// until a setter stores null; no setter rejects null.
        /// </summary>
        private string date = String.Empty;

        private string voucherNo = String.Empty;

        private string branch = String.Empty;

        /// <summary>
        /// Decimal fields start at 0, so a report total built from rows that were never filled adds
        /// nothing for them.
        /// </summary>
        private decimal net = 0;

        private decimal roundoff = 0;

        private decimal billValue = 0;

        private decimal cash = 0;

        private decimal card = 0;

        private decimal refund = 0;

        private decimal creditVoucher = 0;

        private decimal exchange = 0;

        private String formula1 = String.Empty;

        private String formula2 = String.Empty;

        private String formula3 = String.Empty;

        private String formula4 = String.Empty;

        private String formula5 = String.Empty;

        private decimal gross = 0;

        private decimal disc = 0;

        /// <summary>
        /// Each field reads DateTime.Now on its own when the object is created. Both carry the
        /// current time of day and may differ by a few ticks until set explicitly.
        /// </summary>
        private DateTime fromDate = DateTime.Now;

        private DateTime toDate = DateTime.Now;

        private String vS = string.Empty;

        private String vN = string.Empty;

        private int menuItemId = 0;

        private decimal redimValue = 0;

        private string month = String.Empty;
        private string time = String.Empty;
        private decimal sGross = 0;
        private string userName = string.Empty;
        private decimal saleReturnValue = 0;
        /// <summary>
        /// Backs the CreditAmount property; nothing else in the class reads it.
        /// </summary>
        private decimal Creditamt = 0;
        private string partyname = string.Empty;
        private decimal couponsAmount = 0;
        private string partyGST = String.Empty;
        private decimal assVal = 0;
        private decimal st = 0;
        private decimal vat = 0;
        private decimal cst = 0;
        private decimal edCess = 0;

        /// <summary>
        /// Fields prefixed s and sr back the paired sale and sale-return tax and assessable-value
        /// properties; each pair is independent.
        /// </summary>
        private decimal sAssVal = 0;
        private decimal srAssVal = 0;
        private decimal sST = 0;
        private decimal srST = 0;
        private decimal sVAT = 0;
        private decimal srVAT = 0;
        private decimal sCST = 0;
        private decimal srCST = 0;
        private decimal sEdCess = 0;
        private decimal srEdCess = 0;

        /// <summary>
        /// Backs CardAccount, a string, while the bankAccount fields below are decimal amounts.
        /// </summary>
        private string cardAccount = String.Empty;

        private decimal bankAccount1 = 0;

        private decimal bankAccount2 = 0;

        private decimal bankAccount3 = 0;

        private decimal bankAccount4 = 0;

        private decimal bankAccount5 = 0;

        private decimal bankAccount6 = 0;

        private decimal adjusted = 0;

        /// <summary>
        /// sTransId and voucherType back properties whose setters raise no notification.
        /// </summary>
        private Int64 sTransId = 0;
        private String voucherType = String.Empty;

        private String branchZone = String.Empty;

        private string upiAccount = string.Empty;

        /// <summary>
        /// Sale-return, net and per-payment-mode totals follow; each is set separately and none is
        /// derived from the others.
        /// </summary>
        private decimal sRGross = 0;

        private decimal netGross = 0;

        private decimal sDisc = 0;

        private decimal sRDisc = 0;

        private decimal netDisc = 0;

        private decimal sNet = 0;

        private decimal sRNet = 0;

        private decimal totalNet = 0;

        private decimal sValue = 0;

        private decimal sRValue = 0;

        private decimal netSaleValue = 0;

        private decimal sCash = 0;

        private decimal sRCash = 0;

        private decimal netCash = 0;

        private decimal sCard = 0;

        private decimal sRCard = 0;

        private decimal netCard = 0;

        private decimal upinetcard = 0;

        private decimal upi = 0;

        /// <summary>
        /// Stays null until a subscriber attaches. FireProperyChanged checks for that before
        /// raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Sends a change notice for one named property.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            // With no subscribers attached, the method returns without doing anything, so setters
            // can run before any view binds.
            if (this.PropertyChanged != null)
            {
                // A null or empty name is skipped, so this method never sends the empty-name
                // notice that binding frameworks treat as "all properties changed".
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }

    }
}
