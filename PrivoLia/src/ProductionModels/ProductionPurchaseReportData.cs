/*
 * Serves as a bindable record: callers assign values through property setters, each of which
 * writes only its own private field, and read them back unchanged through the getters. Many
 * setters then call the private FireProperyChanged helper, which raises PropertyChanged with the
 * property's name so that a bound view refreshes that one value; the other setters raise nothing.
 * No property computes its value from another except the two yyyy-MM-dd strings, which format
 * FromDate and ToDate on each read. The class needs no call order and applies no validation,
 * rounding or conversion, so any property can be set at any time and a never-filled record returns
 * its field defaults.
 */
using System;
using System.ComponentModel;

namespace PrivoLia.ProductionModels
{
    /// <summary>
    /// Flat, per-line report record covering vouchers, parties, products, amounts, taxes, duties,
    /// charges and logistics. The class does no arithmetic. Every figure is stored exactly as the
    /// caller assigns it, and no field is derived from another here. Only some setters raise
    /// PropertyChanged. Those that do raise it on every assignment, even when the new value equals
    /// the old one, because no setter compares values first.
    /// </summary>
    public class ProductionPurchaseReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// String fields start as string.Empty, so a record that was never filled returns "" rather
        /// than null. The setters accept null and store it unchanged, so a caller that assigns null
        /// will later read null back.
        /// </summary>
        private string date = string.Empty;
        /// <summary>
        /// The report range defaults to the local time at which the instance is built, time of day
        /// included. The two fields read the clock separately, so ToDate can be a few ticks later
        /// than FromDate. Both yyyy-MM-dd properties drop the time part.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        /// <summary>
        /// Like fromDate, this default has DateTime.Kind set to Local because it comes from
        /// DateTime.Now. A value assigned later keeps whatever Kind it carries, and nothing in this
        /// class converts between local time and UTC. A record can therefore end up holding one
        /// range end of each kind.
        /// </summary>
        private DateTime toDate=DateTime.Now;
        /// <summary>
        /// Branch through StorageBin, the next eight fields, back string properties whose setters
        /// raise no PropertyChanged. A bound view sees a new value for any of them only when it
        /// reads the row again.
        /// </summary>
        private string branch = string.Empty;
        /// <summary>
        /// Kept as text, so a voucher number with leading zeros, letters or separators comes back
        /// exactly as assigned. Nothing here converts it to a number, trims it or checks that it is
        /// unique across rows.
        /// </summary>
        private string voucherNo = string.Empty;
        private string branchZone = string.Empty;
        /// <summary>
        /// Account and ContraAccount are two unrelated strings. Assigning one never fills in or
        /// clears the other, and neither raises a change.
        /// </summary>
        private string account = string.Empty;
        private string executive = string.Empty;
        private string remarks = string.Empty;
        /// <summary>
        /// Product and ProductGroup are stored apart. Changing the product leaves the group as it
        /// was, and of the two only ProductGroup raises a change when set.
        /// </summary>
        private string product = string.Empty;
        /// <summary>
        /// StorageBin, AcceptedBin and RejectedBin are three independent strings. Assigning any one
        /// of them copies nothing to the other two, and none of the three raises PropertyChanged.
        /// </summary>
        private string storageBin = string.Empty;

        /// <summary>
        /// The amounts are initialised as 0.00M rather than 0M because decimal keeps its scale.
        /// 0.00M.ToString() gives "0.00", while 0M gives "0". Untouched amounts therefore show two
        /// decimal places wherever they are formatted with a plain ToString.
        /// </summary>
        private decimal qty = 0.00M;
        /// <summary>
        /// An assigned value replaces the default's scale as well as its size. For example, setting
        /// Rate to 20M makes Rate.ToString() give "20", while an untouched row still gives "0.00",
        /// so two rows can format the same kind of figure differently.
        /// </summary>
        private decimal rate = 0.00M;
        private decimal gross = 0.00M;
        /// <summary>
        /// With DiscRate 10 and Gross 200.00, Disc does not become 20.00 here. It stays at whatever
        /// was last assigned, because no member multiplies a rate by an amount.
        /// </summary>
        private decimal discRate = 0.00M;
        private decimal disc = 0.00M;
        /// <summary>
        /// Rates are decimal, so a value such as 12.5 is held exactly without binary rounding.
        /// Whether a rate means 12.5 or 0.125 is left to the caller, since no code in this class
        /// divides it by 100 or applies it.
        /// </summary>
        private decimal vATRate = 0.00M;
        private decimal vAT = 0.00M;
        /// <summary>
        /// No setter in this class checks sign or range. A negative Net is stored and raised like
        /// any other value, and a caller must validate it if that matters.
        /// </summary>
        private decimal net = 0.00M;

        /// <summary>
        /// LineInfo is free text that raises no change. It is not assembled from Product, Qty or
        /// any other field in this class, so it keeps its last value when those change.
        /// </summary>
        private string lineInfo = string.Empty;
        /// <summary>
        /// Rates such as EDMRate are held once per row with no InCC form, while several of the
        /// amounts have one. Only amounts are duplicated into the second set.
        /// </summary>
        private decimal eDMRate = 0.00M;
        private decimal eDM = 0.00M;
        private decimal addlDiscRate = 0.00M;
        private decimal addlDisc = 0.00M;
        /// <summary>
        /// TotalDisc is not summed from Disc and AddlDisc or from the discount groups further down.
        /// With Disc 10.00 and AddlDisc 5.00, TotalDisc keeps its last assigned value instead of
        /// becoming 15.00.
        /// </summary>
        private decimal totalDisc = 0.00M;
        private decimal gMD = 0.00M;
        /// <summary>
        /// AssVal and AVForED are separate fields, and setting one leaves the other unchanged.
        /// CustomsDuty is not worked out from AssVal and CustomsDutyRate here.
        /// </summary>
        private decimal assVal = 0.00M;
        private decimal customsDutyRate = 0.00M;
        private decimal customsDuty = 0.00M;
        private decimal aVForED = 0.00M;
        private decimal bEDRate = 0.00M;
        private decimal bED = 0.00M;
        private decimal edCessRate = 0.00M;
        private decimal edCess = 0.00M;
        private decimal sHEdCessRate = 0.00M;
        private decimal sHEdCess = 0.00M;
        private decimal addlDutyRate = 0.00M;
        private decimal addlDuty = 0.00M;
        /// <summary>
        /// Not summed from BED, EdCess, SHEdCess and AddlDuty. With BED 100.00 and EdCess 2.00,
        /// TotalExcise keeps its previous value instead of becoming 102.00, and it raises a change
        /// only when it is assigned itself.
        /// </summary>
        private decimal totalExcise = 0.00M;
        private decimal cSTRate = 0.00M;
        private decimal cST = 0.00M;
        private decimal totalTaxes = 0.00M;
        /// <summary>
        /// DueDate, like the other date strings in this record, compares character by character
        /// rather than by calendar day, because only FromDate and ToDate are DateTime values.
        /// </summary>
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
        /// With Qty 2 and CF 12, QtyInBase on a fresh record still reads 0.00 rather than 24,
        /// because nothing in this class multiplies or divides by CF.
        /// </summary>
        private decimal cF = 0.00M;
        private decimal qtyInBase = 0.00M;
        private decimal mRP = 0.00M;
        /// <summary>
        /// Broker, Waybill, Vehicle, Driver, Agent and Transporter are stored exactly as given,
        /// including surrounding spaces, since no setter trims or checks them.
        /// </summary>
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private string agent = string.Empty;
        private string transporter = string.Empty;
        /// <summary>
        /// Currency is a bare string with no link to ExchangeRate or the InCC amounts. A row may
        /// carry a currency name while ExchangeRate is still 0.00.
        /// </summary>
        private string currency = string.Empty;
        private string exchangeRateType = string.Empty;
        /// <summary>
        /// No member divides by this value, so a zero rate causes no DivideByZeroException inside
        /// the record. A caller that divides by it must handle zero itself.
        /// </summary>
        private decimal exchangeRate = 0.00M;
        private string contraAccount = string.Empty;
        private string lRNo = string.Empty;
        private string lRDate = string.Empty;
        /// <summary>
        /// LWAC, LWC, LC and LCPU are four independent decimals. Each setter raises only its own
        /// name, and none of the four is computed from another in this class.
        /// </summary>
        private decimal lWAC = 0.00M;
        private decimal lWC = 0.00M;
        private decimal lC = 0.00M;
        private decimal lCPU = 0.00M;
        private string acceptedBin = string.Empty;
        private string rejectedBin = string.Empty;
        /// <summary>
        /// With Qty 10, AcceptedQty 7 and RejectedQty 2, the record stores all three as given. The
        /// unaccounted 1 is neither flagged nor moved into either field.
        /// </summary>
        private decimal rejectedQty = 0.00M;
        private decimal acceptedQty = 0.00M;
        private string location = string.Empty;
        /// <summary>
        /// PendingQty is not Qty minus RaisedQty here. With Qty 10 and RaisedQty 4, PendingQty
        /// keeps its last assigned value rather than becoming 6.
        /// </summary>
        private decimal raisedQty = 0.00M;
        private decimal pendingQty = 0.00M;
        /// <summary>
        /// Party is separate from the twelve per-discount party names. Those twelve raise
        /// PropertyChanged when set, while Party does not.
        /// </summary>
        private string party = string.Empty;

