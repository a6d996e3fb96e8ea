/*
 * Carries the values of one report record as plain fields behind public properties: voucher header
 * text, product and quantity figures, several tax families kept in numbered slots, party and
 * customer details, transport details, and separate amount slots whose names end in InCC. No
 * member computes, converts or validates a figure. Each property only stores and returns what a
 * caller assigns, except two read-only properties that render the date range as text. Many setters
 * also raise PropertyChanged through one private helper and the rest assign silently, so which
 * properties notify decides what a bound view refreshes after the record is filled.
 */
using System;
using System.ComponentModel;

namespace PrivoLia.ReportsModel
{
    /// <summary>
    /// Implements INotifyPropertyChanged, but the event fires only from setters that call
    /// FireProperyChanged. A binding to a silent property shows the value present when the binding
    /// reads it and misses later changes.
    /// </summary>
    public class SalesBookWithTaxesDetailedReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// The voucher date is kept as a string, so no parsing or culture formatting happens here.
        /// The text a caller assigns is returned unchanged, unlike the DateTime range fields below.
        /// </summary>
        string date = string.Empty;
        /// <summary>
        /// Both range ends default to DateTime.Now, read separately at construction. An unset range
        /// is therefore a near-empty span at the local creation time, time of day included, until
        /// FromDate and ToDate are assigned.
        /// </summary>
        DateTime fromDate = DateTime.Now;
        DateTime toDate = DateTime.Now;
        /// <summary>
        /// Backing strings for VS and VN. Both setters raise change notifications, and both start
        /// as empty strings.
        /// </summary>
        string vS = string.Empty;
        string vN = string.Empty;

        /// <summary>
        /// String fields start as string.Empty, so a getter returns "" rather than null for
        /// anything never assigned. The setters do not reject null, so a caller that assigns null
        /// gets null back.
        /// </summary>
        string voucherNo = string.Empty;
        string branch = string.Empty;
        string account = string.Empty;
        string executive = string.Empty;
        string remarks = string.Empty;
        string product = string.Empty;
        string storageBin = string.Empty;
        /// <summary>
        /// Decimal amounts start at zero. A value never assigned is indistinguishable from a real
        /// zero, so a report total or a later sum counts unfilled rows as zero.
        /// </summary>
        decimal qty = 0;
        decimal rate = 0;
        decimal gross = 0;
        decimal discRate = 0;
        decimal disc = 0;
        decimal vATRate = 0;
        decimal vAT = 0;
        decimal net = 0;
        decimal charges = 0;
        decimal deductions = 0;
        decimal roundoff = 0;
        decimal billValue = 0;
        string lineInfo = string.Empty;
        string branchZone = string.Empty;
        string dueDate = string.Empty;
        string taxClass = string.Empty;
        string priceList = string.Empty;
        string voucherType = string.Empty;
        string refBillNo = string.Empty;
        string refBillDate = string.Empty;
        string color = string.Empty;
        string size = string.Empty;
        string unit = string.Empty;
        /// <summary>
        /// cF and qtyInBase are independent fields. Nothing here multiplies Qty by CF to produce
        /// QtyInBase, so a loader must fill each one.
        /// </summary>
        decimal cF = 0;
        decimal qtyInBase = 0;
        decimal mRP = 0;
        decimal cSTRate = 0;
        decimal cST = 0;
        string broker = string.Empty;
        string waybill = string.Empty;
        string vehicle = string.Empty;
        string driver = string.Empty;
        string agent = string.Empty;
        string transporter = string.Empty;
        decimal sTRate = 0;
        decimal sT = 0;
        decimal edCessRate = 0;
        decimal edCess = 0;
        decimal sHEdCessRate = 0;
        decimal sHEdCess = 0;
        string currency = string.Empty;
        string exchangeRateType = string.Empty;
        decimal exchangeRate = 0;
        string location = string.Empty;
        string division = string.Empty;
        string contraAccount = string.Empty;
        string party = string.Empty;
        decimal raisedQty = 0;
        decimal pendingQty = 0;
        string lRDate = string.Empty;
        string lRNo = string.Empty;
        string freeUnit = string.Empty;
        /// <summary>
        /// freeCF is held as text while cF is a decimal. Free-quantity conversion values get no
        /// numeric checking in this class.
        /// </summary>
        string freeCF = string.Empty;
        decimal freeQty = 0;
        decimal icValue  = 0;
        decimal mRPAmt = 0;
        string productCode = string.Empty;
        string productDescription = string.Empty;
        string productGroup = string.Empty;
        string productBrand = string.Empty;
        string productCategory = string.Empty;
        decimal diff = 0;
        decimal diffAmt = 0;
        string damagedBin = string.Empty;
        decimal total = 0;
        string reason = string.Empty;
        string acceptedBin = string.Empty;
        string rejectedBin = string.Empty;
        decimal acceptedQty = 0;
        decimal rejectedQty = 0;
        string transitBin = string.Empty;
        /// <summary>
        /// Plain int with default 0. MenuItemId has no notification and no range check.
        /// </summary>
        int menuItemId = 0;
        /// <summary>
        /// The InCC amounts are slots separate from gross, disc, vAT, net, cST, edCess, sHEdCess
        /// and sT. Nothing here converts between the two sets with exchangeRate, so both must be
        /// assigned explicitly.
        /// </summary>
        decimal grossInCC = 0;
        decimal discInCC = 0;
        decimal vATInCC = 0;
        decimal netInCC = 0;
        decimal cstInCC = 0;
        decimal edCessInCC = 0;
        decimal shEdCessInCC = 0;
        decimal stInCC = 0;
        string narration1 = string.Empty;
        string costCentre = string.Empty;
        decimal bEDRate = 0;
        string sHEdCessAccount = string.Empty;
        decimal customsDutyRate = 0;
        decimal customsDuty = 0;
        decimal inclRate = 0;
        decimal inclGross = 0;
        decimal inclDisc = 0;
        /// <summary>
        /// Held as an int rather than a bool. Any integer is accepted, and the class attaches no
        /// meaning to particular values.
        /// </summary>
        int inclusive = 0;
        string consignmentNo = string.Empty;
        string partNo2 = string.Empty;
        string productSubCategory = string.Empty;
        string brand = string.Empty;
        string category = string.Empty;
        string subCategory = string.Empty;
        /// <summary>
        /// Five free-text slots. Each setter raises its own change notification, and nothing
        /// evaluates the text.
        /// </summary>
        string formula1 = string.Empty;
        string formula2 = string.Empty;
        string formula3 = string.Empty;
        string formula4 = string.Empty;
        string formula5 = string.Empty;
        string partyGroup = string.Empty;
        string partyCode = string.Empty;
        string partyDescription = string.Empty;
        string partyAddress1 = string.Empty;
        string partyAddress2 = string.Empty;
        string partyAddress3 = string.Empty;
        string partyMobile = string.Empty;
        string partyEmail = string.Empty;
        string partyTIN = string.Empty;
        string partyPAN = string.Empty;
        string partyGST = string.Empty;
        /// <summary>
        /// Numbered pairs of taxable amount and tax amount. The matching rates sit in vATRate1 to
        /// vATRate5 further down, with vATRate1 declared separately from the others. A slot number
        /// ties a rate, a taxable base and a tax together only by convention, since no code links
        /// them.
        /// </summary>
        decimal taxableVAT1 = 0;
        decimal vAT1 = 0;
        decimal taxableVAT2 = 0;
        decimal vAT2 = 0;
        decimal taxableVAT3 = 0;
        decimal vAT3 = 0;
        decimal taxableVAT4 = 0;
        decimal vAT4 = 0;
        decimal taxableVAT5 = 0;
        decimal vAT5 = 0;
        decimal taxableVATMRP1 = 0;
        decimal vATMRP1 = 0;
        decimal taxableVATMRP2 = 0;
        decimal vATMRP2 = 0;
        decimal taxableCST1 = 0;
        decimal taxableCST2 = 0;
        decimal cST1 = 0;
        decimal cST2 = 0;
        /// <summary>
        /// This is the rate for slot 1. Rates for slots 2 to 5 are declared below, after the
        /// customer block.
        /// </summary>
        decimal vATRate1 = 0;

