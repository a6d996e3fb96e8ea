/*
 * Carries the values of a VAT, CST and service-tax report as plain settable properties: amounts,
 * rates, party and voucher text, free-text formulas and a reporting date range. There is no
 * calculation between them. Most setters store the value and then raise PropertyChanged with the
 * property's own name through one private helper, so bound views refresh. The text identity
 * fields, the two formatted date strings and RNo raise nothing. Each amount with an InCC suffix
 * sits beside a twin without it, and no property derives one from the other or from ExchangeRate,
 * so whoever fills the object must set both. Nothing is validated or compared before it is stored.
 */
namespace PrivoLia.ReportsModel
{
    /// <summary>
    /// Implementing INotifyPropertyChanged lets data-binding listeners subscribe to
    /// PropertyChanged. All state lives in the private backing fields below, each read back
    /// unchanged by its getter.
    /// </summary>
    public class VATReportData : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// The body is empty because every field has its own initializer, and initializers run
        /// before any constructor body. A new instance therefore starts with zero amounts, empty
        /// strings, ShowExempted at 0, and both dates set to the moment of construction.
        /// </summary>
        public VATReportData()
        {
        }

        /// <summary>
        /// Every decimal field starts at zero through default(decimal), so an amount never set
        /// reads as 0 rather than as missing; a reader cannot tell an unset value from a real zero.
        /// </summary>
        private decimal cSTDifferenceInCC = default(decimal);

        public decimal CSTDifferenceInCC
        {
            get
            {
                return this.cSTDifferenceInCC;
            }
            set
            {
                // The field is assigned before the notice is raised, so a handler that reads the
                // property back during the event sees the new value. Every notifying setter in
                // this class keeps that order.
                this.cSTDifferenceInCC = value;
                // No comparison with the old value is made: assigning the same number again still
                // raises PropertyChanged, so handlers must tolerate repeated notices.
                this.FireProperyChanged("CSTDifferenceInCC");
            }
        }
        /// <summary>
        /// CSTDifference keeps whatever was last assigned; it is not recalculated when CSTPaid or
        /// CSTCollected changes.
        /// </summary>
        private decimal cSTDifference = default(decimal);

        public decimal CSTDifference
        {
            get
            {
                return this.cSTDifference;
            }
            set
            {
                this.cSTDifference = value;
                // The string literal must match the property name exactly, because a binding
                // listens for that text. A misspelt name here compiles fine but leaves bound views
                // showing the old value.
                this.FireProperyChanged("CSTDifference");
            }
        }
        private decimal serviceTaxRate = default(decimal);

        /// <summary>
        /// Rates are stored as given. Nothing here limits their range or fixes whether they are
        /// percentages or fractions, so the scale is whatever the filling code uses.
        /// </summary>
        public decimal ServiceTaxRate
        {
            get
            {
                return this.serviceTaxRate;
            }
            set
            {
                this.serviceTaxRate = value;
                this.FireProperyChanged("ServiceTaxRate");
            }
        }
        private decimal edCessRate = default(decimal);

        public decimal EdCessRate
        {
            get
            {
                return this.edCessRate;
            }
            set
            {
                this.edCessRate = value;
                this.FireProperyChanged("EdCessRate");
            }
        }
        /// <summary>
        /// The paid, collected and difference values for each tax are three independent fields.
        /// Setting ServiceTaxPaid or ServiceTaxCollected leaves ServiceTaxdifference unchanged
        /// until it is set too.
        /// </summary>
        private decimal serviceTaxPaid = default(decimal);

        public decimal ServiceTaxPaid
        {
            get
            {
                return this.serviceTaxPaid;
            }
            set
            {
                this.serviceTaxPaid = value;
                this.FireProperyChanged("ServiceTaxPaid");
            }
        }
        /// <summary>
        /// Each InCC value is a separate field from its twin without the suffix. Changing one
        /// raises only its own notice and leaves the other untouched.
        /// </summary>
        private decimal serviceTaxPaidInCC = default(decimal);

        public decimal ServiceTaxPaidInCC
        {
            get
            {
                return this.serviceTaxPaidInCC;
            }
            set
            {
                this.serviceTaxPaidInCC = value;
                this.FireProperyChanged("ServiceTaxPaidInCC");
            }
        }
        private decimal edCessPaid = default(decimal);