        /// <summary>
        /// The InCC amounts are separate stored values. Nothing in this class converts them from
        /// their counterparts or applies ExchangeRate, so the two sets agree only if the caller
        /// fills them consistently.
        /// </summary>
        private decimal grossInCC = 0.00M;
        private decimal discInCC = 0.00M;
        private decimal vATInCC = 0.00M;
        /// <summary>
        /// NetInCC is not built from GrossInCC, DiscInCC and VATInCC. Each of the four raises its
        /// own notification, and setting one leaves the others unchanged.
        /// </summary>
        private decimal netInCC = 0.00M;

        private decimal addlDiscInCC = 0.00M;
        private decimal edCessInCC = 0.00M;
        /// <summary>
        /// The field is spelt shEDCessInCC while its property is SHEdCessInCC, with different
        /// capitals. Tracing the value by name therefore needs a case-insensitive search.
        /// </summary>
        private decimal shEDCessInCC = 0.00M;
        private decimal totalDiscInCC = 0.00M;

        /// <summary>
        /// This field uses lower-case edm while its property is EDMInCC, and bedInCC and cstInCC
        /// differ from BEDInCC and CSTInCC in the same way. The notification strings follow the
        /// property names, not the field names.
        /// </summary>
        private decimal edmInCC = 0.00M;
        /// <summary>
        /// The field is customDutyInCC, without the s in the property name CustomsDutyInCC, so both
        /// spellings must be searched when tracing this value.
        /// </summary>
        private decimal customDutyInCC = 0.00M;
        private decimal bedInCC = 0.00M;
        private decimal addlDutyInCC = 0.00M;
        private decimal cstInCC = 0.00M;
        private decimal totalTaxesInCC = 0.00M;
        private decimal totalExciseInCC = 0.00M;
        /// <summary>
        /// Thickness and Width are stored apart. No area, weight or CostPerKg is calculated from
        /// them here, and each raises only its own change.
        /// </summary>
        private decimal thickness = 0.00M;
        private decimal width = 0.00M;
        /// <summary>
        /// DeliveryDate and PartyDeliveryDate are two distinct strings. Neither is copied into the
        /// other or compared with it in this class.
        /// </summary>
        private string deliveryDate = string.Empty;
        private string grade = string.Empty;
        private string partyDeliveryDate = string.Empty;
        /// <summary>
        /// EnquiryNo and EnquiryDate form a number and date pair like PVNo and PVDate. Both raise
        /// changes, and neither is checked against the other.
        /// </summary>
        private string enquiryNo = string.Empty;
        private string enquiryDate = string.Empty;

        private decimal freeQty = 0.00M;
        /// <summary>
        /// Formula1 to Formula3 hold text only. Nothing in this class parses or evaluates them, so
        /// whatever they contain has no effect on any stored amount.
        /// </summary>
        private string formula1 = string.Empty;
        private string formula2 = string.Empty;
        private string formula3 = string.Empty;
        /// <summary>
        /// ServiceTax is not included in TotalTaxes here. Setting it leaves TotalTaxes and
        /// TotalTaxesInCC as they were, and TCServiceTax is a separate field again.
        /// </summary>
        private decimal serviceTax = 0.00M;
        private decimal serviceTaxInCC = 0.00M;
        /// <summary>
        /// TCCharges and TCDeductions have no InCC counterparts, unlike the TC taxes, each of which
        /// has one. TCTotalCharges has none either.
        /// </summary>
        private decimal tcCharges=0.00M;
        /// <summary>
        /// No sign is enforced, so a deduction can be stored as a positive or a negative number.
        /// Nothing here reads it to adjust TCTotalCharges.
        /// </summary>
        private decimal tcDeductions = 0.00M;
        private decimal tcEdCess = 0.00M;
        private decimal tcEdCessInCC = 0.00M;
        private decimal tcSHEdCessInCC = 0.00M;
        private decimal tcSHEdCess = 0.00M;
        private decimal tcCST = 0.00M;
        private decimal tcVAT = 0.00M;
        private decimal tcCSTInCC = 0.00M;
        private decimal tcVATInCC = 0.00M;
        private decimal tcTotalCharges = 0.00M;

        private decimal tcServiceTax = 0.00M;
        private decimal tcServiceTaxInCC = 0.00M;
        private decimal total = 0.00M;
        /// <summary>
        /// Landed is not Total plus Freight here. With Total 500.00 and Freight 20.00, Landed keeps
        /// its last assigned value rather than becoming 520.00.
        /// </summary>
        private decimal landed = 0.00M;
        /// <summary>
        /// Credits is stored as assigned and is not subtracted from Total, Landed or any other
        /// amount in this class.
        /// </summary>
        private decimal credits = 0.00M;
        private decimal noMV = 0.00M;
        private decimal costPerKg = 0.00M;
        /// <summary>
        /// With Input 100 and Output 92, the record stores both figures and computes no difference
        /// of 8. A caller that needs the difference must work it out.
        /// </summary>
        private decimal input = 0.00M;
        private decimal output = 0.00M;
        /// <summary>
        /// ProductGroup raises a change when set, whereas Product does not.
        /// </summary>
        private string productGroup = string.Empty;

        /// <summary>
        /// Each discount kind comes as four values: Inv, Rec, Bal and the plain one. The class
        /// neither computes nor checks any relation among them. For example, Bal is not worked out
        /// from Inv and Rec here; each value is read back exactly as set.
        /// </summary>
        private decimal invQtyDisc = 0.00M;
        /// <summary>
        /// With InvQtyDisc 100.00 and RecQtyDisc 60.00, BalQtyDisc stays at 0.00 on a fresh record
        /// until it is assigned, rather than becoming 40.00.
        /// </summary>
        private decimal recQtyDisc = 0.00M;
        private decimal balQtyDisc = 0.00M;
        private decimal qtyDisc = 0.00M;

        /// <summary>
        /// Setting the four values of one group, such as the MouQtrly set, fires four separate
        /// PropertyChanged events, one per property, in the order the caller assigns them.
        /// </summary>
        private decimal invMouQtrlyDisc = 0.00M;
        private decimal recMouQtrlyDisc = 0.00M;
        private decimal balMouQtrlyDisc = 0.00M;
        private decimal mouQtrlyDisc = 0.00M;

