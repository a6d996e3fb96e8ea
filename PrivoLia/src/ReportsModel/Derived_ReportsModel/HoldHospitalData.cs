/*
 * Holds one set of values as a flat property bag: date ranges, voucher and party details, product
 * attributes, bins, and many decimal amounts, each behind a public property over a private field.
 * Callers fill the properties, and views bound through INotifyPropertyChanged read them back. Some
 * setters store and then call FirePropertyChanged; the rest only store. No property computes,
 * checks or links any other, apart from the three read-only yyyy-MM-dd strings built from
 * FromDate, ToDate and HDate. HBranch is the one reference-type member with extra handling:
 * FirePropertyChanged replaces a null HBranch with a new PartyMstData, but only when a handler is
 * attached.
 */
using System;
using System.ComponentModel;
using PrivoLia.ReportsModel.Derived_ReportsModel;
using TalleTor.Constants;


namespace PrivoLia.ReportsModel.Derived_ReportsModel
{
    /// <summary>
    /// Each property reads and writes its own private field, with no validation, so null strings,
    /// negative amounts and out-of-range ints are stored as given. A setter raises a notification
    /// whenever it is called, even if the new value equals the old one, because no equality check
    /// comes before FirePropertyChanged.
    /// </summary>
    public class HoldHospitalData:INotifyPropertyChanged
    {
        #region PropertyChangedEventHandler