        string month = string.Empty;
        string time = string.Empty;

        decimal taxableExempted = 0;
        /// <summary>
        /// Decimal amounts, unlike the string voucherType. Both setters notify.
        /// </summary>
        decimal voucherType1 = 0;
        decimal voucherType2 = 0;
        string userName = string.Empty;
        /// <summary>
        /// Payment-split amounts, each notifying on set. No code checks that they add up to
        /// BillValue or any other total.
        /// </summary>
        decimal cash = 0;
        decimal card = 0;
        decimal creditAmount = 0;

        /// <summary>
        /// The customer block parallels the party block field for field. None of the customer
        /// setters notifies, while most party setters do.
        /// </summary>
        string productSalesAccount = string.Empty;
        string customerGroup = string.Empty;
        string customerCode = string.Empty;
        string customerDescription = string.Empty;
        string customerAddress1 = string.Empty;
        string customerAddress2 = string.Empty;
        string customerAddress3 = string.Empty;
        string customerMobile = string.Empty;
        string customerEmail = string.Empty;
        string customerTIN = string.Empty;
        string customerPAN = string.Empty;
        string customerGST = string.Empty;
        /// <summary>
        /// Exempted amounts in three separate fields. Nothing derives Exempted from the with-TIN
        /// and without-TIN parts.
        /// </summary>
        decimal exempted = 0;
        decimal exemptedWithTin = 0;
        decimal exemptedWithoutTin = 0;

        decimal vATRate2 = 0;
        decimal vATRate3 = 0;
        decimal vATRate4 = 0;
        decimal vATRate5 = 0;

        decimal vATMRPRate1 = 0;
        decimal vATMRPRate2 = 0;

        decimal cSTRate1 = 0;
        decimal cSTRate2 = 0;

        /// <summary>
        /// Six parallel slots shared by TaxableValueN, SGSTN, CGSTN and IGSTN, where N runs from 1
        /// to 6. Index N lines up across the four families only by naming, and none of their
        /// setters raises notifications.
        /// </summary>
        decimal taxableValue1 = 0;
        decimal taxableValue2 = 0;
        decimal taxableValue3 = 0;
        decimal taxableValue4 = 0;
        decimal taxableValue5 = 0;
        decimal taxableValue6 = 0;

        decimal sGST1 = 0;
        decimal sGST2 = 0;
        decimal sGST3 = 0;
        decimal sGST4 = 0;
        decimal sGST5 = 0;
        decimal sGST6 = 0;


        decimal cGST1 = 0;
        decimal cGST2 = 0;
        decimal cGST3 = 0;
        decimal cGST4 = 0;
        decimal cGST5 = 0;
        decimal cGST6 = 0;

        /// <summary>
        /// A single cess rate and amount, with no numbered slots. Neither setter notifies.
        /// </summary>
        decimal cessRate = 0;
        decimal cess = 0;