        private decimal invMouYearlyDisc = 0.00M;
        private decimal recMouYearlyDisc = 0.00M;
        private decimal balMouYearlyDisc = 0.00M;
        private decimal mouYearlyDisc = 0.00M;

        /// <summary>
        /// These fields use Ulb in lower case, while the matching properties and their notification
        /// strings use ULB, as in InvULBDisc.
        /// </summary>
        private decimal invUlbDisc = 0.00M;
        private decimal recUlbDisc = 0.00M;
        private decimal balUlbDisc = 0.00M;
        private decimal ulbDisc = 0.00M;

        private decimal invRegionalDisc = 0.00M;
        private decimal recRegionalDisc = 0.00M;
        private decimal balRegionalDisc = 0.00M;
        private decimal regionalDisc = 0.00M;

        private decimal invSpecialDisc = 0.00M;
        private decimal recSpecialDisc = 0.00M;
        private decimal balSpecialDisc = 0.00M;
        private decimal specialDisc = 0.00M;

        private decimal invMonthlyDisc = 0.00M;
        private decimal recMonthlyDisc = 0.00M;
        private decimal balMonthlyDisc = 0.00M;
        private decimal monthlyDisc = 0.00M;

        private decimal invQuaterlyDisc = 0.00M;
        private decimal recQuaterlyDisc = 0.00M;
        private decimal balQuaterlyDisc = 0.00M;
        private decimal quaterlyDisc = 0.00M;

        private decimal invYearlyDisc = 0.00M;
        private decimal recYearlyDisc = 0.00M;
        private decimal balYearlyDisc = 0.00M;
        private decimal yearlyDisc = 0.00M;

        /// <summary>
        /// The loyalty group is named Bonus rather than Disc but has the same Inv, Rec, Bal and
        /// plain shape, with no link between its four values.
        /// </summary>
        private decimal invLoyaltyBonus = 0.00M;
        private decimal recLoyaltyBonus = 0.00M;
        private decimal balLoyaltyBonus = 0.00M;
        private decimal loyaltyBonus = 0.00M;

        private decimal invAddTradeDisc = 0.00M;
        private decimal recAddTradeDisc = 0.00M;
        private decimal balAddTradeDisc = 0.00M;
        private decimal addTradeDisc = 0.00M;

        private decimal invOtherDisc = 0.00M;
        private decimal recOtherDisc = 0.00M;
        private decimal balOtherDisc = 0.00M;
        private decimal otherDisc = 0.00M;
        /// <summary>
        /// PVNo and PVDate are strings like RefBillNo and RefBillDate, but unlike that pair they
        /// raise PropertyChanged when set.
        /// </summary>
        private string pvDate = string.Empty;
        private string pvNo = string.Empty;
        /// <summary>
        /// With Net 118.00 and Cenvat 18.00, NetOfCenvat does not become 100.00 here. It keeps its
        /// last assigned value until a caller sets it.
        /// </summary>
        private decimal cenvat = 0.00M;
        private decimal netOfCenvat = 0.00M;
        private decimal avgPrice = 0.00M;
        /// <summary>
        /// Freight raises a change when set, but it is not added to Net, Total or Landed in this
        /// class.
        /// </summary>
        private decimal freight = 0.00M;
        /// <summary>
        /// Each of these party names belongs to the discount kind of the same name further down.
        /// They are plain strings, and nothing ties a party value to its amounts.
        /// </summary>
        private string qtyDiscParty = string.Empty;
        private string mouQtrlyParty = string.Empty;
        private string mouYearlyParty = string.Empty;
        private string ulbParty = string.Empty;
        private string regionalParty = string.Empty;
        private string specialParty = string.Empty;
        private string monthlyParty = string.Empty;
        private string quaterlyParty = string.Empty;
        private string yearlyParty = string.Empty;
        private string loyaltyBonusParty = string.Empty;
        private string addTradeParty = string.Empty;
        private string otherParty = string.Empty;
        /// <summary>
        /// Transaction and the four Instrument strings below raise PropertyChanged when set, unlike
        /// the logistics strings further up.
        /// </summary>
        private string transaction = string.Empty;
        private string instrumentNo = string.Empty;
        private string instrumentDetails = string.Empty;
        /// <summary>
        /// InstrumentDate is a string, so no format is checked, and it cannot be compared with
        /// FromDate or ToDate unless the caller parses it.
        /// </summary>
        private string instrumentDate = string.Empty;
        private string instrumentType = string.Empty;
        /// <summary>
        /// BRefBillNo and BRefBillDate are separate from RefBillNo and RefBillDate. Setting one
        /// pair never touches the other, and only this pair raises a change.
        /// </summary>
        private string bRefBillNo = string.Empty;
        private string bRefBillDate = string.Empty;
        /// <summary>
        /// Properties with change notification follow this shape: store the value, then raise
        /// PropertyChanged with the property's own name as a string literal. The literal must match
        /// the property name exactly, or a bound view will not refresh it. Any rename therefore has
        /// to update the string as well.
        /// </summary>
        public string BRefBillNo
        {
            get
            {
                return bRefBillNo;
            }
            set
            {
                // Storing before raising means a handler that reads BRefBillNo from the sender
                // during the event already sees the new value. Raising first would give it the old
                // one.
                bRefBillNo = value;
                FireProperyChanged("BRefBillNo");
            }
        }

        public string BRefBillDate
        {
            get
            {
                return bRefBillDate;
            }
            set
            {
                bRefBillDate = value;
                FireProperyChanged("BRefBillDate");
            }
        }

        public string InstrumentType
        {
            get
            {
                return instrumentType;
            }
            set
            {
                instrumentType = value;
                FireProperyChanged("InstrumentType");
            }
        }

        public string InstrumentNo
        {
            get
            {
                return instrumentNo;
            }
            set
            {
                instrumentNo = value;
                FireProperyChanged("InstrumentNo");
            }
        }

        public string InstrumentDetails
        {
            get
            {
                return instrumentDetails;
            }
            set
            {
                instrumentDetails = value;
                FireProperyChanged("InstrumentDetails");
            }
        }

        public string InstrumentDate
        {
            get
            {
                return instrumentDate;
            }
            set
            {
                instrumentDate = value;
                FireProperyChanged("InstrumentDate");
            }
        }

        public string Transaction
        {
            get
            {
                return transaction;
            }
            set
            {
                transaction = value;
                FireProperyChanged("Transaction");
            }
        }

        public string QtyDiscParty
        {
            get
            {
                return qtyDiscParty;
            }
            set
            {
                qtyDiscParty = value;
                FireProperyChanged("QtyDiscParty");
            }
        }

        public string MouQtrlyParty
        {
            get
            {
                return mouQtrlyParty;
            }
            set
            {
                mouQtrlyParty = value;
                FireProperyChanged("MouQtrlyParty");
            }
        }

        public string MouYearlyParty
        {
            get
            {
                return mouYearlyParty;
            }
            set
            {
                mouYearlyParty = value;
                FireProperyChanged("MouYearlyParty");
            }
        }

        /// <summary>
        /// The property uses ULB in capitals while its field is ulbParty. The notification string
        /// follows the property.
        /// </summary>
        public string ULBParty
        {
            get
            {
                return ulbParty;
            }
            set
            {
                ulbParty = value;
                FireProperyChanged("ULBParty");
            }
        }

        public string RegionalParty
        {
            get
            {
                return regionalParty;
            }
            set
            {
                regionalParty = value;
                FireProperyChanged("RegionalParty");
            }
        }

        public string SpecialParty
        {
            get
            {
                return specialParty;
            }
            set
            {
                specialParty = value;
                FireProperyChanged("SpecialParty");
            }
        }

