/*
 * Holds the values of a lots status report: a FromDate and ToDate pair, text for supplier,
 * product, barcode, branch and many product attributes, and decimal quantities, rates, values and
 * totals. Each field gets a non-null default from its initializer, so a new instance can be read
 * before any setter runs. Properties read and write their backing fields directly, with no
 * validation and no arithmetic. The exceptions are the two date-string properties, which format
 * FromDate and ToDate each time they are read. The class implements INotifyPropertyChanged and
 * declares a private helper that raises that event.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class LotsStatusReportData : INotifyPropertyChanged
    {
        #region Private Members
        /// <summary>
        /// FromDate and ToDate both default to the local clock reading at construction, including
        /// the time of day. The two DateTime.Now calls run separately, in field order, so the two
        /// values may differ by a few ticks.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        /// <summary>
        /// Text fields start as String.Empty rather than null, so code that reads them before any
        /// assignment can concatenate or measure them without a null check. The setters accept
        /// null, so that holds only until a caller assigns null.
        /// </summary>
        private String supplier = String.Empty;
        private String product = String.Empty;
        private String barcode = String.Empty;
        /// <summary>
        /// new Decimal(0) is zero, the same value an uninitialized decimal field would hold. Every
        /// quantity, rate, value and total therefore reads as zero until it is set.
        /// </summary>
        private Decimal pQty = new Decimal(0);
        private Decimal pRate = new Decimal(0);
        private Decimal pValue = new Decimal(0);
        private Decimal sQty = new Decimal(0);
        private Decimal sRate = new Decimal(0);
        private Decimal sValue = new Decimal(0);
        private Decimal totalPayment = new Decimal(0);
        private Decimal totalBalance = new Decimal(0);
        private Decimal totalBalanceStock = new Decimal(0);
        private Decimal totalBalanceStockValue = new Decimal(0);
        private Decimal totalProfit = new Decimal(0);
        /// <summary>
        /// Formula1 to Formula5 are strings here, while MonthWiseNetSalesData declares its Formula
        /// fields as Decimal. Values cannot be copied between the two classes without a conversion.
        /// </summary>
        private String formula1 = String.Empty;
        private String formula2 = String.Empty;
        private String formula3 = String.Empty;
        private String formula4 = String.Empty;
        private String formula5 = String.Empty;
        private Decimal srQty = new Decimal(0);
        private Decimal srValue = new Decimal(0);
        private String partyGST = String.Empty;
        private String productHSN = String.Empty;
        private Decimal prQty = new Decimal(0);
        private Decimal prValue = new Decimal(0);
        private String branch = String.Empty;
        private String voucherNo = String.Empty;
        /// <summary>
        /// productId is an Int64, so it can hold identifiers above Int32.MaxValue (2147483647).
        /// Assigning it from an Int32 widens implicitly, but copying it into an Int32 needs an
        /// explicit cast that can overflow.
        /// </summary>
        private Int64 productId = 0;
        /// <summary>
        /// date is kept as text, unlike fromDate and toDate, so nothing here parses it or checks
        /// its format. Whatever string a caller stores is returned unchanged.
        /// </summary>
        private String date = String.Empty;
        private String productBrand = String.Empty;
        private String productCategory = String.Empty;
        private String productSubCategory = String.Empty;
        private String productType = String.Empty;
        private String productSubType = String.Empty;
        private String productStyle = String.Empty;
        private String productVariant = String.Empty;
        /// <summary>
        /// The T-prefixed fields use the same suffixes as the Product-prefixed ones but are stored
        /// separately, so setting one never changes its counterpart.
        /// </summary>
        private String tBrand = String.Empty;
        private String tCategory = String.Empty;
        private String tSubCategory = String.Empty;
        private String tType = String.Empty;
        private String tSubType = String.Empty;
        private String tStyle = String.Empty;
        private String tVariant = String.Empty;
        private String size = String.Empty;
        private String color = String.Empty;
        private String rack = String.Empty;
        private String partNo2 = String.Empty;
        private String styleNo = String.Empty;
        /// <summary>
        /// excessQty and shortageQty are stored independently. Neither setter checks the sign, so a
        /// negative amount is kept as given.
        /// </summary>
        private Decimal excessQty = new Decimal(0);
        private Decimal shortageQty = new Decimal(0);
        #endregion

        #region Public Properties

        /// <summary>
        /// Each property below pairs with one field above: the getter returns the field and the
        /// setter overwrites it, so a value read back is the value last assigned.
        /// </summary>
        public Decimal ShortageQty
        {
            get { return shortageQty; }
            set { shortageQty = value; }
        }
        public Decimal ExcessQty
        {
            get { return excessQty; }
            set { excessQty = value; }
        }
        public String StyleNo
        {
            get { return styleNo; }
            set { styleNo = value; }
        }
        public String PartNo2
        {
            get { return partNo2; }
            set { partNo2 = value; }
        }
        public String Rack
        {
            get { return rack; }
            set { rack = value; }
        }
        public String Color
        {
            get { return color; }
            set { color = value; }
        }
        public String Size
        {
            get { return size; }
            set { size = value; }
        }
        public String ProductVariant
        {
            get { return productVariant; }
            set { productVariant = value; }
        }
        public String TBrand
        {
            get { return tBrand; }
            set { tBrand = value; }
        }
        public String TCategory
        {
            get { return tCategory; }
            set { tCategory = value; }
        }
        public String TSubCategory
        {
            get { return tSubCategory; }
            set { tSubCategory = value; }
        }
        public String TType
        {
            get { return tType; }
            set { tType = value; }
        }
        public String TSubType
        {
            get { return tSubType; }
            set { tSubType = value; }
        }
        public String TStyle
        {
            get { return tStyle; }
            set { tStyle = value; }
        }
        public String TVariant
        {
            get { return tVariant; }
            set { tVariant = value; }
        }
        public String ProductStyle
        {
            get { return productStyle; }
            set { productStyle = value; }
        }
        public String ProductSubType
        {
            get { return productSubType; }
            set { productSubType = value; }
        }
        public String ProductType
        {
            get { return productType; }
            set { productType = value; }
        }
        public String ProductSubCategory
        {
            get { return productSubCategory; }
            set { productSubCategory = value; }
        }
        public String ProductBrand
        {
            get { return productBrand; }
            set { productBrand = value; }
        }
        public String ProductCategory
        {
            get { return productCategory; }
            set { productCategory = value; }
        }
        /// <summary>
        /// Returns the stored string as is. It is not derived from FromDate or ToDate, so the two
        /// can disagree.
        /// </summary>
        public String Date
        {
            get { return date; }
            set { date = value; }
        }
        public Int64 ProductId
        {
            get { return productId; }
            set { productId = value; }
        }
        public String VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }
        public String Branch
        {
            get { return branch; }
            set { branch = value; }
        }
        public Decimal PRQty
        {
            get { return prQty; }
            set { prQty = value; }
        }
        public Decimal PRValue
        {
            get { return prValue; }
            set { prValue = value; }
        }
        public String ProductHSN
        {
            get { return productHSN; }
            set { productHSN = value; }
        }
        public String PartyGST
        {
            get { return partyGST; }
            set { partyGST = value; }
        }

        /// <summary>
        /// Computed from the FromDate property on every read, so it always follows the latest
        /// FromDate; it has no setter and no field. The format keeps only the date: a four-digit
        /// year and zero-padded two-digit month and day, joined by hyphens. No format provider is
        /// passed, so the current culture's calendar supplies the numbers.
        /// </summary>
        public String FromDateAsyyyyMMdd
        {
            get { return FromDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Applies the same formatting to ToDate. Because the year comes first and every part is
        /// fixed-width, these strings sort as text in date order.
        /// </summary>
        public String ToDateAsyyyyMMdd
        {
            get { return ToDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Nothing ties ToDate to FromDate, so a ToDate earlier than FromDate is accepted and kept.
        /// </summary>
        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value; }
        }

        public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value; }
        }

        public String Product
        { 
            get
            {
                return product;
            }
            set
            {
                product = value;
            }
        }

        /// <summary>
        /// Barcode is free text: nothing checks its length or characters, and the same barcode in
        /// two instances is not detected here.
        /// </summary>
        public String Barcode
        {
            get
            {
                return barcode;
            }
            set
            {
                barcode = value;
            }
        }

        public String Supplier
        {
            get
            {
                return supplier;
            }
            set
            {
                supplier = value;
            }
        }

        /// <summary>
        /// Quantities are Decimal, so fractional amounts such as 2.5 are kept exactly. Decimal also
        /// keeps trailing zeros, so 2.50 and 2.5 compare equal but can print differently.
        /// </summary>
        public Decimal PQty
        {
            get
            {
                return pQty;
            }
            set
            {
                pQty = value;
            }
        }

        public Decimal PRate
        {
            get
            {
                return pRate;
            }
            set
            {
                pRate = value;
            }
        }

        /// <summary>
        /// PValue is stored, not computed, and setting PQty or PRate leaves it unchanged. For
        /// example, PQty 4 and PRate 2.50 do not make PValue 10.00 here; a caller that needs them
        /// to agree must set PValue itself. The same holds for SValue against SQty and SRate.
        /// </summary>
        public Decimal PValue
        {
            get
            {
                return pValue;
            }
            set
            {
                pValue = value;
            }
        }

        public Decimal SQty
        {
            get
            {
                return sQty;
            }
            set
            {
                sQty = value;
            }
        }

        public Decimal SRate
        {
            get
            {
                return sRate;
            }
            set
            {
                sRate = value;
            }
        }

        public Decimal SValue
        {
            get
            {
                return sValue;
            }
            set
            {
                sValue = value;
            }
        }

        public Decimal TotalPayment
        {
            get
            {
                return totalPayment;
            }
            set
            {
                totalPayment = value;
            }
        }

        /// <summary>
        /// The Total properties are plain stored decimals. None is recalculated from the per-item
        /// quantities or values above.
        /// </summary>
        public Decimal TotalBalance
        {
            get
            {
                return totalBalance;
            }
            set
            {
                totalBalance = value;
            }
        }

        public Decimal TotalBalanceStock
        {
            get
            {
                return totalBalanceStock;
            }
            set
            {
                totalBalanceStock = value;
            }
        }

        public Decimal TotalBalanceStockValue
        {
            get
            {
                return totalBalanceStockValue;
            }
            set
            {
                totalBalanceStockValue = value;
            }
        }

        public Decimal TotalProfit
        {
            get
            {
                return totalProfit;
            }
            set
            {
                totalProfit = value;
            }
        }
        public String Formula1
        {
            get
            {
                return formula1;
            }
            set
            {
                formula1 = value;
            }
        }
        public String Formula2
        {
            get
            {
                return formula2;
            }
            set
            {
                formula2 = value;
            }
        }
        public String Formula3
        {
            get
            {
                return formula3;
            }
            set
            {
                formula3 = value;
            }
        }
        public String Formula4
        {
            get
            {
                return formula4;
            }
            set
            {
                formula4 = value;
            }
        }
        public String Formula5
        {
            get
            {
                return formula5;
            }
            set
            {
                formula5 = value;
            }
        }

        public Decimal SRQty
        {
            get
            {
                return srQty;
            }
            set
            {
                srQty = value;
            }
        }

        public Decimal SRValue
        {
            get
            {
                return srValue;
            }
            set
            {
                srValue = value;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The body is empty because field initializers run before any constructor body. A new
        /// instance already has empty strings, zero numbers and the current time in both dates.
        /// </summary>
        public LotsStatusReportData()
        {

        }
        #endregion

        #region Events
        /// <summary>
        /// Declared to satisfy INotifyPropertyChanged. The delegates added here stay reachable for
        /// as long as this instance lives.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Returns without doing anything when no handler is attached or when the name is null or
        /// empty. Otherwise it raises PropertyChanged with this instance as sender. A call with an
        /// empty name therefore never sends the empty-name signal that tells listeners every
        /// property changed.
        /// </summary>
        private void FireProperyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion
    }
}