        public decimal EdCessPaid
        {
            get
            {
                return this.edCessPaid;
            }
            set
            {
                this.edCessPaid = value;
                this.FireProperyChanged("EdCessPaid");
            }
        }
        private decimal edCessPaidInCC = default(decimal);

        public decimal EdCessPaidInCC
        {
            get
            {
                return this.edCessPaidInCC;
            }
            set
            {
                this.edCessPaidInCC = value;
                this.FireProperyChanged("EdCessPaidInCC");
            }
        }
        /// <summary>
        /// For example, setting ServiceTaxCollected to 150 and ServiceTaxPaid to 100 leaves both
        /// difference fields at 0 until a value is assigned to each of them.
        /// </summary>
        private decimal serviceTaxCollected = default(decimal);

        public decimal ServiceTaxCollected
        {
            get
            {
                return this.serviceTaxCollected;
            }
            set
            {
                this.serviceTaxCollected = value;
                this.FireProperyChanged("ServiceTaxCollected");
            }
        }
        private decimal serviceTaxCollectedInCC = default(decimal);

        public decimal ServiceTaxCollectedInCC
        {
            get
            {
                return this.serviceTaxCollectedInCC;
            }
            set
            {
                this.serviceTaxCollectedInCC = value;
                this.FireProperyChanged("ServiceTaxCollectedInCC");
            }
        }
        private decimal edCessCollected = default(decimal);

        public decimal EdCessCollected
        {
            get
            {
                return this.edCessCollected;
            }
            set
            {
                this.edCessCollected = value;
                this.FireProperyChanged("EdCessCollected");
            }
        }
        private decimal edCessCollectedInCC = default(decimal);

        public decimal EdCessCollectedInCC
        {
            get
            {
                return this.edCessCollectedInCC;
            }
            set
            {
                this.edCessCollectedInCC = value;
                this.FireProperyChanged("EdCessCollectedInCC");
            }
        }
        private decimal serviceTaxdifference = default(decimal);

        /// <summary>
        /// The lower-case d in ServiceTaxdifference matches the notice string below, which is what
        /// binding relies on. Renaming the property means changing that literal as well.
        /// </summary>
        public decimal ServiceTaxdifference
        {
            get
            {
                return this.serviceTaxdifference;
            }
            set
            {
                this.serviceTaxdifference = value;
                this.FireProperyChanged("ServiceTaxdifference");
            }
        }
        private decimal serviceTaxdifferenceInCC = default(decimal);

        public decimal ServiceTaxdifferenceInCC
        {
            get
            {
                return this.serviceTaxdifferenceInCC;
            }
            set
            {
                this.serviceTaxdifferenceInCC = value;
                this.FireProperyChanged("ServiceTaxdifferenceInCC");
            }
        }
        private decimal edCessdifference = default(decimal);

        public decimal EdCessdifference
        {
            get
            {
                return this.edCessdifference;
            }
            set
            {
                this.edCessdifference = value;
                this.FireProperyChanged("EdCessdifference");
            }
        }
        private decimal edCessdifferenceInCC = default(decimal);

        public decimal EdCessdifferenceInCC
        {
            get
            {
                return this.edCessdifferenceInCC;
            }
            set
            {
                this.edCessdifferenceInCC = value;
                this.FireProperyChanged("EdCessdifferenceInCC");
            }
        }
        /// <summary>
        /// Time, UserName, RefBillDate and the other plain text fields further down store the value
        /// without raising PropertyChanged. A view bound to them keeps what it read first and does
        /// not follow later sets.
        /// </summary>
        private string time = string.Empty;

        public string Time
        {
            get
            {
                return this.time;
            }
            set
            {
                // These fields start as empty strings, but the setter stores null as readily as
                // any other value, so a reader cannot assume a non-null string after a set.
                this.time = value;
            }
        }
        private string userName = string.Empty;

        public string UserName
        {
            get
            {
                return this.userName;
            }
            set
            {
                this.userName = value;
            }
        }
        private string refBillDate = string.Empty;

        public string RefBillDate
        {
            get
            {
                return this.refBillDate;
            }
            set
            {
                this.refBillDate = value;
            }
        }
        private string refBillNo = string.Empty;