        public string MonthlyParty
        {
            get
            {
                return monthlyParty;
            }
            set
            {
                monthlyParty = value;
                FireProperyChanged("MonthlyParty");
            }
        }

        public string QuaterlyParty
        {
            get
            {
                return quaterlyParty;
            }
            set
            {
                quaterlyParty = value;
                FireProperyChanged("QuaterlyParty");
            }
        }

        public string YearlyParty
        {
            get
            {
                return yearlyParty;
            }
            set
            {
                yearlyParty = value;
                FireProperyChanged("YearlyParty");
            }
        }

        public string LoyaltyBonusParty
        {
            get
            {
                return loyaltyBonusParty;
            }
            set
            {
                loyaltyBonusParty = value;
                FireProperyChanged("LoyaltyBonusParty");
            }
        }

        public string AddTradeParty
        {
            get
            {
                return addTradeParty;
            }
            set
            {
                addTradeParty = value;
                FireProperyChanged("AddTradeParty");
            }
        }

        public string OtherParty
        {
            get
            {
                return otherParty;
            }
            set
            {
                otherParty = value;
                FireProperyChanged("OtherParty");
            }
        }



        /// <summary>
        /// Only the stored value changes here. BalOtherDisc and OtherDisc are not recalculated when
        /// this is set.
        /// </summary>
        public decimal InvOtherDisc
        {
            get
            {
                return invOtherDisc;
            }
            set
            {
                invOtherDisc = value;
                FireProperyChanged("InvOtherDisc");
            }
        }

        /// <summary>
        /// Setting RecOtherDisc raises only "RecOtherDisc". A view showing BalOtherDisc gets no
        /// signal and keeps its previous value.
        /// </summary>
        public decimal RecOtherDisc
        {
            get
            {
                return recOtherDisc;
            }
            set
            {
                recOtherDisc = value;
                FireProperyChanged("RecOtherDisc");
            }
        }

        public decimal BalOtherDisc
        {
            get
            {
                return balOtherDisc;
            }
            set
            {
                balOtherDisc = value;
                FireProperyChanged("BalOtherDisc");
            }
        }

        public decimal OtherDisc
        {
            get
            {
                return otherDisc;
            }
            set
            {
                otherDisc = value;
                FireProperyChanged("OtherDisc");
            }
        }

        public decimal InvAddTradeDisc
        {
            get
            {
                return invAddTradeDisc;
            }
            set
            {
                invAddTradeDisc = value;
                FireProperyChanged("InvAddTradeDisc");
            }
        }

        public decimal RecAddTradeDisc
        {
            get
            {
                return recAddTradeDisc;
            }
            set
            {
                recAddTradeDisc = value;
                FireProperyChanged("RecAddTradeDisc");
            }
        }

        public decimal BalAddTradeDisc
        {
            get
            {
                return balAddTradeDisc;
            }
            set
            {
                balAddTradeDisc = value;
                FireProperyChanged("BalAddTradeDisc");
            }
        }

        public decimal AddTradeDisc
        {
            get
            {
                return addTradeDisc;
            }
            set
            {
                addTradeDisc = value;
                FireProperyChanged("AddTradeDisc");
            }
        }

        public decimal InvLoyaltyBonus
        {
            get
            {
                return invLoyaltyBonus;
            }
            set
            {
                invLoyaltyBonus = value;
                FireProperyChanged("InvLoyaltyBonus");
            }
        }

        public decimal RecLoyaltyBonus
        {
            get
            {
                return recLoyaltyBonus;
            }
            set
            {
                recLoyaltyBonus = value;
                FireProperyChanged("RecLoyaltyBonus");
            }
        }

        public decimal BalLoyaltyBonus
        {
            get
            {
                return balLoyaltyBonus;
            }
            set
            {
                balLoyaltyBonus = value;
                FireProperyChanged("BalLoyaltyBonus");
            }
        }

        public decimal LoyaltyBonus
        {
            get
            {
                return loyaltyBonus;
            }
            set
            {
                loyaltyBonus = value;
                FireProperyChanged("LoyaltyBonus");
            }
        }

        public decimal InvYearlyDisc
        {
            get
            {
                return invYearlyDisc;
            }
            set
            {
                invYearlyDisc = value;
                FireProperyChanged("InvYearlyDisc");
            }
        }

        public decimal RecYearlyDisc
        {
            get
            {
                return recYearlyDisc;
            }
            set
            {
                recYearlyDisc = value;
                FireProperyChanged("RecYearlyDisc");
            }
        }

        public decimal BalYearlyDisc
        {
            get
            {
                return balYearlyDisc;
            }
            set
            {
                balYearlyDisc = value;
                FireProperyChanged("BalYearlyDisc");
            }
        }

        public decimal YearlyDisc
        {
            get
            {
                return yearlyDisc;
            }
            set
            {
                yearlyDisc = value;
                FireProperyChanged("YearlyDisc");
            }
        }

        public decimal InvQuaterlyDisc
        {
            get
            {
                return invQuaterlyDisc;
            }
            set
            {
                invQuaterlyDisc = value;
                FireProperyChanged("InvQuaterlyDisc");
            }
        }

        public decimal RecQuaterlyDisc
        {
            get
            {
                return recQuaterlyDisc;
            }
            set
            {
                recQuaterlyDisc = value;
                FireProperyChanged("RecQuaterlyDisc");
            }
        }

        public decimal BalQuaterlyDisc
        {
            get
            {
                return balQuaterlyDisc;
            }
            set
            {
                balQuaterlyDisc = value;
                FireProperyChanged("BalQuaterlyDisc");
            }
        }

        public decimal QuaterlyDisc
        {
            get
            {
                return quaterlyDisc;
            }
            set
            {
                quaterlyDisc = value;
                FireProperyChanged("QuaterlyDisc");
            }
        }

        public decimal InvMonthlyDisc
        {
            get
            {
                return invMonthlyDisc;
            }
            set
            {
                invMonthlyDisc = value;
                FireProperyChanged("InvMonthlyDisc");
            }
        }

        public decimal RecMonthlyDisc
        {
            get
            {
                return recMonthlyDisc;
            }
            set
            {
                recMonthlyDisc = value;
                FireProperyChanged("RecMonthlyDisc");
            }
        }

        public decimal BalMonthlyDisc
        {
            get
            {
                return balMonthlyDisc;
            }
            set
            {
                balMonthlyDisc = value;
                FireProperyChanged("BalMonthlyDisc");
            }
        }

        public decimal MonthlyDisc
        {
            get
            {
                return monthlyDisc;
            }
            set
            {
                monthlyDisc = value;
                FireProperyChanged("MonthlyDisc");
            }
        }

        public decimal InvSpecialDisc
        {
            get
            {
                return invSpecialDisc;
            }
            set
            {
                invSpecialDisc = value;
                FireProperyChanged("InvSpecialDisc");
            }
        }

        public decimal RecSpecialDisc
        {
            get
            {
                return recSpecialDisc;
            }
            set
            {
                recSpecialDisc = value;
                FireProperyChanged("RecSpecialDisc");
            }
        }

        public decimal BalSpecialDisc
        {
            get
            {
                return balSpecialDisc;
            }
            set
            {
                balSpecialDisc = value;
                FireProperyChanged("BalSpecialDisc");
            }
        }

        public decimal SpecialDisc
        {
            get
            {
                return specialDisc;
            }
            set
            {
                specialDisc = value;
                FireProperyChanged("SpecialDisc");
            }
        }

        public decimal InvRegionalDisc
        {
            get
            {
                return invRegionalDisc;
            }
            set
            {
                invRegionalDisc = value;
                FireProperyChanged("InvRegionalDisc");
            }
        }

        public decimal RecRegionalDisc
        {
            get
            {
                return recRegionalDisc;
            }
            set
            {
                recRegionalDisc = value;
                FireProperyChanged("RecRegionalDisc");
            }
        }