        /// <summary>
        /// The field is assigned before the event fires, so a handler that reads the property back
        /// through its getter sees the new value. Setters that never call FirePropertyChanged send
        /// nothing here, and a view bound to them keeps showing the old value until it is refreshed
        /// some other way.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the given name only when at least one handler is attached and
        /// the name is neither null nor empty; otherwise it returns without doing anything. An
        /// exception thrown by a handler reaches the setter's caller after the backing field has
        /// already changed, so the new value stays stored.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // Invoking a delegate with no subscribers would throw NullReferenceException; this
            // test also means the HBranch replacement below never runs while nothing is
            // subscribed.
            if (PropertyChanged != null)
            {
                // A null or empty name means all properties under the INotifyPropertyChanged
                // convention; this guard drops it, so no caller can use this method to request a
                // full refresh.
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Trace with a handler attached and HBranch set to null: the field becomes
                    // null, the "HBranch" event fires and handlers see null, then this branch
                    // assigns a new PartyMstData through the setter. That setter re-enters this
                    // method and fires "HBranch" a second time, finds a non-null value, and stops.
                    // Handlers therefore receive two notifications for one assignment.
                    if (propertyName == "HBranch")
                    {
                        // Assigning through the property rather than the field causes the second
                        // notification. The recursion is only one level deep because the new
                        // instance is never null.
                        if (HBranch == null)
                            HBranch = new PartyMstData();
                    }
                }
            }
        }

        #endregion
        #region Private Members

        /// <summary>
        /// Date and Month are plain strings, never parsed, so whatever text format a caller stores
        /// is returned unchanged and sorts as text.
        /// </summary>
        private string date = string.Empty;
        private string month = string.Empty;
        /// <summary>
        /// DateTime.Now is evaluated once per instance at construction and includes the time of
        /// day. Two instances built at different moments start with different FromDate and ToDate
        /// values, while the yyyy-MM-dd properties drop the time part.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;

        /// <summary>
        /// These back VS and VN.
        /// </summary>
        private string vS = string.Empty;          
        private string vN = string.Empty;
        private string voucherNo = string.Empty;
        private string branch = string.Empty;        
        private string account = string.Empty;
        private string executive = string.Empty;
        private string remarks = string.Empty;

        private string product = string.Empty;
        private string storageBin = string.Empty;
        private string reserveBin = string.Empty;
        /// <summary>
        /// Every numeric field starts at zero. Decimal keeps base-ten fractions exact, so 0.1m +
        /// 0.2m equals 0.3m with none of the drift a double would show.
        /// </summary>
        private decimal qty = 0;
        /// <summary>
        /// aUV and aUCV are decimal and back AUValue and AUCalcValue; the public names differ from
        /// these field names, and the event strings use the public names.
        /// </summary>
        private decimal aUV = 0;
        private decimal aUCV = 0;
        /// <summary>
        /// aUFV is int although its two neighbours are decimal. Storing a decimal here needs an
        /// explicit cast in C#, which truncates toward zero, so (int)2.7m stores 2; this class does
        /// no rounding itself.
        /// </summary>
        private int aUFV = 0;
        private decimal rate = 0;
        private decimal gross = 0;
        private decimal discRate = 0;
        private decimal disc = 0;
        private decimal vATRate = 0;
        private decimal vAT = 0;
        private decimal net = 0;
        private decimal charges = 0;
        private decimal deductions = 0;
        private decimal roundoff = 0;
        private decimal billValue = 0;
        private string lineInfo = string.Empty;
        private string branchZone = string.Empty;
        private string dueDate = string.Empty;
        private string taxClass = string.Empty;
        private string priceList = string.Empty;   
        private string voucherType = string.Empty;
        private string refBillNo = string.Empty;
        private string refBillDate = string.Empty;
        private string color = string.Empty;
        private string size = string.Empty;
        private string unit = string.Empty;
        /// <summary>
        /// cF is decimal, while freeCF further down is a string; arithmetic that mixes the two
        /// needs a parse first.
        /// </summary>
        private decimal cF = 0;
        private decimal qtyInBase = 0;
        private decimal mRP = 0;
        private decimal cSTRate = 0;
        private decimal cST = 0;
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private string agent = string.Empty;
        private string transporter = string.Empty;
        private decimal sTRate = 0;
        private decimal sT = 0;
        private decimal edCessRate = 0;
        private decimal edCess = 0; 
        private decimal sHEdCessRate = 0;
        private decimal sHEdCess = 0;
        private string currency = string.Empty;
        private string exchangeRateType = string.Empty;
        private decimal exchangeRate = 0;
        private string location = string.Empty;
        private string division = string.Empty;
        private string contraAccount = string.Empty;
        private string party = string.Empty;
        private decimal raisedQty = 0;
        private decimal pendingQty = 0;
        private string lRDate = string.Empty;
        private string lRNo = string.Empty;
        private string freeUnit = string.Empty;
        private string freeCF = string.Empty;
        private decimal freeQty = 0;
        private decimal mRPAmt = 0;
        private string productCode = string.Empty;
        private string productDescription = string.Empty;
        private string productGroup = string.Empty;
        private string productBrand = string.Empty;
        private string productCategory = string.Empty;
        private decimal diff = 0;
        private decimal diffAmt = 0;
        private string damagedBin = string.Empty;
        private decimal total = 0;
        private string reason = string.Empty;
        private string acceptedBin = string.Empty;
        private string rejectedBin = string.Empty;
        private decimal acceptedQty = 0;
        private decimal rejectedQty = 0;
        private string transitBin = string.Empty;
        /// <summary>
        /// menuItemId keeps whatever int is assigned; nothing here looks it up or checks it.
        /// </summary>
        private int menuItemId = 0;
        private decimal grossInCC = 0;
        private decimal discInCC = 0;
        private decimal vATInCC = 0;
        private decimal netInCC = 0;
        private decimal cstInCC = 0;
        private decimal edCessInCC = 0;
        private decimal shEdCessInCC = 0;
        private decimal stInCC = 0;
        private string narration1 = string.Empty;
        private string costCentre = string.Empty;
        private decimal bEDRate = 0;
        private string sHEdCessAccount = string.Empty;
        private decimal customsDutyRate = 0;
        private decimal customsDuty = 0;
        private decimal inclRate = 0;
        private decimal inclGross = 0;
        private decimal inclDisc = 0;
        /// <summary>
        /// inclusive is an int, not a bool, so values other than 0 and 1 are stored as given.
        /// </summary>
        private int inclusive = 0;
        private string consignmentNo = string.Empty;
        private string partNo2 = string.Empty;
        private string productSubCategory = string.Empty;
        private string brand = string.Empty;
        private string category = string.Empty;
        private string subCategory = String.Empty;
        private string formula1 = String.Empty;
        private string formula2 = String.Empty;
        private string formula3 = String.Empty;
        private string formula4 = String.Empty;
        private string formula5 = String.Empty;
        private string partyGroup = String.Empty;
        private string partyCode = String.Empty;
        private string partyDescription = String.Empty;
        private string partyAddress1 = String.Empty;
        private string partyAddress2 = String.Empty;
        private string partyAddress3 = String.Empty;
        private string partyMobile = String.Empty;
        private string partyEmail = String.Empty;
        private string partyTin = String.Empty;
        private string partyPan = String.Empty;
        private string partyGST = String.Empty;
        private string preExecutive = string.Empty;
        private string time = String.Empty;
        private string customer = String.Empty;
        private string mobileNo = String.Empty;
        private decimal billDisc = 0;
        private string againstInvNo = String.Empty;
        private string expiryDate = String.Empty;
        private string companyCode = String.Empty;
        private int monthNo = 0;
        private string transactionStatus = String.Empty;
        private decimal addlDiscRate = 0;
        private decimal addlDisc = 0;
        private decimal billDiscAfterNet = 0;
        private decimal billDiscAfterNetInCC = 0;
        private decimal finalNet = 0;
        private decimal finalNetInCC = 0; 
        private decimal marginRate = 0;
        private decimal sDiscRate = 0;
        private string type = string.Empty;
        private string subType = string.Empty;
        private string style = string.Empty;
        private string variant = string.Empty;
        private decimal assVal = 0;
        private decimal assValInCC = 0;
        private decimal cash = 0;
        private decimal card = 0;
        private decimal unitWeight = 0;
        private string psUser = string.Empty;
        /// <summary>
        /// hDate is also captured from DateTime.Now when each instance is built, independent of
        /// fromDate and toDate.
        /// </summary>
        private DateTime hDate = DateTime.Now;
        /// <summary>
        /// hBranch starts as a fresh PartyMstData, so a new instance exposes a non-null HBranch and
        /// callers can read its members without a null test, at least until null is assigned while
        /// no handler is attached.
        /// </summary>
        private PartyMstData hBranch = new PartyMstData();
        private decimal exchangeAmount = 0;
        private decimal exchangeQty = 0;
        /// <summary>
        /// select is an int rather than a bool, so any int value is kept.
        /// </summary>
        private int select = 0;
        private string narration4 = string.Empty;
        private string narration5 = string.Empty;
        private string exchangeSalesAccount = string.Empty;
        /// <summary>
        /// fromTime and toTime default to the string "16", and fromMin and toMin to "00". All four
        /// are strings with no parsing or range check, so callers that build a time from them must
        /// validate the values themselves.
        /// </summary>
        private string fromTime = "16";
        private string toTime = "16";
        
        private string fromMin = "00";
        private string toMin = "00";
        private decimal couponsAmount = 0;
        private decimal chrVat = 0;
        private decimal chrST = 0;
        private decimal chrCST = 0;
        private string productHSN = string.Empty;
        private string supplier = string.Empty;
        private decimal pRate = 0;
        private decimal creditAmount = 0;
        private string tBrand = string.Empty;
        private string tCategory = string.Empty;
        private string tSubCategory = string.Empty;
        private string tType = string.Empty;
        private string tSubType = string.Empty;
        private string tStyle = string.Empty;
        private string tVariant = string.Empty;
        /// <summary>
        /// transId and copyVoucherId are Int64, so identifiers above int.MaxValue (2,147,483,647)
        /// fit without overflow.
        /// </summary>
        private Int64 transId = 0;
        private decimal barcodeSaleRate = 0;
        private string editedUser = string.Empty;
        private string partyState = string.Empty;
        private decimal chrEdCess = 0;
        private int billsCount = 0;
        private decimal billsValue = 0;
        private int sCB = 0;
        private string transactionName = string.Empty;
        private string pendingVoucherNo = string.Empty;
        private string styleNo = string.Empty;
        private string barcode = string.Empty;
        private decimal salesRate = 0;
        private decimal commisionPer = 0;
        private decimal commisionValue = 0;
        private decimal salesQty = 0;
        private decimal salesReturnsQty = 0;
        private decimal totalQty = 0;
        private decimal totalSales = 0;
        private decimal commision = 0;
        private string deliveryDate = string.Empty;
        private decimal conversionQty = 0;
        private decimal conversionRate = 0;
        private Int64 copyVoucherId = 0;
        private decimal payment = 0;
        /// <summary>
        /// psaChecked starts false and backs PsaChecked.
        /// </summary>
        private bool psaChecked = false;
        private string userName = string.Empty;

        #endregion
        #region Public Members

        /// <summary>
        /// ConversionRate and ConversionQty both notify on set. Neither is derived from the other
        /// or from Qty, so a caller that changes one must also set any that depend on it.
        /// </summary>
        public decimal ConversionRate
        {
            get { return conversionRate; }
            set
            {
                conversionRate = value;
                FirePropertyChanged("ConversionRate");

            }
        }

        public decimal ConversionQty
        {
            get { return conversionQty; }
            set
            {
                conversionQty = value;
                FirePropertyChanged("ConversionQty");

            }
        }
        
        /// <summary>
        /// DeliveryDate is kept as text, never parsed, and changing it raises no notification.
        /// </summary>
        public string DeliveryDate
        {
            get { return deliveryDate; }
            set
            {
                deliveryDate = value;
            }
        }

        /// <summary>
        /// Commision, TotalSales, TotalQty, SalesReturnsQty, SalesQty, CommisionValue, SalesRate,
        /// CommisionPer and Barcode only store. For example, TotalQty is not computed from SalesQty
        /// and SalesReturnsQty: setting those to 10 and 2 leaves TotalQty at 0 until it is
        /// assigned.
        /// </summary>
        public decimal Commision
        {
            get { return commision; }
            set
            {
                commision = value;
            }
        }

        public decimal TotalSales
        {
            get { return totalSales; }
            set
            {
                totalSales = value;
            }
        }

        public decimal TotalQty
        {
            get { return totalQty; }
            set
            {
                totalQty = value;
            }
        }


        public decimal SalesReturnsQty
        {
            get { return salesReturnsQty; }
            set
            {
                salesReturnsQty = value;
            }
        }

        public decimal SalesQty
        {
            get { return salesQty; }
            set
            {
                salesQty = value;
            }
        }
        /// <summary>
        /// CommisionValue is not calculated from CommisionPer and TotalSales; the caller supplies
        /// every figure.
        /// </summary>
        public decimal CommisionValue
        {
            get { return commisionValue; }
            set
            {
                commisionValue = value;
            }
        }

        public decimal SalesRate
        {
            get { return salesRate; }
            set
            {
                salesRate = value;
            }
        }

        public decimal CommisionPer
        {
            get { return commisionPer; }
            set
            {
                commisionPer = value;
            }
        }
        public string Barcode
        {
            get { return barcode; }
            set
            {
                barcode = value;
            }
        }

        /// <summary>
        /// StyleNo notifies, while the Style property further down is a separate field with its own
        /// notification.
        /// </summary>
        public string StyleNo
        {
            get { return styleNo; }
            set
            {
                styleNo = value;
                FirePropertyChanged("StyleNo");
            }
        }

        /// <summary>
        /// PendingVoucherNo is independent of VoucherNo and VN; setting one leaves the others
        /// unchanged.
        /// </summary>
        public string PendingVoucherNo
        {
            get { return pendingVoucherNo; }
            set
            {
                pendingVoucherNo = value;
                FirePropertyChanged("PendingVoucherNo");
            }
        }

        public string TransactionName
        {
            get { return transactionName; }
            set
            {
                transactionName = value;
                FirePropertyChanged("TransactionName");
            }
        }


        /// <summary>
        /// SCB is an int with no range check, and each set raises "SCB".
        /// </summary>
        public int SCB
        {
            get { return sCB; }
            set
            {
                sCB = value;
                FirePropertyChanged("SCB");
            }
        }
        /// <summary>
        /// BillsCount and BillsValue notify independently; neither one constrains the other, so a
        /// zero count can sit beside a nonzero value.
        /// </summary>
        public int BillsCount
        {
            get { return billsCount; }
            set
            {
                billsCount = value;
                FirePropertyChanged("BillsCount");
            }
        }

        public decimal BillsValue
        {
            get { return billsValue; }
            set
            {
                billsValue = value;
                FirePropertyChanged("BillsValue");
            }
        }
        /// <summary>
        /// CopyVoucherId only stores the Int64 it receives and raises nothing.
        /// </summary>
        public Int64 CopyVoucherId
        {
            get { return copyVoucherId; }
            set
            {
                copyVoucherId = value;
            }
        }

        /// <summary>
        /// ChrEdCess, ChrCST, ChrST and ChrVAT store without notifying. They are separate from
        /// EdCess, CST, ST and VAT, and nothing copies between the two groups.
        /// </summary>
        public decimal ChrEdCess
        {
            get { return chrEdCess; }
            set
            {
                chrEdCess = value;
            }
        }

        /// <summary>
        /// PartyState notifies and is stored apart from the other party text fields.
        /// </summary>
        public string PartyState
        {
            get { return partyState; }
            set
            {
                partyState = value;
                FirePropertyChanged("PartyState");
            }
        }

        /// <summary>
        /// EditedUser, PSUser and UserName are three separate fields; only the first two notify.
        /// </summary>
        public string EditedUser
        {
            get { return editedUser; }
            set
            {
                editedUser = value;
                FirePropertyChanged("EditedUser");
            }
        }

        /// <summary>
        /// BarcodeSaleRate notifies but is not tied to SalesRate, Rate or Barcode.
        /// </summary>
        public decimal BarcodeSaleRate
        {
            get { return barcodeSaleRate; }
            set
            {
                barcodeSaleRate = value;
                FirePropertyChanged("BarcodeSaleRate");
            }
        }

        /// <summary>
        /// TransId stores an Int64 silently; nothing here assigns it automatically.
        /// </summary>
        public Int64 TransId
        {
            get { return transId; }
            set
            {
                transId = value;
            }
        }

        /// <summary>
        /// The seven T-prefixed strings, TBrand through TVariant, only store. They are separate
        /// from Brand, Category, SubCategory, Type, SubType, Style and Variant, so a value set on
        /// one is not seen on the other.
        /// </summary>
        public string TBrand
        {
            get
            {
                return tBrand;
            }
            set
            {
                tBrand = value;
            }
        }

        public string TCategory
        {
            get
            {
                return tCategory;
            }
            set
            {
                tCategory = value;
            }
        }
        public string TSubCategory
        {
            get
            {
                return tSubCategory;
            }
            set
            {
                tSubCategory = value;
            }
        }

        public string TType
        {
            get
            {
                return tType;
            }
            set
            {
                tType = value;
            }
        }


        public string TSubType
        {
            get
            {
                return tSubType;
            }
            set
            {
                tSubType = value;
            }
        }

        public string TStyle
        {
            get
            {
                return tStyle;
            }
            set
            {
                tStyle = value;
            }
        }

        public string TVariant
        {
            get
            {
                return tVariant;
            }
            set
            {
                tVariant = value;
            }
        }

        /// <summary>
        /// Supplier and PRate store silently; PRate is not linked to Rate or SalesRate.
        /// </summary>
        public string Supplier
        {
            get { return supplier; }
            set
            {
                supplier = value;
            }
        }

        public decimal PRate
        {
            get { return pRate; }
            set
            {
                pRate = value;
            }
        }

        /// <summary>
        /// ProductHSN is a plain string with no format check.
        /// </summary>
        public string ProductHSN
        {
            get
            {
                return productHSN;
            }
            set
            {
                productHSN = value;
            }
        }

        public decimal ChrCST
        {
            get { return chrCST; }
            set
            {
                chrCST = value;
            }
        }

        public decimal ChrST
        {
            get { return chrST; }
            set
            {
                chrST = value;
            }
        }

        public decimal ChrVAT
        {
            get { return chrVat; }
            set
            {
                chrVat = value;
            }
        }


        /// <summary>
        /// CouponsAmount is not subtracted from any total here; callers combine it with other
        /// amounts themselves.
        /// </summary>
        public decimal CouponsAmount
        {
            get { return couponsAmount; }
            set
            {
                couponsAmount = value;
            }
        }
        /// <summary>
        /// ToMin, FromMin, FromTime and ToTime each notify on their own name. Combining hour and
        /// minute strings into a time is left to whoever reads them, and an empty or non-numeric
        /// value is stored without complaint.
        /// </summary>
        public string ToMin
        {
            get { return toMin; }
            set
            {
                toMin = value;
                FirePropertyChanged("ToMin");
            }
        }
        public string FromMin
        {
            get { return fromMin; }
            set
            {
                fromMin = value;
                FirePropertyChanged("FromMin");
            }
        }
        public string FromTime
        {
            get { return fromTime; }
            set
            {
                fromTime = value;
                FirePropertyChanged("FromTime");
            }
        }
        public string ToTime
        {
            get { return toTime; }
            set
            {
                toTime = value;
                FirePropertyChanged("ToTime");
            }
        }
        /// <summary>
        /// PsaChecked is the only bool exposed and notifies on every assignment, including when it
        /// is set to its current value.
        /// </summary>
        public bool PsaChecked
        {
            get { return psaChecked; }
            set
            {
                psaChecked = value;
                FirePropertyChanged("PsaChecked");
            }
        }
        /// <summary>
        /// Payment only stores, so a view bound to it does not update when it changes.
        /// </summary>
        public decimal Payment
        {
            get { return payment; }
            set { payment = value; }
        }

        /// <summary>
        /// ExchangeSalesAccount only stores the string and raises nothing.
        /// </summary>
        public string ExchangeSalesAccount
        {
            get { return exchangeSalesAccount; }
            set { exchangeSalesAccount = value;; }
        }

        /// <summary>
        /// Narration4 and Narration5 only store, as does Narration1 further down; nothing here
        /// joins them.
        /// </summary>
        public string Narration4
        {
            get { return narration4; }
            set { narration4 = value; }
        }
        public string Narration5
        {
            get { return narration5; }
            set { narration5 = value; }
        }
        /// <summary>
        /// Select is an int that notifies; values other than 0 and 1 are kept as given.
        /// </summary>
        public int Select
        {
            get { return select; }
            set
            {
                select = value;
                FirePropertyChanged("Select");
            }
        }
        /// <summary>
        /// ExchangeAmount and ExchangeQty notify separately, and neither is derived from
        /// ExchangeRate.
        /// </summary>
        public decimal ExchangeAmount
        {
            get { return exchangeAmount; }
            set
            {
                exchangeAmount = value;
                FirePropertyChanged("ExchangeAmount");
            }
        }
        public decimal ExchangeQty
        {
            get { return exchangeQty; }
            set
            {
                exchangeQty = value;
                FirePropertyChanged("ExchangeQty");
            }
        }


        
        /// <summary>
        /// The getter returns the held instance itself, so changing members of the returned
        /// PartyMstData does not raise "HBranch" on this object; only assigning a new reference
        /// does. The Branch string further down is a separate field.
        /// </summary>
        public PartyMstData HBranch
        {
            get { return hBranch; }
            set
            {
                hBranch = value;
                FirePropertyChanged("HBranch");
            }
        }

        /// <summary>
        /// HDate notifies as "HDate" only; HDateAsyyyyMMdd raises no event of its own.
        /// </summary>
        public DateTime HDate
        {
            get { return hDate; }
            set
            {
                hDate = value;
                FirePropertyChanged("HDate");
            }
        }

        /// <summary>
        /// Built on each read from HDate with the custom format yyyy-MM-dd: a four-digit year,
        /// two-digit month and two-digit day joined by hyphens, with the time of day dropped. The
        /// format runs under the current culture's calendar. A view bound to this property is not
        /// told when HDate changes, because only "HDate" is raised.
        /// </summary>
        public string HDateAsyyyyMMdd
        {
            get { return this.HDate.ToString("yyyy-MM-dd"); }
        }

        public string PSUser
        {
            get { return psUser; }
            set
            {
                psUser = value;
                FirePropertyChanged("PSUser");
            }
        }

        /// <summary>
        /// UnitWeight notifies and is not multiplied by Qty anywhere here.
        /// </summary>
        public decimal UnitWeight
        {
            get { return unitWeight; }
            set
            {
                unitWeight = value;
                FirePropertyChanged("UnitWeight");
            }
        }
        
        /// <summary>
        /// AssVal and AssValInCC are stored separately, and neither is converted from the other by
        /// ExchangeRate.
        /// </summary>
        public decimal AssVal
        {
            get { return assVal; }
            set
            {
                assVal = value;
                FirePropertyChanged("AssVal");
            }
        }

        public decimal AssValInCC
        {
            get { return assValInCC; }
            set
            {
                assValInCC = value;
                FirePropertyChanged("AssValInCC");
            }
        }

        /// <summary>
        /// Cash and Card notify independently; their sum is not checked against BillValue or
        /// FinalNet.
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

        /// <summary>
        /// Type, SubType, Style and Variant all notify; they hold plain strings with no lookup.
        /// </summary>
        public string Type
        {
            get { return type; }
            set
            {
                type = value;
                FirePropertyChanged("Type");
            }
        }

        public string SubType
        {
            get { return subType; }
            set
            {
                subType = value;
                FirePropertyChanged("SubType");
            }
        }

        public string Style
        {
            get { return style; }
            set
            {
                style = value;
                FirePropertyChanged("Style");
            }
        }
        public string Variant
        {
            get { return variant; }
            set
            {
                variant = value;
                FirePropertyChanged("Variant");
            }
        }

        /// <summary>
        /// MarginRate and SDiscRate notify; neither is applied to Rate or Gross here.
        /// </summary>
        public decimal MarginRate
        {
            get { return marginRate; }
            set
            {
                marginRate = value;
                FirePropertyChanged("MarginRate");
            }
        }

        public decimal SDiscRate 
        {
            get { return sDiscRate; }
            set
            {
                sDiscRate = value;
                FirePropertyChanged("SDiscRate");
            }
        }

        /// <summary>
        /// BillDiscAfterNet and its InCC twin notify separately; the InCC value is not converted
        /// from the other.
        /// </summary>
        public decimal BillDiscAfterNet 
        {
            get { return billDiscAfterNet; }
            set
            {
                billDiscAfterNet = value;
                FirePropertyChanged("BillDiscAfterNet");
            }
        }

        public decimal BillDiscAfterNetInCC
        {
            get { return billDiscAfterNetInCC; }
            set
            {
                billDiscAfterNetInCC = value;
                FirePropertyChanged("BillDiscAfterNetInCC");
            }
        }

        /// <summary>
        /// FinalNet is not computed from Net and BillDiscAfterNet; setting Net to 100 and
        /// BillDiscAfterNet to 5 leaves FinalNet at 0 until it is assigned.
        /// </summary>
        public decimal FinalNet 
        {
            get { return finalNet; }
            set
            {
                finalNet = value;
                FirePropertyChanged("FinalNet");
            }
        }

        public decimal FinalNetInCC
        {
            get { return finalNetInCC; }
            set
            {
                finalNetInCC = value;
                FirePropertyChanged("FinalNetInCC");
            }
        }

        /// <summary>
        /// AddlDisc and AddlDiscRate both notify, while of Disc and DiscRate further down only Disc
        /// notifies; no amount is computed from a rate.
        /// </summary>
        public decimal AddlDisc 
        {
            get { return addlDisc; }
            set
            {
                addlDisc = value;
                FirePropertyChanged("AddlDisc");
            }
        }

        public decimal AddlDiscRate 
        {
            get { return addlDiscRate; }
            set
            {
                addlDiscRate = value;
                FirePropertyChanged("AddlDiscRate");
            }
        }

        /// <summary>
        /// TransactionStatus is free text that notifies on set.
        /// </summary>
        public string TransactionStatus 
        {
            get { return transactionStatus; }
            set
            {
                transactionStatus = value;
                FirePropertyChanged("TransactionStatus");
            }
        }

        /// <summary>
        /// MonthNo accepts any int, including 0 or 13, and is independent of the Month string.
        /// </summary>
        public int MonthNo 
        {
            get { return monthNo; }
            set
            {
                monthNo = value;
                FirePropertyChanged("MonthNo");
            }
        }

        /// <summary>
        /// CompanyCode only stores and raises nothing.
        /// </summary>
        public string CompanyCode {
            get { return companyCode; }
            set
            {
                companyCode = value;
            }
        }

        /// <summary>
        /// ExpiryDate is kept as an unparsed string and raises nothing.
        /// </summary>
        public string ExpiryDate 
        {
            get { return expiryDate; }
            set
            {
                expiryDate = value;
            }
        }

        /// <summary>
        /// AgainstInvNo notifies and is not checked against RefBillNo or VoucherNo.
        /// </summary>
        public string AgainstInvNo
        {
            get { return againstInvNo; }
            set
            {
                againstInvNo = value;
                FirePropertyChanged("AgainstInvNo");
            }
        }

        /// <summary>
        /// BillDisc is separate from BillDiscAfterNet; each keeps its own value.
        /// </summary>
        public decimal BillDisc
        {
            get { return billDisc; }
            set
            {
                billDisc = value;
                FirePropertyChanged("BillDisc");
            }
        }

        /// <summary>
        /// Customer notifies, and is stored apart from Party and PartyDescription.
        /// </summary>
        public string Customer
        {
            get { return customer; }
            set
            {
                customer = value;
                FirePropertyChanged("Customer");       }
        }

        /// <summary>
        /// MobileNo notifies and is a separate field from PartyMobile.
        /// </summary>
        public string MobileNo 
        {
            get
            {
                return mobileNo;
            }
            set
            {
                mobileNo = value;
                FirePropertyChanged("MobileNo");
            }
        }

        /// <summary>
        /// Time is a silent string, separate from FromTime, ToTime and the DateTime properties.
        /// </summary>
        public string Time 
        {
            get
            {
                return time;
            }
            set
            {
                time = value;
            }
        }

        /// <summary>
        /// PreExecutive only stores and is separate from Executive.
        /// </summary>
        public string PreExecutive 
        {
            get
            {
                return preExecutive;
            }
            set
            {
                preExecutive = value;
            }
        }

        /// <summary>
        /// Month only stores; changing it does not update MonthNo.
        /// </summary>
        public string Month
        {
            get
            {
                return month;
            }
            set
            {
                month = value;
            }
        }

        /// <summary>
        /// PartyAddress1 to PartyAddress3 notify one at a time; nothing joins them into one
        /// address.
        /// </summary>
        public string PartyAddress1 
        {
            get
            {
                return partyAddress1;
            }
            set
            {
                partyAddress1 = value;
                FirePropertyChanged("PartyAddress1");
            }
        }

        public string PartyAddress2 
        {
            get
            {
                return partyAddress2;
            }
            set
            {
                partyAddress2 = value;
                FirePropertyChanged("PartyAddress2");
            }
        }

        public string PartyAddress3 
        {
            get
            {
                return partyAddress3;
            }
            set
            {
                partyAddress3 = value;
                FirePropertyChanged("PartyAddress3");
            }
        }

        public string PartyMobile 
        {
            get
            {
                return partyMobile;
            }
            set
            {
                partyMobile = value;
                FirePropertyChanged("PartyMobile");
            }
        }

        /// <summary>
        /// PartyEmail is stored as given, with no format check.
        /// </summary>
        public string PartyEmail 
        {
            get
            {
                return partyEmail;
            }
            set
            {
                partyEmail = value;
                FirePropertyChanged("PartyEmail");
            }
        }

        public string PartyTin 
        {
            get
            {
                return partyTin;
            }
            set
            {
                partyTin = value;
                FirePropertyChanged("PartyTin");
            }
        }

        /// <summary>
        /// PartyGST has no FirePropertyChanged call, unlike the party fields around it, so a view
        /// bound to it does not refresh when it changes.
        /// </summary>
        public string PartyGST
        {
            get
            {
                return partyGST;
            }
            set
            {
                partyGST = value;
            }
        }

        public string PartyPan 
        {
            get
            {
                return partyPan;
            }
            set
            {
                partyPan = value;
                FirePropertyChanged("PartyPan");
            }
        }

        /// <summary>
        /// PartyGroup, PartyCode and PartyDescription notify; they are separate from the Party
        /// string, which only stores.
        /// </summary>
        public string PartyGroup 
        {
            get
            {
                return partyGroup;
            }
            set
            {
                partyGroup = value;
                FirePropertyChanged("PartyGroup");
            }
        }

        public string PartyCode 
        {
            get
            {
                return partyCode;
            }
            set
            {
                partyCode = value;
                FirePropertyChanged("PartyCode");
            }
        }

        public string PartyDescription 
        {
            get
            {
                return partyDescription;
            }
            set
            {
                partyDescription = value;
                FirePropertyChanged("PartyDescription");
            }
        }

        /// <summary>
        /// VN and VS each notify on their own name and are independent of VoucherNo.
        /// </summary>
        public string VN
        {
            get { return vN; }
            set
            {
                vN = value;
                FirePropertyChanged("VN");
            }
        }
        public string VS
        {
            get { return vS; }
            set
            {
                vS = value;
                FirePropertyChanged("VS");
            }
        }
        /// <summary>
        /// Formula1 through Formula5 hold text only; this class neither evaluates nor checks them,
        /// and each notifies on set.
        /// </summary>
        public string Formula1 
        {
            get
            {
                return formula1;
            }
            set
            {
                formula1 = value;
                FirePropertyChanged("Formula1");
            }
        }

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
        /// SubCategory, Category, Brand and ProductSubCategory only store, and they are distinct
        /// from ProductCategory, ProductBrand and the T-prefixed fields.
        /// </summary>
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

        public string Brand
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

        public string ProductSubCategory 
        {
            get
            {
                return productSubCategory;
            }
            set
            {
                productSubCategory = value;
            }
        }

        /// <summary>
        /// PartNo2 and ConsignmentNo notify on set.
        /// </summary>
        public string PartNo2
        {
            get
            {
                return partNo2;
            }
            set
            {
                partNo2 = value;
                FirePropertyChanged("PartNo2");
            }
        }

        public string ConsignmentNo 
        {
            get
            {
                return consignmentNo;
            }
            set
            {
                consignmentNo = value;
                FirePropertyChanged("ConsignmentNo");
            }
        }

        /// <summary>
        /// Inclusive notifies but does not switch any calculation here, since no property reads it.
        /// </summary>
        public int Inclusive 
        {
            get { return inclusive; }
            set
            {
                inclusive = value;
                FirePropertyChanged("Inclusive");
            }
        }

        /// <summary>
        /// InclDisc and InclRate only store, while InclGross between them notifies; none of the
        /// three is derived from Disc, Rate or Gross.
        /// </summary>
        public decimal InclDisc 
        {
            get
            {
                return inclDisc;
            }
            set
            {
                inclDisc = value;
            }
        }
        public decimal InclGross 
        {
            get
            {
                return inclGross;
            }
            set
            {
                inclGross = value;
                FirePropertyChanged("InclGross");
            }
        }

        public decimal InclRate 
        {
            get
            {
                return inclRate;
            }
            set
            {
                inclRate = value;
            }
        }

        /// <summary>
        /// CustomsDutyRate and CustomsDuty only store; the amount is not computed from the rate.
        /// </summary>
        public decimal CustomsDutyRate 
        {
            get
            {
                return customsDutyRate;
            }
            set
            {
                customsDutyRate = value;
            }
        }

        public decimal CustomsDuty
        {
            get
            {
                return customsDuty;
            }
            set
            {
                customsDuty = value;
            }
        }

        /// <summary>
        /// SHEdCessAccount is a string that only stores; it is separate from the SHEdCess amount.
        /// </summary>
        public string SHEdCessAccount
        {
            get
            {
                return sHEdCessAccount;
            }
            set
            {
                sHEdCessAccount = value;
            }
        }

        /// <summary>
        /// BEDRate only stores and is not applied to anything here.
        /// </summary>
        public decimal BEDRate
        {
            get
            {
                return bEDRate;
            }
            set
            {
                bEDRate = value;
            }
        }

        /// <summary>
        /// CostCentre and Narration1 only store.
        /// </summary>
        public string CostCentre 
        {
            get
            {
                return costCentre;
            }
            set
            {
                costCentre = value;
            }
        }

        public string Narration1 
        {
            get
            {
                return narration1;
            }
            set
            {
                narration1 = value;
            }
        }

        /// <summary>
        /// All eight InCC amounts notify, and none is converted by ExchangeRate. With ExchangeRate
        /// 2 and Gross 100, GrossInCC stays at 0 until a caller assigns it.
        /// </summary>
        public decimal GrossInCC
        {
            get
            {
                return grossInCC;
            }
            set
            {
                grossInCC = value;
                FirePropertyChanged("GrossInCC");
            }
        }

        public decimal DiscInCC 
        {
            get
            {
                return discInCC;
            }
            set
            {
                discInCC = value;
                FirePropertyChanged("DiscInCC");
            }
        }

        public decimal VATInCC
        {
            get
            {
                return vATInCC;
            }
            set
            {
                vATInCC = value;
                FirePropertyChanged("VATInCC");
            }
        }

        public decimal NetInCC
        {
            get
            {
                return netInCC;
            }
            set
            {
                netInCC = value;
                FirePropertyChanged("NetInCC");
            }
        }

        public decimal CSTInCC 
        {
            get
            {
                return cstInCC;
            }
            set
            {
                cstInCC = value;
                FirePropertyChanged("CSTInCC");
            }
        }

        public decimal EdCessInCC 
        {
            get
            {
                return edCessInCC;
            }
            set
            {
                edCessInCC = value;
                FirePropertyChanged("EdCessInCC");
            }
        }

        public decimal SHEdCessInCC
        {
            get
            {
                return shEdCessInCC;
            }
            set
            {
                shEdCessInCC = value;
                FirePropertyChanged("SHEdCessInCC");
            }
        }

        public decimal STInCC
        {
            get
            {
                return stInCC;
            }
            set
            {
                stInCC = value;
                FirePropertyChanged("STInCC");
            }
        }
        /// <summary>
        /// MenuItemId only stores the int given.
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
            }
        }
        /// <summary>
        /// TransitBin, RejectedBin, AcceptedBin, DamagedBin, StorageBin and ReserveBin are
        /// independent strings that raise nothing.
        /// </summary>
        public string TransitBin
        {
            get
            {
                return transitBin;
            }
            set
            {
                transitBin = value;
            }
        }

        /// <summary>
        /// RejectedQty and AcceptedQty notify, but no check makes them add up to Qty or QtyInBase.
        /// </summary>
        public decimal RejectedQty 
        {
            get { return rejectedQty; }
            set
            {
                rejectedQty = value;
                FirePropertyChanged("RejectedQty");
            }
        }
        public decimal AcceptedQty 
        {
            get
            {
                return acceptedQty;
            }
            set
            {
                acceptedQty = value;
                FirePropertyChanged("AcceptedQty");
            }
        }
        public string RejectedBin 
        {
            get
            {
                return rejectedBin;
            }
            set
            {
                rejectedBin = value;
            }
        }

        public string AcceptedBin 
        {
            get
            {
                return acceptedBin;
            }
            set
            {
                acceptedBin = value;
            }
        }

        /// <summary>
        /// Reason is free text that only stores.
        /// </summary>
        public string Reason
        {
            get
            {
                return reason;
            }
            set
            {
                reason = value;
            }
        }

        /// <summary>
        /// Built on each read from FromDate with the same yyyy-MM-dd pattern, dropping the time.
        /// Nothing checks that FromDate is on or before ToDate.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get { return this.FromDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Built from ToDate in the same way; a binding to this string is not refreshed when ToDate
        /// changes, because only "ToDate" is raised.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get { return this.ToDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// ToDate notifies as "ToDate" only.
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
        /// RNo is an auto-property that defaults to 0 and raises no notification.
        /// </summary>
        public int RNo {get;set;}

        /// <summary>
        /// Total notifies but is not summed from any other field.
        /// </summary>
        public decimal Total
        {
            get { return total; }
            set
            {
                total = value;
                FirePropertyChanged("Total");
            }
        }
        
        public string DamagedBin 
        {
            get
            {
                return damagedBin;
            }
            set
            {
                damagedBin = value;
            }
        }
        /// <summary>
        /// DiffAmt and Diff notify; DiffAmt is not computed from Diff and a rate.
        /// </summary>
        public decimal DiffAmt
        {
            get { return diffAmt; }
            set
            {
                diffAmt = value;
                FirePropertyChanged("DiffAmt");
            }
        }
        public decimal Diff
        {
            get { return diff; }
            set
            {
                diff = value;
                FirePropertyChanged("Diff");
            }
        }
        /// <summary>
        /// MRPAmt notifies but is not computed from MRP and Qty, so MRP 50 and Qty 2 leave MRPAmt
        /// at 0 until it is set.
        /// </summary>
        public decimal MRPAmt
        {
            get { return mRPAmt; }
            set
            {
                mRPAmt = value;
                FirePropertyChanged("MRPAmt");
            }
        }

        /// <summary>
        /// ProductCode, ProductDescription, ProductGroup, ProductBrand and ProductCategory only
        /// store and are unrelated to Product.
        /// </summary>
        public string ProductCode 
        {
            get
            {
                return productCode;
            }
            set
            {
                productCode = value;

            }
        }

        public string ProductDescription
        {
            get
            {
                return productDescription;
            }
            set
            {
                productDescription = value;

            }
        }

        public string ProductGroup 
        {
            get
            {
                return productGroup;
            }
            set
            {
                productGroup = value;
            }
        }

        public string ProductBrand
        {
            get
            {
                return productBrand;
            }
            set
            {
                productBrand = value;
            }
        }

        public string ProductCategory 
        {
            get
            {
                return productCategory;
            }
            set
            {
                productCategory = value;
            }
        }


        /// <summary>
        /// FreeQty notifies; FreeCF and FreeUnit only store, and FreeQty is not converted through
        /// them.
        /// </summary>
        public decimal FreeQty 
        {
            get { return freeQty; }
            set
            {
                freeQty = value;
                FirePropertyChanged("FreeQty");
            }
        }

        /// <summary>
        /// FreeCF is a string here, while CF is decimal, so any arithmetic needs a parse first.
        /// </summary>
        public string FreeCF
        {
            get
            {
                return freeCF;
            }
            set
            {
                freeCF = value;
            }
        }

        public string FreeUnit 
        {
            get
            {
                return freeUnit;
            }
            set
            {
                freeUnit = value;
            }
        }

        /// <summary>
        /// LRNo and LRDate are plain strings with no parsing.
        /// </summary>
        public string LRNo
        {
            get
            {
                return lRNo;
            }
            set
            {
                lRNo = value;
            }
        }

        public string LRDate 
        {
            get
            {
                return lRDate;
            }
            set
            {
                lRDate = value;
            }
        }

        /// <summary>
        /// PendingQty and RaisedQty notify, and neither is derived from Qty or from each other.
        /// </summary>
        public decimal PendingQty
        {
            get { return pendingQty; }
            set
            {
                pendingQty = value;
                FirePropertyChanged("PendingQty");
            }
        }

        public decimal RaisedQty
        {
            get { return raisedQty; }
            set
            {
                raisedQty = value;
                FirePropertyChanged("RaisedQty");
            }
        }

        /// <summary>
        /// Party only stores, separate from PartyDescription and Customer.
        /// </summary>
        public string Party 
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

        /// <summary>
        /// ContraAccount, Division and Location only store.
        /// </summary>
        public string ContraAccount 
        {
            get
            {
                return contraAccount;
            }
            set
            {
                contraAccount = value;
            }
        }

        public string Division 
        {
            get
            {
                return division;
            }
            set
            {
                division = value;
            }
        }

        public string Location 
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
            }
        }

        /// <summary>
        /// ExchangeRate notifies and defaults to 0; no InCC value is derived from it, so a zero
        /// rate changes nothing here.
        /// </summary>
        public decimal ExchangeRate 
        {
            get { return exchangeRate; }
            set
            {
                exchangeRate = value;
                FirePropertyChanged("ExchangeRate");
            }
        }

        /// <summary>
        /// ExchangeRateType and Currency only store strings.
        /// </summary>
        public string ExchangeRateType 
        {
            get
            {
                return exchangeRateType;
            }
            set
            {
                exchangeRateType = value;
            }
        }

        public string Currency 
        {
            get
            {
                return currency;
            }
            set
            {
                currency = value;
            }
        }

        /// <summary>
        /// For SHEdCess, EdCess, ST and CST, the amount notifies and the matching rate only stores;
        /// no amount is recomputed when its rate changes.
        /// </summary>
        public decimal SHEdCess 
        {
            get { return sHEdCess; }
            set
            {
                sHEdCess = value;
                FirePropertyChanged("SHEdCess");
            }
        }

        public decimal SHEdCessRate 
        {
            get
            {
                return sHEdCessRate;
            }
            set
            {
                sHEdCessRate = value;
            }
        }

        public decimal EdCess 
        {
            get { return edCess; }
            set
            {
                edCess = value;
                FirePropertyChanged("EdCess");
            }
        }

        public decimal EdCessRate 
        {
            get
            {
                return edCessRate;
            }
            set
            {
                edCessRate = value;
            }
        }

        public decimal ST 
        {
            get { return sT; }
            set
            {
                sT = value;
                FirePropertyChanged("ST");
            }
        }

        public decimal STRate 
        {
            get
            {
                return sTRate;
            }
            set
            {
                sTRate = value;
            }
        }

        /// <summary>
        /// Transporter, Agent, Driver, Vehicle, Waybill and Broker are independent strings that
        /// raise nothing.
        /// </summary>
        public string Transporter 
        {
            get
            {
                return transporter;
            }
            set
            {
                transporter = value;
            }
        }

        public string Agent 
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

        public string Driver 
        {
            get
            {
                return driver;
            }
            set
            {
                driver = value;
            }
        }

        public string Vehicle 
        {
            get
            {
                return vehicle;
            }
            set
            {
                vehicle = value;
            }
        }

        public string Waybill
        {
            get
            {
                return waybill;
            }
            set
            {
                waybill = value;
            }
        }

        public string Broker 
        {
            get
            {
                return broker;
            }
            set
            {
                broker = value;
            }
        }

        public decimal CST 
        {
            get { return cST; }
            set
            {
                cST = value;
                FirePropertyChanged("CST");
            }
        }

        public decimal CSTRate 
        {
            get { return cSTRate; }
            set
            {
                cSTRate = value;
            }
        }

        /// <summary>
        /// MRP only stores; MRPAmt is not updated from it.
        /// </summary>
        public decimal MRP 
        {
            get
            {
                return mRP;
            }
            set
            {
                mRP = value;
            }
        }

        /// <summary>
        /// QtyInBase notifies but is not computed from Qty and CF, so Qty 5 and CF 12 leave
        /// QtyInBase at 0 until it is assigned.
        /// </summary>
        public decimal QtyInBase 
        {
            get { return qtyInBase; }
            set
            {
                qtyInBase = value;
                FirePropertyChanged("QtyInBase");
            }
        }

        public decimal CF 
        {
            get
            {
                return cF;
            }
            set
            {
                cF = value;
            }
        }

        /// <summary>
        /// Unit, Size and Color only store strings.
        /// </summary>
        public string Unit 
        {
            get
            {
                return unit;
            }
            set
            {
                unit = value;
            }
        }

        public string Size 
        {
            get
            {
                return size;
            }
            set
            {
                size = value;
            }
        }

        public string Color 
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
            }
        }

        /// <summary>
        /// RefBillDate and RefBillNo are unparsed strings that raise nothing.
        /// </summary>
        public string RefBillDate 
        {
            get
            {
                return refBillDate;
            }
            set
            {
                refBillDate = value;
            }
        }

        public string RefBillNo 
        {
            get
            {
                return refBillNo;
            }
            set
            {
                refBillNo = value;
            }
        }

        /// <summary>
        /// VoucherType, PriceList, TaxClass, DueDate, BranchZone and LineInfo only store; DueDate
        /// is text, not a DateTime.
        /// </summary>
        public string VoucherType 
        {
            get
            {
                return voucherType;
            }
            set
            {
                voucherType = value;
            }
        }

        public string PriceList 
        {
            get
            {
                return priceList;
            }
            set
            {
                priceList = value;
            }
        }

        public string TaxClass 
        {
            get
            {
                return taxClass;
            }
            set
            {
                taxClass = value;
            }
        }

        public string DueDate 
        {
            get
            {
                return dueDate;
            }
            set
            {
                dueDate = value;
            }
        }

        public string BranchZone 
        {
            get
            {
                return branchZone;
            }
            set
            {
                branchZone = value;
            }
        }

        public string LineInfo 
        {
            get
            {
                return lineInfo;
            }
            set
            {
                lineInfo = value;
            }
        }

        /// <summary>
        /// Net, Charges, Deductions, Roundoff and BillValue each notify, but BillValue is not
        /// computed from the others. Setting Net 100, Charges 5, Deductions 2 and Roundoff 0.5
        /// leaves BillValue at 0.
        /// </summary>
        public decimal Net 
        {
            get { return net; }
            set
            {
                net = value;
                FirePropertyChanged("Net");
            }
        }

        public decimal Charges 
        {
            get { return charges; }
            set
            {
                charges = value;
                FirePropertyChanged("Charges");
            }
        }

        public decimal Deductions 
        {
            get { return deductions; }
            set
            {
                deductions = value;
                FirePropertyChanged("Deductions");
            }
        }

        public decimal Roundoff 
        {
            get { return roundoff; }
            set
            {
                roundoff = value;
                FirePropertyChanged("Roundoff");
            }
        }

        public decimal BillValue 
        {
            get { return billValue; }
            set
            {
                billValue = value;
                FirePropertyChanged("BillValue");
            }
        }

        /// <summary>
        /// VAT notifies and VATRate only stores; VAT is not recalculated from the rate.
        /// </summary>
        public decimal VAT 
        {
            get { return vAT; }
            set
            {
                vAT = value;
                FirePropertyChanged("VAT");
            }
        }

        public decimal VATRate 
        {
            get
            {
                return vATRate;
            }
            set
            {
                vATRate = value;
            }
        }

        /// <summary>
        /// Disc notifies and DiscRate only stores; neither is derived from Gross.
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

        public decimal DiscRate 
        {
            get
            {
                return discRate;
            }
            set
            {
                discRate = value;
            }
        }

        /// <summary>
        /// Gross notifies but is not Rate times Qty: Rate 10 and Qty 3 leave Gross at 0 until it is
        /// assigned.
        /// </summary>
        public decimal Gross 
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanged("Gross");
            }
        }

        public decimal Rate 
        {
            get
            {
                return rate;
            }
            set
            {
                rate = value;
            }
        }

        /// <summary>
        /// Qty notifies, and no quantity field depends on it automatically.
        /// </summary>
        public decimal Qty 
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }

        /// <summary>
        /// AUValue and AUCalcValue raise their public names, not the field names aUV and aUCV, so
        /// bindings must use the public names.
        /// </summary>
        public decimal AUValue 
        {
            get { return aUV; }
            set
            {
                aUV = value;
                FirePropertyChanged("AUValue");
            }
        }

        public decimal AUCalcValue 
        {
            get { return aUCV; }
            set
            {
                aUCV = value;
                FirePropertyChanged("AUCalcValue");
            }
        }

        /// <summary>
        /// AUFinalValue is exposed as an int; a fractional result must be cast before it is stored,
        /// and the cast truncates.
        /// </summary>
        public int AUFinalValue 
        {
            get { return aUFV; }
            set
            {
                aUFV = value;
                FirePropertyChanged("AUFinalValue");
            }
        }

        public string StorageBin 
        {
            get
            {
                return storageBin;
            }
            set
            {
                storageBin = value;
            }
        }

        public string ReserveBin 
        {
            get
            {
                return reserveBin;
            }
            set
            {
                reserveBin = value;
            }
        }

        /// <summary>
        /// Product, Remarks, Executive and Account only store and are unrelated to the similarly
        /// named fields elsewhere.
        /// </summary>
        public string Product 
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

        public string Executive 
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

        public string Account 
        {
            get
            {
                return account;
            }
            set
            {
                account = value;
            }
        }
        /// <summary>
        /// Branch is a string that only stores; it does not follow HBranch.
        /// </summary>
        public string Branch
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
        /// VoucherNo is kept apart from VN and PendingVoucherNo.
        /// </summary>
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
        /// Date is a string, independent of HDate, FromDate and ToDate.
        /// </summary>
        public string Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
            }
        }

        /// <summary>
        /// UserName only stores and is separate from PSUser and EditedUser.
        /// </summary>
        public string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                userName = value;
            }
        }

        /// <summary>
        /// CreditAmount only stores; it is not tied to Payment, Cash or Card.
        /// </summary>
        public decimal CreditAmount
        {
            get
            {
                return creditAmount;
            }
            set
            {
                creditAmount = value;
            }
        }



        #endregion   
    }
}