        /// <summary>
        /// RefBillNo raises a notice while RefBillDate just above does not, so when both are set a
        /// bound view refreshes the bill number but not the bill date.
        /// </summary>
        public string RefBillNo
        {
            get
            {
                return this.refBillNo;
            }
            set
            {
                this.refBillNo = value;
                this.FireProperyChanged("RefBillNo");
            }
        }
        private decimal cSTPaybleInCC = default(decimal);

        /// <summary>
        /// The CST values follow the service-tax pattern: an amount, a rate, a payable figure, and
        /// paid and collected pairs, each with an InCC twin, each stored and announced on its own.
        /// </summary>
        public decimal CSTPaybleInCC
        {
            get
            {
                return this.cSTPaybleInCC;
            }
            set
            {
                this.cSTPaybleInCC = value;
                this.FireProperyChanged("CSTPaybleInCC");
            }
        }
        private decimal cSTInCC = default(decimal);

        public decimal CSTInCC
        {
            get
            {
                return this.cSTInCC;
            }
            set
            {
                this.cSTInCC = value;
                this.FireProperyChanged("CSTInCC");
            }
        }
        private decimal cST = default(decimal);

        /// <summary>
        /// CST, CSTPaid, CSTCollected and CSTPayble sit side by side, and the class ties none of
        /// them together.
        /// </summary>
        public decimal CST
        {
            get
            {
                return this.cST;
            }
            set
            {
                this.cST = value;
                this.FireProperyChanged("CST");
            }
        }
        private decimal cSTRate = default(decimal);

        public decimal CSTRate
        {
            get
            {
                return this.cSTRate;
            }
            set
            {
                this.cSTRate = value;
                this.FireProperyChanged("CSTRate");
            }
        }
        private decimal cSTPaid = default(decimal);

        public decimal CSTPaid
        {
            get
            {
                return this.cSTPaid;
            }
            set
            {
                this.cSTPaid = value;
                this.FireProperyChanged("CSTPaid");
            }
        }
        private decimal cSTPaidInCC = default(decimal);

        public decimal CSTPaidInCC
        {
            get
            {
                return this.cSTPaidInCC;
            }
            set
            {
                this.cSTPaidInCC = value;
                this.FireProperyChanged("CSTPaidInCC");
            }
        }
        private decimal cSTCollected = default(decimal);

        public decimal CSTCollected
        {
            get
            {
                return this.cSTCollected;
            }
            set
            {
                this.cSTCollected = value;
                this.FireProperyChanged("CSTCollected");
            }
        }
        private decimal cSTCollectedInCC = default(decimal);

        public decimal CSTCollectedInCC
        {
            get
            {
                return this.cSTCollectedInCC;
            }
            set
            {
                this.cSTCollectedInCC = value;
                this.FireProperyChanged("CSTCollectedInCC");
            }
        }
        private decimal cSTPayble = default(decimal);

        /// <summary>
        /// The spelling Payble is part of both the property name and its notice string, so bindings
        /// must use it as written.
        /// </summary>
        public decimal CSTPayble
        {
            get
            {
                return this.cSTPayble;
            }
            set
            {
                this.cSTPayble = value;
                this.FireProperyChanged("CSTPayble");
            }
        }
        private string cstRateForDetaildCSTReport = string.Empty;

        /// <summary>
        /// This is text rather than decimal, unlike CSTRate, so any formatting of the rate happens
        /// before it is assigned. The class does not keep it in step with CSTRate.
        /// </summary>
        public string CSTRateForDetaildCSTReport
        {
            get
            {
                return this.cstRateForDetaildCSTReport;
            }
            set
            {
                this.cstRateForDetaildCSTReport = value;
                this.FireProperyChanged("CSTRateForDetaildCSTReport");
            }
        }
        private int showExempted = 0;

        /// <summary>
        /// This is an int rather than a bool and starts at 0. No value is rejected, so any meaning
        /// given to particular numbers lives in the code that reads it.
        /// </summary>
        public int ShowExempted
        {
            get
            {
                return this.showExempted;
            }
            set
            {
                this.showExempted = value;
                this.FireProperyChanged("ShowExempted");
            }
        }
        private string vS = string.Empty;