        decimal iGST1 = 0;
        decimal iGST2 = 0;
        decimal iGST3 = 0;
        decimal iGST4 = 0;
        decimal iGST5 = 0;
        decimal iGST6 = 0;
        
        /// <summary>
        /// Silent setter: assigning this after a view has bound to it does not refresh the view.
        /// </summary>
        public string ProductSalesAccount
        {
            get { return productSalesAccount; }
            set { productSalesAccount = value; }
        }

        public string CustomerGroup
        {
            get { return customerGroup; }
            set { customerGroup = value; }
        }

        public string CustomerCode
        {
            get { return customerCode; }
            set { customerCode = value; }
        }

        public string CustomerDescription
        {
            get { return customerDescription; }
            set { customerDescription = value; }
        }

        public string CustomerAddress1
        {
            get { return customerAddress1; }
            set { customerAddress1 = value; }
        }

        public string CustomerAddress2
        {
            get { return customerAddress2; }
            set { customerAddress2 = value; }
        }

        public string CustomerAddress3
        {
            get { return customerAddress3; }
            set { customerAddress3 = value; }
        }

        public string CustomerMobile
        {
            get { return customerMobile; }
            set { customerMobile = value; }
        }

        public string CustomerEmail
        {
            get { return customerEmail; }
            set { customerEmail = value; }
        }
        public string CustomerTIN
        {
            get { return customerTIN; }
            set { customerTIN = value; }
        }

        public string CustomerPAN
        {
            get { return customerPAN; }
            set { customerPAN = value; }
        }
        public string CustomerGST
        {
            get { return customerGST; }
            set { customerGST = value; }
        }
        /// <summary>
        /// Notifying setter. Every assignment raises "CreditAmount", even when the value is
        /// unchanged, because no equality check comes first.
        /// </summary>
        public decimal CreditAmount
        {
            get { return creditAmount; }
            set
            {
                creditAmount = value;
                FireProperyChanged("CreditAmount");
            }
        }

        /// <summary>
        /// Same pattern as CreditAmount: stores the value, then raises "Cash".
        /// </summary>
        public decimal Cash
        {
            get { return cash; }
            set
            {
                cash = value;
                FireProperyChanged("Cash");
            }
        }

        public decimal Card
        {
            get { return card; }
            set
            {
                card = value;
                FireProperyChanged("Card");
            }
        }

        /// <summary>
        /// Silent setter, like Time and Month below.
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        /// <summary>
        /// Stores the value, then raises "VoucherType1". The same holds for VoucherType2.
        /// </summary>
        public decimal VoucherType1
        {
            get { return voucherType1; }
            set
            {
                voucherType1 = value;
                FireProperyChanged("VoucherType1");
            }
        }

        public decimal VoucherType2
        {
            get { return voucherType2; }
            set
            {
                voucherType2 = value;
                FireProperyChanged("VoucherType2");
            }
        }

        /// <summary>
        /// Stores the value, then raises "TaxableExempted".
        /// </summary>
        public decimal TaxableExempted
        {
            get { return taxableExempted; }
            set
            {
                taxableExempted = value;
                FireProperyChanged("TaxableExempted");
            }
        }
        /// <summary>
        /// Reads and writes icValue. The notification name "ICValue" matches this property's name,
        /// which a binding needs in order to react.
        /// </summary>
        public decimal ICValue
        {
            get { return icValue; }
            set
            {
                icValue = value;
                FireProperyChanged("ICValue");
            }
        }
        /// <summary>
        /// The three exempted setters each raise their own property name. Changing one part does
        /// not signal a change in the others.
        /// </summary>
        public decimal Exempted
        {
            get { return exempted; }
            set
            {
                exempted = value;
                FireProperyChanged("Exempted");
            }
        }

        public decimal ExemptedWithTin
        {
            get { return exemptedWithTin; }
            set
            {
                exemptedWithTin = value;
                FireProperyChanged("ExemptedWithTin");
            }
        }

        public decimal ExemptedWithoutTin
        {
            get { return exemptedWithoutTin; }
            set
            {
                exemptedWithoutTin = value;
                FireProperyChanged("ExemptedWithoutTin");
            }
        }

        /// <summary>
        /// Free-form text with a silent setter. It has no link to the DateTime range fields.
        /// </summary>
        public string Time
        {
            get { return time; }
            set { time = value; }
        }

        public string Month
        {
            get { return month; }
            set { month = value; }
        }

        /// <summary>
        /// The rate setters VATRate1 to VATRate5 notify, but the matching VATn and TaxableVATn
        /// setters are silent. A view showing a slot refreshes the rate column and not the amounts
        /// when values change after binding.
        /// </summary>
        public decimal VATRate1
        {
            get { return vATRate1; }
            set
            {
                vATRate1 = value;
                FireProperyChanged("VATRate1");
            }
        }

        public decimal VATRate2
        {
            get { return vATRate2; }
            set
            {
                vATRate2 = value;
                FireProperyChanged("VATRate2");
            }
        }

        public decimal VATRate3
        {
            get { return vATRate3; }
            set
            {
                vATRate3 = value;
                FireProperyChanged("VATRate3");
            }
        }

        public decimal VATRate4
        {
            get { return vATRate4; }
            set
            {
                vATRate4 = value;
                FireProperyChanged("VATRate4");
            }
        }

        public decimal VATRate5
        {
            get { return vATRate5; }
            set
            {
                vATRate5 = value;
                FireProperyChanged("VATRate5");
            }
        }