        public decimal BalRegionalDisc
        {
            get
            {
                return balRegionalDisc;
            }
            set
            {
                balRegionalDisc = value;
                FireProperyChanged("BalRegionalDisc");
            }
        }

        public decimal RegionalDisc
        {
            get
            {
                return regionalDisc;
            }
            set
            {
                regionalDisc = value;
                FireProperyChanged("RegionalDisc");
            }
        }

        public decimal InvULBDisc
        {
            get
            {
                return invUlbDisc;
            }
            set
            {
                invUlbDisc = value;
                // The string passed here is "InvULBDisc", with the property's capitals rather than
                // the field's Ulb. It has to follow the property name if either name changes.
                FireProperyChanged("InvULBDisc");
            }
        }

        public decimal RecULBDisc
        {
            get
            {
                return recUlbDisc;
            }
            set
            {
                recUlbDisc = value;
                FireProperyChanged("RecULBDisc");
            }
        }

        public decimal BalULBDisc
        {
            get
            {
                return balUlbDisc;
            }
            set
            {
                balUlbDisc = value;
                FireProperyChanged("BalULBDisc");
            }
        }

        public decimal ULBDisc
        {
            get
            {
                return ulbDisc;
            }
            set
            {
                ulbDisc = value;
                FireProperyChanged("ULBDisc");
            }
        }

        public decimal InvMouYearlyDisc
        {
            get
            {
                return invMouYearlyDisc;
            }
            set
            {
                invMouYearlyDisc = value;
                FireProperyChanged("InvMouYearlyDisc");
            }
        }

        public decimal RecMouYearlyDisc
        {
            get
            {
                return recMouYearlyDisc;
            }
            set
            {
                recMouYearlyDisc = value;
                FireProperyChanged("RecMouYearlyDisc");
            }
        }

        public decimal BalMouYearlyDisc
        {
            get
            {
                return balMouYearlyDisc;
            }
            set
            {
                balMouYearlyDisc = value;
                FireProperyChanged("BalMouYearlyDisc");
            }
        }

        public decimal MouYearlyDisc
        {
            get
            {
                return mouYearlyDisc;
            }
            set
            {
                mouYearlyDisc = value;
                FireProperyChanged("MouYearlyDisc");
            }
        }

        public decimal InvMouQtrlyDisc
        {
            get
            {
                return invMouQtrlyDisc;
            }
            set
            {
                invMouQtrlyDisc = value;
                FireProperyChanged("InvMouQtrlyDisc");
            }
        }

        public decimal RecMouQtrlyDisc
        {
            get
            {
                return recMouQtrlyDisc;
            }
            set
            {
                recMouQtrlyDisc = value;
                FireProperyChanged("RecMouQtrlyDisc");
            }
        }

        public decimal BalMouQtrlyDisc
        {
            get
            {
                return balMouQtrlyDisc;
            }
            set
            {
                balMouQtrlyDisc = value;
                FireProperyChanged("BalMouQtrlyDisc");
            }
        }

        public decimal MouQtrlyDisc
        {
            get
            {
                return mouQtrlyDisc;
            }
            set
            {
                mouQtrlyDisc = value;
                FireProperyChanged("MouQtrlyDisc");
            }
        }

        /// <summary>
        /// InvQtyDisc, like the other Inv, Rec and Bal values, accepts any decimal, including
        /// negatives and values larger than QtyDisc. No setter compares the members of a group.
        /// </summary>
        public decimal InvQtyDisc
        {
            get
            {
                return invQtyDisc;
            }
            set
            {
                invQtyDisc = value;
                FireProperyChanged("InvQtyDisc");
            }
        }

        public decimal RecQtyDisc
        {
            get
            {
                return recQtyDisc;
            }
            set
            {
                recQtyDisc = value;
                FireProperyChanged("RecQtyDisc");
            }
        }

        public decimal BalQtyDisc
        {
            get
            {
                return balQtyDisc;
            }
            set
            {
                balQtyDisc = value;
                FireProperyChanged("BalQtyDisc");
            }
        }

        public decimal QtyDisc
        {
            get
            {
                return qtyDisc;
            }
            set
            {
                qtyDisc = value;
                FireProperyChanged("QtyDisc");
            }
        }

        /// <summary>
        /// Freight has no InCC form, unlike Gross, Disc, VAT and Net, so only one value is held per
        /// row.
        /// </summary>
        public decimal Freight
        {
            get
            {
                return freight;
            }
            set
            {
                freight = value;
                FireProperyChanged("Freight");
            }
        }

        /// <summary>
        /// A stored figure, not an average computed from Qty, Gross or Net in this class.
        /// </summary>
        public decimal AvgPrice
        {
            get
            {
                return avgPrice;
            }
            set
            {
                avgPrice = value;
                FireProperyChanged("AvgPrice");
            }
        }

        /// <summary>
        /// Not calculated from Net and Cenvat here. Setting either of those leaves this value as it
        /// was.
        /// </summary>
        public decimal NetOfCenvat
        {
            get
            {
                return netOfCenvat;
            }
            set
            {
                netOfCenvat = value;
                FireProperyChanged("NetOfCenvat");
            }
        }

        /// <summary>
        /// Setting Cenvat raises only "Cenvat". NetOfCenvat gets no notification and keeps its
        /// value.
        /// </summary>
        public decimal Cenvat
        {
            get
            {
                return cenvat;
            }
            set
            {
                cenvat = value;
                FireProperyChanged("Cenvat");
            }
        }