        /// <summary>
        /// VS and VN hold text only. They start as empty strings and, like the other identity
        /// fields, raise no change notice.
        /// </summary>
        public string VS
        {
            get
            {
                return this.vS;
            }
            set
            {
                this.vS = value;
            }
        }
        private string vN = string.Empty;

        public string VN
        {
            get
            {
                return this.vN;
            }
            set
            {
                this.vN = value;
            }
        }
        private string formula1 = string.Empty;

        /// <summary>
        /// Formula1 to Formula3 are free text with change notices; nothing in this class parses or
        /// evaluates them.
        /// </summary>
        public string Formula1
        {
            get
            {
                return this.formula1;
            }
            set
            {
                this.formula1 = value;
                this.FireProperyChanged("Formula1");
            }
        }
        private string formula2 = string.Empty;

        public string Formula2
        {
            get
            {
                return this.formula2;
            }
            set
            {
                this.formula2 = value;
                this.FireProperyChanged("Formula2");
            }
        }
        private string formula3 = string.Empty;

        public string Formula3
        {
            get
            {
                return this.formula3;
            }
            set
            {
                this.formula3 = value;
                this.FireProperyChanged("Formula3");
            }
        }
        /// <summary>
        /// The backing field is named differenceInCC while the property and its notice use
        /// VATDifferenceInCC. Only the property name reaches listeners, so the field name can
        /// differ without effect.
        /// </summary>
        private decimal differenceInCC = default(decimal);

        public decimal VATDifferenceInCC
        {
            get
            {
                return this.differenceInCC;
            }
            set
            {
                this.differenceInCC = value;
                this.FireProperyChanged("VATDifferenceInCC");
            }
        }
        private decimal amountBeforeTaxPlusLocalExciseDutyInCC = default(decimal);

        /// <summary>
        /// This combined value is stored, not summed. Setting AmountBeforeTaxInCC or
        /// LocalExciseDutyInCC leaves it unchanged, so the caller supplies the total.
        /// </summary>
        public decimal AmountBeforeTaxPlusLocalExciseDutyInCC
        {
            get
            {
                return this.amountBeforeTaxPlusLocalExciseDutyInCC;
            }
            set
            {
                this.amountBeforeTaxPlusLocalExciseDutyInCC = value;
                this.FireProperyChanged("AmountBeforeTaxPlusLocalExciseDutyInCC");
            }
        }
        private decimal localExciseDutyInCC = default(decimal);

        public decimal LocalExciseDutyInCC
        {
            get
            {
                return this.localExciseDutyInCC;
            }
            set
            {
                this.localExciseDutyInCC = value;
                this.FireProperyChanged("LocalExciseDutyInCC");
            }
        }
        private decimal vATInCC = default(decimal);

        public decimal VATInCC
        {
            get
            {
                return this.vATInCC;
            }
            set
            {
                this.vATInCC = value;
                this.FireProperyChanged("VATInCC");
            }
        }
        private decimal amountBeforeTaxInCC = default(decimal);

        public decimal AmountBeforeTaxInCC
        {
            get
            {
                return this.amountBeforeTaxInCC;
            }
            set
            {
                this.amountBeforeTaxInCC = value;
                this.FireProperyChanged("AmountBeforeTaxInCC");
            }
        }
        private decimal exchangeRate = default(decimal);

        /// <summary>
        /// The exchange rate is only stored. No property in this class multiplies by it, so the
        /// InCC amounts stay whatever was assigned, and a rate of zero is accepted.
        /// </summary>
        public decimal ExchangeRate
        {
            get
            {
                return this.exchangeRate;
            }
            set
            {
                this.exchangeRate = value;
                this.FireProperyChanged("ExchangeRate");
            }
        }
        private decimal localExciseDuty = default(decimal);

        public decimal LocalExciseDuty
        {
            get
            {
                return this.localExciseDuty;
            }
            set
            {
                this.localExciseDuty = value;
                this.FireProperyChanged("LocalExciseDuty");
            }
        }
        private decimal amountBeforeTaxPlusLocalExciseDuty = default(decimal);