        /// <summary>
        /// Stores the value, then raises "VATMRPRate1". The amounts VATMRP1 and TaxableVATMRP1 are
        /// silent.
        /// </summary>
        public decimal VATMRPRate1
        {
            get { return vATMRPRate1; }
            set
            {
                vATMRPRate1 = value;
                FireProperyChanged("VATMRPRate1");
            }
        }
        public decimal VATMRPRate2
        {
            get { return vATMRPRate2; }
            set
            {
                vATMRPRate2 = value;
                FireProperyChanged("VATMRPRate2");
            }
        }

        /// <summary>
        /// The CST rate slots notify, while TaxableCST and CST amount slots 1 and 2 below do not.
        /// </summary>
        public decimal CSTRate1
        {
            get { return cSTRate1; }
            set
            {
                cSTRate1 = value;
                FireProperyChanged("CSTRate1");
            }
        }

        public decimal CSTRate2
        {
            get { return cSTRate2; }
            set
            {
                cSTRate2 = value;
                FireProperyChanged("CSTRate2");
            }
        }

        /// <summary>
        /// Silent setter for the CST slot 1 taxable base.
        /// </summary>
        public decimal TaxableCST1
        {
            get { return taxableCST1; }
            set { taxableCST1 = value; }
        }
        public decimal TaxableCST2
        {
            get { return taxableCST2; }
            set { taxableCST2 = value; }
        }

        /// <summary>
        /// Silent setter for the CST slot 1 amount. No code checks it against TaxableCST1 times
        /// CSTRate1.
        /// </summary>
        public decimal CST1
        {
            get { return cST1; }
            set { cST1 = value; }
        }
        public decimal CST2
        {
            get { return cST2; }
            set { cST2 = value; }
        }

        /// <summary>
        /// VAT amount slots 2 to 5 are silent. Values assigned before binding are shown, but later
        /// reassignments are not pushed to the view.
        /// </summary>
        public decimal VAT2
        {
            get { return vAT2; }
            set { vAT2 = value; }
        }
        public decimal VAT3
        {
            get { return vAT3; }
            set { vAT3 = value; }
        }
        public decimal VAT4
        {
            get { return vAT4; }
            set { vAT4 = value; }
        }
        public decimal VAT5
        {
            get { return vAT5; }
            set { vAT5 = value; }
        }
        public decimal TaxableVAT2
        {
            get { return taxableVAT2; }
            set { taxableVAT2 = value; }
        }
        public decimal TaxableVAT3
        {
            get { return taxableVAT3; }
            set { taxableVAT3 = value; }
        }
        public decimal TaxableVAT4
        {
            get { return taxableVAT4; }
            set { taxableVAT4 = value; }
        }
        public decimal TaxableVAT5
        {
            get { return taxableVAT5; }
            set { taxableVAT5 = value; }
        }

        /// <summary>
        /// Slot 1 amount and base sit here, apart from slots 2 to 5. They behave the same way:
        /// plain storage with no notification.
        /// </summary>
        public decimal VAT1
        {
            get { return vAT1; }
            set { vAT1 = value; }
        }

        public decimal TaxableVAT1
        {
            get { return taxableVAT1; }
            set { taxableVAT1 = value; }
        }


        /// <summary>
        /// MRP-based taxable slots 1 and 2, with their amounts, use silent setters. The rates are
        /// held in VATMRPRate1 and VATMRPRate2.
        /// </summary>
        public decimal TaxableVATMRP1
        {
            get { return taxableVATMRP1; }
            set { taxableVATMRP1 = value; }
        }

        public decimal VATMRP1
        {
            get { return vATMRP1; }
            set { vATMRP1 = value; }
        }

        public decimal TaxableVATMRP2
        {
            get { return taxableVATMRP2; }
            set { taxableVATMRP2 = value; }
        }

        public decimal VATMRP2
        {
            get { return vATMRP2; }
            set { vATMRP2 = value; }
        }

        /// <summary>
        /// Each party address line raises its own name on set. The customer address lines do not.
        /// </summary>
        public string PartyAddress1
        {
            get { return partyAddress1; }
            set
            {
                partyAddress1 = value;
                FireProperyChanged("PartyAddress1");
            }
        }

        public string PartyAddress2
        {
            get { return partyAddress2; }
            set
            {
                partyAddress2 = value;
                FireProperyChanged("PartyAddress2");
            }
        }

        public string PartyAddress3
        {
            get { return partyAddress3; }
            set
            {
                partyAddress3 = value;
                FireProperyChanged("PartyAddress3");
            }
        }

        public string PartyMobile
        {
            get { return partyMobile; }
            set
            {
                partyMobile = value;
                FireProperyChanged("PartyMobile");
            }
        }

        public string PartyEmail
        {
            get { return partyEmail; }
            set
            {
                partyEmail = value;
                FireProperyChanged("PartyEmail");
            }
        }

        /// <summary>
        /// Stores the value, then raises "PartyTIN".
        /// </summary>
        public string PartyTIN
        {
            get { return partyTIN; }
            set
            {
                partyTIN = value;
                FireProperyChanged("PartyTIN");
            }
        }
        /// <summary>
        /// Unlike the neighbouring party properties, this setter does not notify.
        /// </summary>
        public string PartyGST
        {
            get { return partyGST; }
            set { partyGST = value; }
        }

        public string PartyPAN
        {
            get { return partyPAN; }
            set
            {
                partyPAN = value;
                FireProperyChanged("PartyPAN");
            }
        }