        /// <summary>
        /// PVNo raises "PVNo" on each assignment. It is not checked against VoucherNo, which is a
        /// separate string that raises no change.
        /// </summary>
        public string PVNo
        {
            get
            {
                return pvNo;
            }
            set
            {
                pvNo = value;
                FireProperyChanged("PVNo");
            }
        }
        public string PVDate
        {
            get
            {
                return pvDate;
            }
            set
            {
                pvDate = value;
                FireProperyChanged("PVDate");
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
                FireProperyChanged("ProductGroup");
            }
        }
        /// <summary>
        /// Input and Output are independent stored quantities. The class neither calculates nor
        /// requires any yield or difference between them.
        /// </summary>
        public decimal Input
        {
            get
            {
                return input;
            }
            set
            {
                input = value;
                FireProperyChanged("Input");
            }
        }
        /// <summary>
        /// Output raises only "Output". Assigning it neither updates nor notifies Input.
        /// </summary>
        public decimal Output
        {
            get
            {
                return output;
            }
            set
            {
                output = value;
                FireProperyChanged("Output");
            }
        }
        /// <summary>
        /// Total, Landed, Credits and NoMV are each stored as assigned. None of them is summed from
        /// other fields in this class.
        /// </summary>
        public decimal Total
        {
            get
            {
                return total;
            }
            set
            {
                total = value;
                FireProperyChanged("Total");
            }
        }
        /// <summary>
        /// Landed raises only its own name, so a view showing Total or Freight gets no signal when
        /// Landed changes.
        /// </summary>
        public decimal Landed
        {
            get
            {
                return landed;
            }
            set
            {
                landed = value;
                FireProperyChanged("Landed");
            }
        }
        public decimal Credits
        {
            get
            {
                return credits;
            }
            set
            {
                credits = value;
                FireProperyChanged("Credits");
            }
        }
        /// <summary>
        /// NoMV is stored and raised as assigned, and nothing else in the record reads it.
        /// </summary>
        public decimal NoMV
        {
            get
            {
                return noMV;
            }
            set
            {
                noMV = value;
                FireProperyChanged("NoMV");
            }
        }
        /// <summary>
        /// Not derived from any weight or amount here, so it keeps its last assigned value even
        /// when Qty or Net change.
        /// </summary>
        public decimal CostPerKg
        {
            get
            {
                return costPerKg;
            }
            set
            {
                costPerKg = value;
                FireProperyChanged("CostPerKg");
            }
        }
        /// <summary>
        /// The TC amounts and their InCC forms are separate values. TCTotalCharges is not summed
        /// from TCCharges, TCDeductions or the TC taxes in this class.
        /// </summary>
        public decimal TCServiceTax
        {
            get
            {
                return tcServiceTax;
            }
            set
            {
                tcServiceTax = value;
                FireProperyChanged("TCServiceTax");
            }
        }
        public decimal TCServiceTaxInCC
        {
            get
            {
                return tcServiceTaxInCC;
            }
            set
            {
                tcServiceTaxInCC = value;
                FireProperyChanged("TCServiceTaxInCC");
            }
        }
        /// <summary>
        /// TCCST is held apart from CST, and setting either one leaves the other unchanged.
        /// </summary>
        public decimal TCCST
        {
            get
            {
                return tcCST;
            }
            set
            {
                tcCST = value;
                FireProperyChanged("TCCST");
            }
        }
        /// <summary>
        /// TCVAT is held apart from VAT, and its InCC form TCVATInCC is set separately.
        /// </summary>
        public decimal TCVAT
        {
            get
            {
                return tcVAT;
            }
            set
            {
                tcVAT = value;
                FireProperyChanged("TCVAT");
            }
        }
        /// <summary>
        /// TCCharges raises only its own name when set, so a view bound to TCTotalCharges is not
        /// refreshed by changes here.
        /// </summary>
        public decimal TCCharges
        {
            get
            {
                return tcCharges;
            }
            set
            {
                tcCharges = value;
                FireProperyChanged("TCCharges");
            }
        }
        public decimal TCDeductions
        {
            get
            {
                return tcDeductions;
            }
            set
            {
                tcDeductions = value;
                FireProperyChanged("TCDeductions");
            }
        }
        public decimal TCEdCess
        {
            get
            {
                return tcEdCess;
            }
            set
            {
                tcEdCess = value;
                FireProperyChanged("TCEdCess");
            }
        }
        public decimal TCEdCessInCC
        {
            get
            {
                return tcEdCessInCC;
            }
            set
            {
                tcEdCessInCC = value;
                FireProperyChanged("TCEdCessInCC");
            }
        }
        public decimal TCSHEdCessInCC
        {
            get
            {
                return tcSHEdCessInCC;
            }
            set
            {
                tcSHEdCessInCC = value;
                FireProperyChanged("TCSHEdCessInCC");
            }
        }
        public decimal TCSHEdCess
        {
            get
            {
                return tcSHEdCess;
            }
            set
            {
                tcSHEdCess = value;
                FireProperyChanged("TCSHEdCess");
            }
        }
        public decimal TCCSTInCC
        {
            get
            {
                return tcCSTInCC;
            }
            set
            {
                tcCSTInCC = value;
                FireProperyChanged("TCCSTInCC");
            }
        }
        public decimal TCVATInCC
        {
            get
            {
                return tcVATInCC;
            }
            set
            {
                tcVATInCC = value;
                FireProperyChanged("TCVATInCC");
            }
        }
        /// <summary>
        /// Stored as assigned. Changing any single TC charge or tax does not update this total or
        /// raise a change for it.
        /// </summary>
        public decimal TCTotalCharges
        {
            get
            {
                return tcTotalCharges;
            }
            set
            {
                tcTotalCharges = value;
                FireProperyChanged("TCTotalCharges");
            }
        }
        /// <summary>
        /// ServiceTax and ServiceTaxInCC are separate values, and assigning one leaves the other as
        /// it was.
        /// </summary>
        public decimal ServiceTax
        {
            get
            {
                return serviceTax;
            }
            set
            {
                serviceTax = value;
                FireProperyChanged("ServiceTax");
            }
        }
        public decimal ServiceTaxInCC
        {
            get
            {
                return serviceTaxInCC;
            }
            set
            {
                serviceTaxInCC = value;
                FireProperyChanged("ServiceTaxInCC");
            }
        }
        public string Formula1
        {
            get
            {
                return formula1;
            }
            set
            {
                formula1 = value;
                FireProperyChanged("Formula1");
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
                FireProperyChanged("Formula2");
            }
        }
        /// <summary>
        /// EnquiryDate is text, stored and raised as given with no parsing.
        /// </summary>
        public string EnquiryDate
        {
            get
            {
                return enquiryDate;
            }
            set
            {
                enquiryDate = value;
                FireProperyChanged("EnquiryDate");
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
                FireProperyChanged("Formula3");
            }
        }
        public string EnquiryNo
        {
            get
            {
                return enquiryNo;
            }
            set
            {
                enquiryNo = value;
                FireProperyChanged("EnquiryNo");
            }
        }
        public string PartyDeliveryDate
        {
            get
            {
                return partyDeliveryDate;
            }
            set
            {
                partyDeliveryDate = value;
                FireProperyChanged("PartyDeliveryDate");
            }
        }
        /// <summary>
        /// A thickness of zero or less is stored as given, because no setter here checks range.
        /// </summary>
        public decimal Thickness
        {
            get
            {
                return thickness;
            }
            set
            {
                thickness = value;
                FireProperyChanged("Thickness");
            }
        }
        public decimal Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
                FireProperyChanged("Width");
            }
        }

        public string DeliveryDate
        {
            get
            {
                return deliveryDate;
            }
            set
            {
                deliveryDate = value;
                FireProperyChanged("DeliveryDate");
            }
        }
        public string Grade
        {
            get
            {
                return grade;
            }
            set
            {
                grade = value;
                FireProperyChanged("Grade");
            }
        }

        /// <summary>
        /// Like the other InCC values, this is stored as given and is never converted from EDM or
        /// its rate.
        /// </summary>
        public decimal EDMInCC
        {
            get
            {
                return edmInCC;
            }
            set
            {
                edmInCC = value;
                FireProperyChanged("EDMInCC");
            }
        }
        public decimal CustomsDutyInCC
        {
            get
            {
                // Returns customDutyInCC, whose name lacks the s in the property name. This getter
                // and its setter are the only link between the two spellings.
                return customDutyInCC;
            }
            set
            {
                customDutyInCC = value;
                FireProperyChanged("CustomsDutyInCC");
            }
        }
        public decimal BEDInCC
        {
            get
            {
                return bedInCC;
            }
            set
            {
                bedInCC = value;
                FireProperyChanged("BEDInCC");
            }
        }
        public decimal AddlDutyInCC
        {
            get
            {
                return addlDutyInCC;
            }
            set
            {
                addlDutyInCC = value;
                FireProperyChanged("AddlDutyInCC");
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
                FireProperyChanged("CSTInCC");
            }
        }
        public decimal TotalTaxesInCC
        {
            get
            {
                return totalTaxesInCC;
            }
            set
            {
                totalTaxesInCC = value;
                FireProperyChanged("TotalTaxesInCC");
            }
        }
        public decimal TotalExciseInCC
        {
            get
            {
                return totalExciseInCC;
            }
            set
            {
                totalExciseInCC = value;
                FireProperyChanged("TotalExciseInCC");
            }
        }

        public decimal TotalDiscInCC
        {
            get
            {
                return totalDiscInCC;
            }
            set
            {
                totalDiscInCC = value;
                FireProperyChanged("TotalDiscInCC");
            }
        }
        public decimal AddlDiscInCC
        {
            get
            {
                return addlDiscInCC;
            }
            set
            {
                addlDiscInCC = value;
                FireProperyChanged("AddlDiscInCC");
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
                FireProperyChanged("EdCessInCC");
            }
        }
        public decimal SHEdCessInCC
        {
            get
            {
                return shEDCessInCC;
            }
            set
            {
                shEDCessInCC = value;
                FireProperyChanged("SHEdCessInCC");
            }
        }

        /// <summary>
        /// With GrossInCC 8000.00 and ExchangeRate 80, Gross is not set to 100.00 here. Likewise,
        /// with Gross 100.00, GrossInCC is not set to 8000.00. Each value is read back as assigned.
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
                FireProperyChanged("GrossInCC");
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
                FireProperyChanged("DiscInCC");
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
                FireProperyChanged("VATInCC");
            }
        }

        /// <summary>
        /// Setting NetInCC raises only "NetInCC". Net is not recalculated or notified.
        /// </summary>
        public decimal NetInCC
        {
            get
            {
                return netInCC;
            }
            set
            {
                netInCC = value;
                FireProperyChanged("NetInCC");
            }
        }
        /// <summary>
        /// This setter raises no PropertyChanged. A bound view shows a new Party value only when it
        /// reads the property again, for example when the whole list or row is refreshed.
        /// </summary>
        public string Party
        {
            get
            {
                return party;
            }
            set
            {
                // Because nothing is raised, assigning Party from a background thread runs no
                // handler on that thread, unlike the setters that notify.
                party = value;
            }
        }
        /// <summary>
        /// The value is computed from FromDate on every read, so it is never stale. However,
        /// setting FromDate raises a change only for "FromDate", not for this name, so a view bound
        /// only to this string is not told about the update. Month and day are zero-padded, so the
        /// result is always ten characters with literal hyphens. The current culture still supplies
        /// the calendar used for the year, month and day.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                // The hyphens are literal in a custom format, whereas "/" would be replaced by the
                // current culture's date separator. This string therefore keeps the same
                // separators under any culture.
                return FromDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Works the same way as FromDateAsyyyyMMdd, but for ToDate. Setting ToDate raises a change
        /// only for "ToDate", not for this property.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                // ToString formats the stored DateTime without converting time zones, so a UTC
                // value and a local value are each printed as their own calendar day.
                return ToDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// No check keeps ToDate on or after FromDate. A reversed range is stored exactly as given.
        /// </summary>
        public DateTime ToDate
        {
            get
            {
                return toDate;
            }
            set
            {
                // No rounding to midnight happens here, so an end value set with a time of day
                // keeps that time for any caller that compares against ToDate directly.
                toDate = value;
                FireProperyChanged("ToDate");
            }
        }
        /// <summary>
        /// Assigning this raises "FromDate" only. FromDateAsyyyyMMdd picks up the new value on its
        /// next read.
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
                FireProperyChanged("FromDate");
            }
        }
        /// <summary>
        /// An auto-property that raises no change notification. Its value starts at 0 until a
        /// caller assigns one.
        /// </summary>
        public int RNo
        {
            get;
            // Because RNo has no explicit field or setter body, adding change notification to it
            // would mean replacing the auto-property with a field and a full setter.
            set;
        }
        /// <summary>
        /// PendingQty raises only its own name, so a view showing RaisedQty or Qty is not told when
        /// it changes.
        /// </summary>
        public decimal PendingQty
        {
            get
            {
                return pendingQty;
            }
            set
            {
                pendingQty = value;
                FireProperyChanged("PendingQty");
            }
        }
        /// <summary>
        /// Setting RaisedQty neither changes PendingQty nor raises a change for it.
        /// </summary>
        public decimal RaisedQty
        {
            get
            {
                return raisedQty;
            }
            set
            {
                raisedQty = value;
                FireProperyChanged("RaisedQty");
            }
        }

        /// <summary>
        /// Location, the bins, the LR fields and the logistics names below all store values without
        /// raising PropertyChanged, so bound views do not see changes to them as they happen.
        /// </summary>
        public string Location
        {
            get
            {
                return location;
            }
            set
            {
                // The value is stored with no trim, no null check and no notification.
                location = value;
            }
        }
        /// <summary>
        /// AcceptedQty, RejectedQty, PendingQty and RaisedQty are stored independently. The class
        /// does not require them to add up to Qty or to one another.
        /// </summary>
        public decimal AcceptedQty
        {
            get
            {
                return acceptedQty;
            }
            set
            {
                acceptedQty = value;
                FireProperyChanged("AcceptedQty");
            }
        }
        /// <summary>
        /// RejectedQty raises its own name only. AcceptedQty is not reduced to balance it.
        /// </summary>
        public decimal RejectedQty
        {
            get
            {
                return rejectedQty;
            }
            set
            {
                rejectedQty = value;
                FireProperyChanged("RejectedQty");
            }
        }
        /// <summary>
        /// RejectedBin is not required when RejectedQty is non-zero. The two are stored without any
        /// check between them.
        /// </summary>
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
        public decimal LCPU
        {
            get
            {
                return lCPU;
            }
            set
            {
                lCPU = value;
                FireProperyChanged("LCPU");
            }
        }
        public decimal LC
        {
            get
            {
                return lC;
            }
            set
            {
                lC = value;
                FireProperyChanged("LC");
            }
        }
        public decimal LWC
        {
            get
            {
                return lWC;
            }
            set
            {
                lWC = value;
                FireProperyChanged("LWC");
            }
        }
        public decimal LWAC
        {
            get
            {
                return lWAC;
            }
            set
            {
                lWAC = value;
                FireProperyChanged("LWAC");
            }
        }
        /// <summary>
        /// LRDate is a string, so LRNo and LRDate can be set in either order, and neither is
        /// checked against the other.
        /// </summary>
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
        /// <summary>
        /// This setter raises a change, but the InCC amounts are not multiplied or divided by it
        /// anywhere in this class. ExchangeRateType and Currency beside it raise no change at all.
        /// </summary>
        public decimal ExchangeRate
        {
            get
            {
                return exchangeRate;
            }
            set
            {
                // The stored rate is raised under "ExchangeRate" only. No InCC property is raised
                // with it, so views showing InCC amounts do not refresh here.
                exchangeRate = value;
                FireProperyChanged("ExchangeRate");
            }
        }
        /// <summary>
        /// ExchangeRateType is text and is not used to choose or adjust ExchangeRate in this class.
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

        /// <summary>
        /// Setting Currency raises nothing, so a view that shows both Currency and ExchangeRate may
        /// refresh the rate but not the currency name.
        /// </summary>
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
        /// <summary>
        /// Setting MRP raises no change notification, unlike Rate's neighbours Gross and Net, which
        /// do.
        /// </summary>
        public decimal MRP
        {
            get
            {
                return mRP;
            }
            set
            {
                // MRP is not compared with Rate, so a Rate above MRP is stored without complaint.
                mRP = value;
            }
        }
        /// <summary>
        /// QtyInBase is not calculated from Qty and CF here. A caller that changes Qty or CF must
        /// set QtyInBase itself if the two are meant to agree.
        /// </summary>
        public decimal QtyInBase
        {
            get
            {
                return qtyInBase;
            }
            set
            {
                // Assigning QtyInBase does not set Qty or CF. A caller changing the base quantity
                // must update those itself if they are meant to match.
                qtyInBase = value;
                FireProperyChanged("QtyInBase");
            }
        }
        /// <summary>
        /// CF raises no change, so a bound view keeps showing its old value until it reads the
        /// property again. QtyInBase is not updated when CF is assigned.
        /// </summary>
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
        /// Unit is plain text and is not read together with CF or QtyInBase anywhere in this class.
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
        /// VoucherType, PriceList, TaxClass, DueDate and the reference bill fields are display
        /// strings. They are not parsed or checked, and they raise no change notification.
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
        /// <summary>
        /// Not summed from the individual taxes here. It changes only when it is assigned directly.
        /// </summary>
        public decimal TotalTaxes
        {
            get
            {
                return totalTaxes;
            }
            set
            {
                totalTaxes = value;
                FireProperyChanged("TotalTaxes");
            }
        }
        /// <summary>
        /// CST raises only "CST". TotalTaxes and CSTInCC are neither recomputed nor notified.
        /// </summary>
        public decimal CST
        {
            get
            {
                return cST;
            }
            set
            {
                cST = value;
                FireProperyChanged("CST");
            }
        }
        /// <summary>
        /// The rate setters raise no PropertyChanged, while the matching amount setters do. A form
        /// bound to a rate shows a new rate only when it reads the row again. The amount is never
        /// recomputed from the rate in this class.
        /// </summary>
        public decimal CSTRate
        {
            get
            {
                return cSTRate;
            }
            set
            {
                cSTRate = value;
            }
        }
        public decimal TotalExcise
        {
            get
            {
                return totalExcise;
            }
            set
            {
                totalExcise = value;
                FireProperyChanged("TotalExcise");
            }
        }
        /// <summary>
        /// AddlDuty raises only "AddlDuty". TotalExcise is not updated, so a row can show a duty
        /// that its excise total does not include.
        /// </summary>
        public decimal AddlDuty
        {
            get
            {
                return addlDuty;
            }
            set
            {
                addlDuty = value;
                FireProperyChanged("AddlDuty");
            }
        }
        public decimal AddlDutyRate
        {
            get
            {
                return addlDutyRate;
            }
            set
            {
                addlDutyRate = value;
            }
        }
        public decimal SHEdCess
        {
            get
            {
                return sHEdCess;
            }
            set
            {
                sHEdCess = value;
                FireProperyChanged("SHEdCess");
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
            get
            {
                return edCess;
            }
            set
            {
                edCess = value;
                FireProperyChanged("EdCess");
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
        /// <summary>
        /// With BEDRate 10 and AVForED 1000.00, BED is not set to 100.00 here. It keeps whatever
        /// value was last assigned.
        /// </summary>
        public decimal BED
        {
            get
            {
                return bED;
            }
            set
            {
                bED = value;
                FireProperyChanged("BED");
            }
        }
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
        public decimal AVForED
        {
            get
            {
                return aVForED;
            }
            set
            {
                aVForED = value;
                FireProperyChanged("AVForED");
            }
        }
        /// <summary>
        /// CustomsDuty raises only its own name. CustomsDutyInCC and TotalTaxes are neither updated
        /// nor notified.
        /// </summary>
        public decimal CustomsDuty
        {
            get
            {
                return customsDuty;
            }
            set
            {
                customsDuty = value;
                FireProperyChanged("CustomsDuty");
            }
        }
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
        public decimal AssVal
        {
            get
            {
                return assVal;
            }
            set
            {
                assVal = value;
                FireProperyChanged("AssVal");
            }
        }
        /// <summary>
        /// GMD is stored and raised as assigned, and no other member here reads it.
        /// </summary>
        public decimal GMD
        {
            get
            {
                return gMD;
            }
            set
            {
                gMD = value;
                FireProperyChanged("GMD");
            }
        }
        /// <summary>
        /// Setting a single discount such as Disc or AddlDisc raises no change for TotalDisc. A
        /// bound total refreshes only when TotalDisc itself is assigned.
        /// </summary>
        public decimal TotalDisc
        {
            get
            {
                return totalDisc;
            }
            set
            {
                totalDisc = value;
                FireProperyChanged("TotalDisc");
            }
        }
        public decimal AddlDisc
        {
            get
            {
                return addlDisc;
            }
            set
            {
                addlDisc = value;
                FireProperyChanged("AddlDisc");
            }
        }
        public decimal AddlDiscRate
        {
            get
            {
                return addlDiscRate;
            }
            set
            {
                addlDiscRate = value;
            }
        }
        /// <summary>
        /// EDM and EDMInCC are independent. Assigning EDM leaves EDMInCC unchanged and raises
        /// nothing for it.
        /// </summary>
        public decimal EDM
        {
            get
            {
                return eDM;
            }
            set
            {
                eDM = value;
                FireProperyChanged("EDM");
            }
        }
        public decimal EDMRate
        {
            get
            {
                return eDMRate;
            }
            set
            {
                eDMRate = value;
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
        /// Net is not worked out from Gross, Disc and VAT here. For example, with Gross 100.00,
        /// Disc 10.00 and VAT 9.00, Net stays at whatever value was last assigned until a caller
        /// sets it.
        /// </summary>
        public decimal Net
        {
            get
            {
                return net;
            }
            set
            {
                net = value;
                FireProperyChanged("Net");
            }
        }
        /// <summary>
        /// With Gross 100.00 and VATRate 12, VAT is not set to 12.00; it stays at its last assigned
        /// value. Setting VAT raises only "VAT", not "Net".
        /// </summary>
        public decimal VAT
        {
            get
            {
                return vAT;
            }
            set
            {
                vAT = value;
                FireProperyChanged("VAT");
            }
        }
        /// <summary>
        /// Assigning a rate leaves VAT as it was. Rate and amount stay consistent only if the
        /// caller sets both.
        /// </summary>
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
        /// Disc raises only its own name. Neither Net nor TotalDisc receives a notification when it
        /// changes.
        /// </summary>
        public decimal Disc
        {
            get
            {
                return disc;
            }
            set
            {
                disc = value;
                FireProperyChanged("Disc");
            }
        }
        /// <summary>
        /// Only the rate is stored. Disc is not derived from it and Gross.
        /// </summary>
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
        /// Gross is not calculated from Qty and Rate. With Qty 5 and Rate 20.00, Gross stays at its
        /// last assigned value rather than becoming 100.00.
        /// </summary>
        public decimal Gross
        {
            get
            {
                return gross;
            }
            set
            {
                gross = value;
                FireProperyChanged("Gross");
            }
        }
        /// <summary>
        /// The unit price raises no change notification, and assigning it does not update Gross.
        /// </summary>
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
        /// Assigning Qty raises only "Qty". Gross, QtyInBase and the accepted and rejected
        /// quantities are left unchanged.
        /// </summary>
        public decimal Qty
        {
            get
            {
                return qty;
            }
            set
            {
                // Qty accepts zero and negative values. Nothing in this class divides by it, so a
                // zero quantity causes no error here.
                qty = value;
                FireProperyChanged("Qty");
            }
        }
        /// <summary>
        /// FreeQty is a separate stored figure. It is neither added to nor subtracted from Qty in
        /// this class.
        /// </summary>
        public decimal FreeQty
        {
            get
            {
                return freeQty;
            }
            set
            {
                freeQty = value;
                FireProperyChanged("FreeQty");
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
        /// <summary>
        /// Executive is stored as plain text with no notification. It is not looked up or checked
        /// against any list here.
        /// </summary>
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
        /// BranchZone is not derived from Branch. The two strings are set separately, and neither
        /// raises a change.
        /// </summary>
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
        /// The voucher date is kept as a string with no parsing or format check, unlike the
        /// DateTime FromDate and ToDate.
        /// </summary>
        public string Date
        {
            get
            {
                return date;
            }
            set
            {
                // Any string is stored here, including null or text that is not a valid date. Only
                // FromDate and ToDate hold DateTime values.
                date = value;
            }
        }

        /// <summary>
        /// Handlers are called synchronously on whichever thread runs the setter, so assigning a
        /// bound property off the UI thread also runs the binding handlers on that thread.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Central raise point for all property notifications. The name it receives is passed to
        /// handlers exactly as given, with no check that a property of that name exists.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            // The event is null while no handler is subscribed, so this check lets setters run
            // before anything is bound without throwing.
            if (PropertyChanged != null)
            {
                // Under INotifyPropertyChanged, a null or empty name means "all properties
                // changed". Because this check drops such calls, this helper never sends that
                // signal. A full refresh has to come from outside the record.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The sender is this record, so a handler shared across many rows can tell
                    // which row changed by looking at the sender.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