        /// <summary>
        /// The same holds without the suffix: AmountBeforeTax at 100 and LocalExciseDuty at 5 leave
        /// this value at 0 until 105, or any other number, is assigned to it.
        /// </summary>
        public decimal AmountBeforeTaxPlusLocalExciseDuty
        {
            get
            {
                return this.amountBeforeTaxPlusLocalExciseDuty;
            }
            set
            {
                this.amountBeforeTaxPlusLocalExciseDuty = value;
                this.FireProperyChanged("AmountBeforeTaxPlusLocalExciseDuty");
            }
        }
        private decimal vAT = default(decimal);

        public decimal VAT
        {
            get
            {
                return this.vAT;
            }
            set
            {
                this.vAT = value;
                this.FireProperyChanged("VAT");
            }
        }
        private decimal amountBeforeTax = default(decimal);

        public decimal AmountBeforeTax
        {
            get
            {
                return this.amountBeforeTax;
            }
            set
            {
                this.amountBeforeTax = value;
                this.FireProperyChanged("AmountBeforeTax");
            }
        }
        private string productCategory = string.Empty;

        /// <summary>
        /// From ProductCategory through Date, each text field is a plain store with no notice and
        /// no check on its content.
        /// </summary>
        public string ProductCategory
        {
            get
            {
                return this.productCategory;
            }
            set
            {
                this.productCategory = value;
            }
        }
        private string partyTIN = string.Empty;

        /// <summary>
        /// PartyTIN is text, so leading zeros or letters are kept as assigned; nothing checks its
        /// form or that it matches Party.
        /// </summary>
        public string PartyTIN
        {
            get
            {
                return this.partyTIN;
            }
            set
            {
                this.partyTIN = value;
            }
        }
        private string party = string.Empty;

        public string Party
        {
            get
            {
                return this.party;
            }
            set
            {
                this.party = value;
            }
        }
        private string branchZone = string.Empty;

        public string BranchZone
        {
            get
            {
                return this.branchZone;
            }
            set
            {
                this.branchZone = value;
            }
        }
        private string branch = string.Empty;

        public string Branch
        {
            get
            {
                return this.branch;
            }
            set
            {
                this.branch = value;
            }
        }
        private string voucherNo = string.Empty;

        /// <summary>
        /// VoucherNo is text, so ordering by it compares characters: "10" sorts before "9" because
        /// '1' comes before '9'.
        /// </summary>
        public string VoucherNo
        {
            get
            {
                return this.voucherNo;
            }
            set
            {
                this.voucherNo = value;
            }
        }
        private string date = string.Empty;

        /// <summary>
        /// Date is free text rather than DateTime, so its format is whatever the caller assigned.
        /// It is separate from FromDate and ToDate, which are typed values.
        /// </summary>
        public string Date
        {
            get
            {
                return this.date;
            }
            set
            {
                this.date = value;
            }
        }
        private decimal vATRate = default(decimal);

        public decimal VATRate
        {
            get
            {
                return this.vATRate;
            }
            set
            {
                this.vATRate = value;
                this.FireProperyChanged("VATRate");
            }
        }
        /// <summary>
        /// FromDate is initialised from DateTime.Now in local time when the instance is built, so a
        /// range never set covers only the moment of creation. The two date initializers call Now
        /// separately and may differ slightly, and nothing checks that FromDate is not after
        /// ToDate.
        /// </summary>
        private System.DateTime fromDate = System.DateTime.Now;

        public System.DateTime FromDate
        {
            get
            {
                return this.fromDate;
            }
            set
            {
                this.fromDate = value;
                this.FireProperyChanged("FromDate");
            }
        }