        /// <summary>
        /// Party group, code and description each notify on set.
        /// </summary>
        public string PartyGroup
        {
            get { return partyGroup; }
            set
            {
                partyGroup = value;
                FireProperyChanged("PartyGroup");
            }
        }

        public string PartyCode
        {
            get { return partyCode; }
            set
            {
                partyCode = value;
                FireProperyChanged("PartyCode");
            }
        }

        public string PartyDescription
        {
            get { return partyDescription; }
            set
            {
                partyDescription = value;
                FireProperyChanged("PartyDescription");
            }
        }

        /// <summary>
        /// Stores the text, then raises "VN". VS below does the same with its own name.
        /// </summary>
        public string VN
        {
            get { return vN; }
            set
            {
                vN = value;
                FireProperyChanged("VN");
            }
        }

        public string VS
        {
            get { return vS; }
            set
            {
                vS = value;
                FireProperyChanged("VS");
            }
        }

        /// <summary>
        /// Stores the text, then raises "Formula1". Formulas 2 to 5 follow the same pattern with
        /// their own names.
        /// </summary>
        public string Formula1
        {
            get { return formula1; }
            set
            {
                formula1 = value;
                FireProperyChanged("Formula1");

            }
        }
        public string Formula2
        {
            get { return formula2; }
            set
            {
                formula2 = value;
                FireProperyChanged("Formula2");
            }
        }

        public string Formula3
        {
            get { return formula3; }
            set
            {
                formula3 = value;
                FireProperyChanged("Formula3");
            }
        }
        public string Formula4
        {
            get { return formula4; }
            set
            {
                formula4 = value;
                FireProperyChanged("Formula4");
            }
        }
        public string Formula5
        {
            get { return formula5; }
            set
            {
                formula5 = value;
                FireProperyChanged("Formula5");
            }
        }
        /// <summary>
        /// Category, brand and sub-category text is held separately from the Product-prefixed
        /// fields. Nothing copies between the two sets, and all these setters are silent.
        /// </summary>
        public string SubCategory
        {
            get { return subCategory; }
            set { subCategory = value; }
        }

        public string Category
        {
            get { return category; }
            set { category = value; }
        }
        public string Brand
        {
            get { return brand; }
            set { brand = value; }
        }
        public string ProductSubCategory
        {
            get { return productSubCategory; }
            set { productSubCategory = value; }
        }
        /// <summary>
        /// Stores the text, then raises "PartNo2".
        /// </summary>
        public string PartNo2
        {
            get { return partNo2; }
            set
            {
                partNo2 = value;
                FireProperyChanged("PartNo2");
            }
        }

        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set
            {
                consignmentNo = value;
                FireProperyChanged("ConsignmentNo");
            }
        }

        /// <summary>
        /// Stores any int and raises "Inclusive". No range is enforced.
        /// </summary>
        public int Inclusive
        {
            get { return inclusive; }
            set
            {
                inclusive = value;
                FireProperyChanged("Inclusive");
            }
        }

        /// <summary>
        /// Of the three Incl amounts, only InclGross notifies. InclDisc and InclRate store their
        /// values silently.
        /// </summary>
        public decimal InclDisc
        {
            get { return inclDisc; }
            set { inclDisc = value;}
        }

        public decimal InclGross
        {
            get { return inclGross; }
            set
            {
                inclGross = value;
                FireProperyChanged("InclGross");
            }
        }

        public decimal InclRate
        {
            get { return inclRate; }
            set { inclRate = value; }
        }

        /// <summary>
        /// Customs duty rate and amount are independent silent fields. The amount is not computed
        /// from the rate.
        /// </summary>
        public decimal CustomsDutyRate
        {
            get { return customsDutyRate; }
            set { customsDutyRate = value; }
        }

        public decimal CustomsDuty
        {
            get { return customsDuty; }
            set { customsDuty = value; }
        }
        /// <summary>
        /// Silent setters from here to Narration1.
        /// </summary>
        public string SHEdCessAccount
        {
            get { return sHEdCessAccount; }
            set { sHEdCessAccount = value; }
        }
        public decimal BEDRate
        {
            get { return bEDRate; }
            set { bEDRate = value; }
        }
        public string CostCentre
        {
            get { return costCentre; }
            set { costCentre = value; }
        }

        public string Narration1
        {
            get { return narration1; }
            set { narration1 = value; }
        }

        /// <summary>
        /// Each InCC setter raises its own name. Binding to a base amount such as Gross does not
        /// refresh the InCC copy, or the reverse.
        /// </summary>
        public decimal GrossInCC
        {
            get { return grossInCC; }
            set
            {
                grossInCC = value;
                FireProperyChanged("GrossInCC");
            }
        }

        public decimal DiscInCC
        {
            get { return discInCC; }
            set
            {
                discInCC = value;
                FireProperyChanged("DiscInCC");
            }
        }

        public decimal VATInCC
        {
            get { return vATInCC; }
            set
            {
                vATInCC = value;
                FireProperyChanged("VATInCC");
            }
        }

        public decimal NetInCC
        {
            get { return netInCC; }
            set
            {
                netInCC = value;
                FireProperyChanged("NetInCC");
            }
        }
        public decimal CSTInCC
        {
            get { return cstInCC; }
            set
            {
                cstInCC = value;
                FireProperyChanged("CSTInCC");
            }
        }
        public decimal EdCessInCC
        {
            get { return edCessInCC; }
            set
            {
                edCessInCC = value;
                FireProperyChanged("EdCessInCC");
            }
        }
        public decimal SHEdCessInCC
        {
            get { return shEdCessInCC; }
            set
            {
                shEdCessInCC = value;
                FireProperyChanged("SHEdCessInCC");
            }
        }
        public decimal STInCC
        {
            get { return stInCC; }
            set
            {
                stInCC = value;
                FireProperyChanged("STInCC");
            }
        }

        /// <summary>
        /// Integer identifier with a silent setter and a default of 0.
        /// </summary>
        public int MenuItemId
        {
            get { return menuItemId; }
            set { menuItemId = value; }
        }

        public string TransitBin
        {
            get { return transitBin; }
            set { transitBin = value; }
        }

        /// <summary>
        /// Accepted and rejected quantities notify, while their bins do not. No code checks that
        /// their sum matches Qty.
        /// </summary>
        public decimal RejectedQty
        {
            get { return rejectedQty; }
            set
            {
                rejectedQty = value;
                FireProperyChanged("RejectedQty");
            }
        }

        public decimal AcceptedQty
        {
            get { return acceptedQty; }
            set
            {
                acceptedQty = value;
                FireProperyChanged("AcceptedQty");
            }
        }

        public string RejectedBin
        {
            get { return rejectedBin; }
            set { rejectedBin = value; }
        }

        public string AcceptedBin
        {
            get { return acceptedBin; }
            set { acceptedBin = value; }
        }

        public string Reason
        {
            get { return reason; }
            set { reason = value; }
        }

        /// <summary>
        /// Computed on every read from FromDate, so it has no backing field. The format gives a
        /// four-digit year, two-digit month and two-digit day joined by hyphens, with the time of
        /// day dropped. Setting FromDate raises only "FromDate", so a binding to this property does
        /// not refresh when the date changes.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get { return FromDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Same rendering as FromDateAsyyyyMMdd, but for ToDate. It has the same refresh gap, since
        /// the ToDate setter raises only "ToDate".
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get { return ToDate.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Stores the date and raises "ToDate". No check keeps ToDate on or after FromDate.
        /// </summary>
        public DateTime ToDate
        {
            get { return toDate; }
            set
            {
                toDate = value;
                FireProperyChanged("ToDate");
            }
        }

        /// <summary>
        /// Stores the date and raises "FromDate". Any DateTime is accepted.
        /// </summary>
        public DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                fromDate = value;
                FireProperyChanged("FromDate");
            }
        }

        /// <summary>
        /// Auto-property with no backing field in the list above. It starts at 0 and never
        /// notifies.
        /// </summary>
        public int RNo
        {
            get;
            set;
        }

        /// <summary>
        /// Stores the value, then raises "Total". Nothing sums other fields into it.
        /// </summary>
        public decimal Total
        {
            get { return total; }
            set
            {
                total = value;
                FireProperyChanged("Total");
            }
        }

        public string DamagedBin
        {
            get { return damagedBin; }
            set { damagedBin = value; }
        }


        /// <summary>
        /// DiffAmt and Diff notify separately. Neither is computed from the other.
        /// </summary>
        public decimal DiffAmt
        {
            get { return diffAmt; }
            set
            {
                diffAmt = value;
                FireProperyChanged("DiffAmt");
            }
        }

        public decimal Diff
        {
            get { return diff; }
            set
            {
                diff = value;
                FireProperyChanged("Diff");
            }
        }

        /// <summary>
        /// Stores the value, then raises "MRPAmt". It has no link to MRP, which is silent.
        /// </summary>
        public decimal MRPAmt
        {
            get { return mRPAmt; }
            set
            {
                mRPAmt = value;
                FireProperyChanged("MRPAmt");
            }
        }

        /// <summary>
        /// The product code, description, group, brand and category setters are all silent.
        /// </summary>
        public string ProductCode
        {
            get { return productCode; }
            set { productCode = value; }
        }

        public string ProductDescription
        {
            get { return productDescription; }
            set { productDescription = value; }
        }

        public string ProductGroup
        {
            get { return productGroup; }
            set { productGroup = value; }
        }

        public string ProductBrand
        {
            get { return productBrand; }
            set { productBrand = value; }
        }

        public string ProductCategory
        {
            get { return productCategory; }
            set { productCategory = value; }
        }

        /// <summary>
        /// Stores the value, then raises "FreeQty". FreeCF and FreeUnit are silent text fields.
        /// </summary>
        public decimal FreeQty
        {
            get { return freeQty; }
            set
            {
                freeQty = value;
                FireProperyChanged("FreeQty");
            }
        }

        public string FreeCF
        {
            get { return freeCF; }
            set { freeCF = value; }
        }
        public string FreeUnit
        {
            get { return freeUnit; }
            set { freeUnit = value; }
        }

        /// <summary>
        /// The LR number and date are plain strings with silent setters.
        /// </summary>
        public string LRNo
        {
            get { return lRNo; }
            set { lRNo = value; }
        }

        public string LRDate
        {
            get { return lRDate; }
            set { lRDate = value; }
        }

        /// <summary>
        /// Pending and raised quantities notify separately. No relation between them is enforced.
        /// </summary>
        public decimal PendingQty
        {
            get { return pendingQty; }
            set
            {
                pendingQty = value;
                FireProperyChanged("PendingQty");
            }
        }

        public decimal RaisedQty
        {
            get { return raisedQty; }
            set
            {
                raisedQty = value;
                FireProperyChanged("RaisedQty");
            }
        }

        public string Party
        {
            get { return party; }
            set { party = value; }
        }

        public string ContraAccount
        {
            get { return contraAccount; }
            set { contraAccount = value; }
        }

        public string Division
        {
            get { return division; }
            set { division = value; }
        }

        public string Location
        {
            get { return location; }
            set { location = value; }
        }

        /// <summary>
        /// Defaults to 0 and accepts any value. A caller dividing a decimal by an unassigned rate
        /// gets a DivideByZeroException, so it should check for zero first.
        /// </summary>
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set
            {
                exchangeRate = value;
                FireProperyChanged("ExchangeRate");
            }
        }

        /// <summary>
        /// Rate type and currency are free text with silent setters.
        /// </summary>
        public string ExchangeRateType
        {
            get { return exchangeRateType; }
            set { exchangeRateType = value; }
        }

        public string Currency
        {
            get { return currency; }
            set { currency = value; }
        }

        /// <summary>
        /// The cess amounts notify, while their rates, such as SHEdCessRate and EdCessRate, are
        /// silent. This is the reverse of the VATRate1 to VATRate5 slots.
        /// </summary>
        public decimal SHEdCess
        {
            get { return sHEdCess; }
            set
            {
                sHEdCess = value;
                FireProperyChanged("SHEdCess");
            }
        }

        public decimal SHEdCessRate
        {
            get { return sHEdCessRate; }
            set { sHEdCessRate = value; }
        }

        public decimal EdCess
        {
            get { return edCess; }
            set
            {
                edCess = value;
                FireProperyChanged("EdCess");
            }
        }

        public decimal EdCessRate
        {
            get { return edCessRate; }
            set { edCessRate = value; }
        }

        /// <summary>
        /// Stores the value, then raises "ST". STRate stays silent.
        /// </summary>
        public decimal ST
        {
            get { return sT; }
            set
            {
                sT = value;
                FireProperyChanged("ST");
            }
        }

        public decimal STRate
        {
            get { return sTRate; }
            set { sTRate = value; }
        }
        /// <summary>
        /// The transport and intermediary text fields through Broker all use silent setters.
        /// </summary>
        public string Transporter
        {
            get { return transporter; }
            set { transporter = value; }
        }
        public string Agent
        {
            get { return agent; }
            set { agent = value; }
        }
        public string Driver
        {
            get { return driver; }
            set { driver = value; }
        }
        public string Vehicle
        {
            get { return vehicle; }
            set { vehicle = value; }
        }
        public string Waybill
        {
            get { return waybill; }
            set { waybill = value; }
        }
        public string Broker
        {
            get { return broker; }
            set { broker = value; }
        }

        /// <summary>
        /// Stores the value, then raises "CST". CSTRate and MRP below are silent.
        /// </summary>
        public decimal CST
        {
            get { return cST; }
            set
            {
                cST = value;
                FireProperyChanged("CST");
            }
        }

        public decimal CSTRate
        {
            get { return cSTRate; }
            set { cSTRate = value; }
        }

        public decimal MRP
        {
            get { return mRP; }
            set { mRP = value; }
        }

        /// <summary>
        /// Stores the value, then raises "QtyInBase". It is not derived from Qty and CF.
        /// </summary>
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set
            {
                qtyInBase = value;
                FireProperyChanged("QtyInBase");
            }
        }
        /// <summary>
        /// Silent setters from CF through LineInfo.
        /// </summary>
        public decimal CF
        {
            get { return cF; }
            set { cF = value; }
        }
        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }
        public string Size
        {
            get { return size; }
            set { size = value; }
        }
        public string Color
        {
            get { return color; }
            set { color = value; }
        }
        public string RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; }
        }
        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; }
        }

        public string VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; }
        }

        public string PriceList
        {
            get { return priceList; }
            set { priceList = value; }
        }

        public string TaxClass
        {
            get { return taxClass; }
            set { taxClass = value; }
        }

        public string DueDate
        {
            get { return dueDate; }
            set { dueDate = value; }
        }
        public string BranchZone
        {
            get { return branchZone; }
            set { branchZone = value; }
        }
        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; }
        }
        /// <summary>
        /// Net, Charges, Deductions, Roundoff and BillValue each notify on set. No code computes
        /// BillValue from the others, so the loader must keep them consistent.
        /// </summary>
        public decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FireProperyChanged("Net");
            }
        }
        public decimal Charges
        {
            get { return charges; }
            set
            {
                charges = value;
                FireProperyChanged("Charges");
            }
        }
        public decimal Deductions
        {
            get { return deductions; }
            set
            {
                deductions = value;
                FireProperyChanged("Deductions");
            }
        }
        public decimal Roundoff
        {
            get { return roundoff; }
            set
            {
                roundoff = value;
                FireProperyChanged("Roundoff");
            }
        }
        public decimal BillValue
        {
            get { return billValue; }
            set
            {
                billValue = value;
                FireProperyChanged("BillValue");
            }
        }


        /// <summary>
        /// VAT amount notifies while VATRate is silent. Disc notifies while DiscRate is silent.
        /// </summary>
        public decimal VAT
        {
            get { return vAT; }
            set
            {
                vAT = value;
                FireProperyChanged("VAT");
            }
        }
        public decimal VATRate
        {
            get { return vATRate; }
            set { vATRate = value; }
        }
        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FireProperyChanged("Disc");
            }
        }
        public decimal DiscRate
        {
            get { return discRate; }
            set { discRate = value; }
        }
        /// <summary>
        /// Gross notifies while Rate is silent. Gross is not computed from Qty and Rate.
        /// </summary>
        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FireProperyChanged("Gross");
            }
        }
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }
        /// <summary>
        /// For example, setting Qty to 5 stores 5 and then raises "Qty" once if a handler is
        /// attached. Setting 5 again raises it again.
        /// </summary>
        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FireProperyChanged("Qty");
            }
        }
        /// <summary>
        /// Silent setters for the row's descriptive text through Date.
        /// </summary>
        public string StorageBin
        {
            get { return storageBin; }
            set { storageBin = value; }
        }
        public string Product
        {
            get { return product; }
            set { product = value; }
        }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        public string Executive
        {
            get { return executive; }
            set { executive = value; }
        }
        public string Account
        {
            get { return account; }
            set { account = value; }
        }
        public string Branch
        {
            get { return branch; }
            set { branch = value; }
        }
        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }
        /// <summary>
        /// Returns the string exactly as assigned. FromDate and ToDate are the typed dates.
        /// </summary>
        public string Date
        {
            get { return date; }
            set { date = value; }
        }

        /// <summary>
        /// The numbered taxable value slots have silent setters.
        /// </summary>
        public decimal TaxableValue1
        {
            get
            {
                return taxableValue1;
            }
            set
            {
                taxableValue1 = value;
            }
        }

        public decimal TaxableValue2
        {
            get
            {
                return taxableValue2;
            }
            set
            {
                taxableValue2 = value;
            }
        }

        public decimal TaxableValue3
        {
            get
            {
                return taxableValue3;
            }
            set
            {
                taxableValue3 = value;
            }
        }

        public decimal TaxableValue4
        {
            get
            {
                return taxableValue4;
            }
            set
            {
                taxableValue4 = value;
            }
        }

        public decimal TaxableValue5
        {
            get
            {
                return taxableValue5;
            }
            set
            {
                taxableValue5 = value;
            }
        }

        public decimal TaxableValue6
        {
            get
            {
                return taxableValue6;
            }
            set
            {
                taxableValue6 = value;
            }
        }

        /// <summary>
        /// The numbered SGST slots store values without raising notifications.
        /// </summary>
        public decimal SGST1
        {
            get
            {
                return sGST1;
            }
            set
            {
                sGST1 = value;
            }
        }

        public decimal SGST2
        {
            get
            {
                return sGST2;
            }
            set
            {
                sGST2 = value;
            }
        }

        public decimal SGST3
        {
            get
            {
                return sGST3;
            }
            set
            {
                sGST3 = value;
            }
        }

        public decimal SGST4
        {
            get
            {
                return sGST4;
            }
            set
            {
                sGST4 = value;
            }
        }

        public decimal SGST5
        {
            get
            {
                return sGST5;
            }
            set
            {
                sGST5 = value;
            }
        }

        public decimal SGST6
        {
            get
            {
                return sGST6;
            }
            set
            {
                sGST6 = value;
            }
        }


        /// <summary>
        /// The numbered CGST slots, like the SGST slots, use silent setters.
        /// </summary>
        public decimal CGST1
        {
            get
            {
                return cGST1;
            }
            set
            {
                cGST1 = value;
            }
        }

        public decimal CGST2
        {
            get
            {
                return cGST2;
            }
            set
            {
                cGST2 = value;
            }
        }

        public decimal CGST3
        {
            get
            {
                return cGST3;
            }
            set
            {
                cGST3 = value;
            }
        }

        public decimal CGST4
        {
            get
            {
                return cGST4;
            }
            set
            {
                cGST4 = value;
            }
        }

        public decimal CGST5
        {
            get
            {
                return cGST5;
            }
            set
            {
                cGST5 = value;
            }
        }

        public decimal CGST6
        {
            get
            {
                return cGST6;
            }
            set
            {
                cGST6 = value;
            }
        }

        /// <summary>
        /// Silent setter. Cess below is not derived from this rate.
        /// </summary>
        public decimal CessRate
        {
            get
            {
                return cessRate;
            }
            set
            {
                cessRate = value;
            }
        }

        public decimal Cess
        {
            get
            {
                return cess;
            }
            set
            {
                cess = value;
            }
        }

        /// <summary>
        /// The numbered IGST slots, the last of the silent tax families, pair by index with the
        /// TaxableValue slots.
        /// </summary>
        public decimal IGST1
        {
            get
            {
                return iGST1;
            }
            set
            {
                iGST1 = value;
            }
        }

        public decimal IGST2
        {
            get
            {
                return iGST2;
            }
            set
            {
                iGST2 = value;
            }
        }

        public decimal IGST3
        {
            get
            {
                return iGST3;
            }
            set
            {
                iGST3 = value;
            }
        }

        public decimal IGST4
        {
            get
            {
                return iGST4;
            }
            set
            {
                iGST4 = value;
            }
        }

        public decimal IGST5
        {
            get
            {
                return iGST5;
            }
            set
            {
                iGST5 = value;
            }
        }

        public decimal IGST6
        {
            get
            {
                return iGST6;
            }
            set
            {
                iGST6 = value;
            }
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Subscribers, typically binding engines, receive the property name of each notifying
        /// setter. No event is raised for computed properties.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every notifying setter calls this after its field is assigned. A handler therefore reads
        /// the new value when it queries the property.
        /// </summary>
        void FireProperyChanged(string propertyName)
        {
            // With no subscribers the call does nothing, so setters are cheap before any binding
            // attaches.
            if (PropertyChanged != null)
            {
                // A null or empty name is skipped rather than sent, so an empty-name refresh-all
                // event is never raised from here.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Raises the event synchronously on the caller's thread, passing this record
                    // as sender.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion
    }
}