        /// <summary>
        /// The string is computed on each read from FromDate and has no setter or notice of its
        /// own. A listener bound to it learns of a change only through the FromDate notice.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                // The custom pattern gives a four-digit year, a two-digit month and a two-digit
                // day joined by hyphens, with no time part. Because it formats with the current
                // culture's calendar, the digits follow that calendar.
                return this.FromDate.ToString("yyyy-MM-dd");
            }
        }
        private System.DateTime toDate = System.DateTime.Now;

        public System.DateTime ToDate
        {
            get
            {
                return this.toDate;
            }
            set
            {
                this.toDate = value;
                this.FireProperyChanged("ToDate");
            }
        }

        /// <summary>
        /// This mirrors FromDateAsyyyyMMdd for ToDate, with the same pattern and the same reliance
        /// on the ToDate notice.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return this.ToDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// This auto-property holds an int starting at 0 and, unlike most of its neighbours, raises
        /// no change notice when set.
        /// </summary>
        public int RNo
        {
            get;
            set;
        }
        private decimal assValPurchase = default(decimal);

        /// <summary>
        /// The purchase and sales groups below each pair an assessed value and a tax amount paid or
        /// collected, each with an InCC twin. None is computed from another.
        /// </summary>
        public decimal AssValPurchase
        {
            get
            {
                return this.assValPurchase;
            }
            set
            {
                this.assValPurchase = value;
                this.FireProperyChanged("AssValPurchase");
            }
        }
        private decimal assValPurchaseInCC = default(decimal);

        public decimal AssValPurchaseInCC
        {
            get
            {
                return this.assValPurchaseInCC;
            }
            set
            {
                this.assValPurchaseInCC = value;
                this.FireProperyChanged("AssValPurchaseInCC");
            }
        }
        private decimal vATPaid = default(decimal);

        public decimal VATPaid
        {
            get
            {
                return this.vATPaid;
            }
            set
            {
                this.vATPaid = value;
                this.FireProperyChanged("VATPaid");
            }
        }
        private decimal vATPaidInCC = default(decimal);

        public decimal VATPaidInCC
        {
            get
            {
                return this.vATPaidInCC;
            }
            set
            {
                this.vATPaidInCC = value;
                this.FireProperyChanged("VATPaidInCC");
            }
        }
        private decimal assValSales = default(decimal);

        public decimal AssValSales
        {
            get
            {
                return this.assValSales;
            }
            set
            {
                this.assValSales = value;
                this.FireProperyChanged("AssValSales");
            }
        }
        private decimal assValSalesInCC = default(decimal);

        public decimal AssValSalesInCC
        {
            get
            {
                return this.assValSalesInCC;
            }
            set
            {
                this.assValSalesInCC = value;
                this.FireProperyChanged("AssValSalesInCC");
            }
        }
        private decimal vATCollected = default(decimal);

        /// <summary>
        /// VATCollected and VATPaid do not feed VATDifference; each of the three keeps its own last
        /// assigned value.
        /// </summary>
        public decimal VATCollected
        {
            get
            {
                return this.vATCollected;
            }
            set
            {
                this.vATCollected = value;
                this.FireProperyChanged("VATCollected");
            }
        }
        private decimal vATCollectedInCC = default(decimal);

        public decimal VATCollectedInCC
        {
            get
            {
                return this.vATCollectedInCC;
            }
            set
            {
                this.vATCollectedInCC = value;
                this.FireProperyChanged("VATCollectedInCC");
            }
        }
        private decimal difference = default(decimal);

        /// <summary>
        /// Like VATDifferenceInCC, this property is backed by a field with a shorter name; the
        /// notice uses the property name.
        /// </summary>
        public decimal VATDifference
        {
            get
            {
                return this.difference;
            }
            set
            {
                this.difference = value;
                this.FireProperyChanged("VATDifference");
            }
        }
        private string vatRateForDetaildVATReport = string.Empty;

        /// <summary>
        /// This is text kept apart from the decimal VATRate. Assigning one does not update the
        /// other.
        /// </summary>
        public string VatRateForDetaildVATReport
        {
            get
            {
                return this.vatRateForDetaildVATReport;
            }
            set
            {
                this.vatRateForDetaildVATReport = value;
                this.FireProperyChanged("VatRateForDetaildVATReport");
            }
        }
        /// <summary>
        /// Listeners attach here. The event is raised only from FireProperyChanged, which every
        /// notifying setter calls after storing its field.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The helper raises PropertyChanged for one property name and does nothing when no handler
        /// is attached. It also skips a null or empty name, so it cannot send the empty-name notice
        /// that binding treats as every property changing.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            // This null check avoids invoking a delegate that does not exist when the object has
            // no subscribers, as when it is filled without any binding.
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The sender is this instance, so one handler attached to several report
                    // objects can tell which one changed. Handlers run on the setter's thread
                    // before the setter returns.
                    this.PropertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
