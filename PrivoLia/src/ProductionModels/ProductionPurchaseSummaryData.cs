/*
 * Keeps the totals shown in the summary area of a production purchase document, and keeps the bill
 * figures that depend on them up to date as they change. Each bound setter stores its value and
 * passes its own name to FirePropertyChanges. That method raises PropertyChanged and, for a few
 * names, recomputes other totals through their setters, so one change can cascade: Net or Charges
 * leads to BillDisc, then BillValue and Roundoff, then AfterTDS and Balance. A login-user option,
 * read at every recalculation, decides whether the bill discount is computed here from
 * BillDiscRate or copied into the view model's body rows. The roundoff mode is chosen by the Name
 * of RoundoffType.
 */
using System;
using System.ComponentModel;
using TalleTor;

namespace PrivoLia.ProductionModels
{
    /// <summary>
    /// Each instance belongs to the ProductionPurchaseViewModel given to the constructor. The
    /// values this class derives itself are BillDisc, BillValue, Roundoff, AfterTDS and Balance,
    /// and it replaces a null RoundoffType. Every other total is only stored and announced.
    /// </summary>
    public class ProductionPurchaseSummaryData : INotifyPropertyChanged
    {
        /// <summary>
        /// Read only when BillDiscRate changes in row-wise mode, to reach _bodyDataSource. It is
        /// not null-checked there, so a null view model throws at that point.
        /// </summary>
        ProductionPurchaseViewModel _viewModel;

        /// <summary>
        /// All fields start at zero, so a formula that runs before every total is set treats the
        /// missing ones as 0. Net, charges and deductions form the base of the bill.
        /// </summary>
        decimal qty = 0, qtyInBase = 0, gross = 0, disc = 0, grossMinusDisc = 0, assVal = 0, st = 0, customsDuty = 0, bED = 0, edCess = 0, shEdCess = 0, addlDuty = 0, vat = 0, cst = 0,
            net = 0,
            charges = 0, deductions = 0;
        /// <summary>
        /// Starts as a new MstType rather than null because RoundoffCalculationUsingRoundoffType
        /// reads RoundoffType.Name without a null check. The RoundoffType branch of
        /// FirePropertyChanges also replaces any null assigned later.
        /// </summary>
        PrivoLia.MstType roundoffType = new PrivoLia.MstType();
        /// <summary>
        /// Of these fields, the calculations read billDiscRate, billDisc, billValue, adjusted,
        /// payments, tdsAmounttoDeduct and afterTDS. The rest change only through their setters.
        /// </summary>
        decimal roundoff = 0, billDiscRate = 0, billDisc = 0, billValue = 0, adjusted = 0, payments = 0, balance = 0, tdsAmounttoDeduct = 0, afterTDS = 0, totalQty = 0, acceptedQty = 0,
            rejectedQty = 0, addlDisc = 0, addlDiscRate = 0, edm = 0, avForED = 0, totalExcise = 0, avForVAT = 0, totalTaxes = 0, lWAC = 0, lWC = 0, landedCost = 0, landedCostPerUnit = 0,
            pendingQty = 0, pvPendingSetOffQty = 0, invQtyDisc = 0, recQtyDisc = 0, qtyDisc = 0, invMouQtrlyDisc = 0, recMouQtrlyDisc = 0, mouQtrlyDisc = 0, invMouYearlyDisc = 0,
            recMouYearlyDisc = 0, mouYearlyDisc = 0, invUlbDisc = 0, recUlbDisc = 0, ulbDisc = 0, invRegionalDisc = 0, recRegionalDisc = 0, regionalDisc = 0, invSpecialDisc = 0,
            recSpecialDisc = 0, specialDisc = 0, invMonthlyDisc = 0, recMonthlyDisc = 0, monthlyDisc = 0, invQuaterlyDisc = 0, recQuaterlyDisc = 0, quaterlyDisc = 0, invYearlyDisc = 0,
            recYearlyDisc = 0, yearlyDisc = 0, invLoyaltyBonus = 0, recLoyaltyBonus = 0, loyaltyBonus = 0, invAddTradeDisc = 0, recAddTradeDisc = 0, addTradeDisc = 0, invOtherDisc = 0,
            recOtherDisc = 0, otherDisc = 0, cenvat = 0, netOfCenvat = 0, avgPrice = 0, freightAmount = 0, totalCSTVAT = 0;
        int rowCount = 0;
        decimal noc = 0;
        /// <summary>
        /// None of these values enters a calculation in this class. OtherCosts matters only because
        /// a change to it triggers the Charges recalculation.
        /// </summary>
        decimal totAddDiscs = 0,
            grossInCC = 0, discInCC = 0, vatInCC = 0, netInCC = 0, gmdInCC = 0, assValInCC = 0, totalDisc = 0, otherCosts = 0, allocatedTaxes = 0, allocatedTaxesInCC = 0,
            allocatedCharges = 0, allocatedChargesInCC = 0, allocatedDeduction = 0, allocatedDeductionInCC = 0, allocatedOtherCost = 0, allocatedOtherCostInCC = 0, totalValue = 0, totalValueInCC = 0,
            landedCostPerUnitInCC = 0;

        /// <summary>
        /// Stores the view model without validation and computes nothing, so every derived figure
        /// stays 0 until some setter fires.
        /// </summary>
        public ProductionPurchaseSummaryData(ProductionPurchaseViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        /// <summary>
        /// Always rounds to the nearest whole unit, with midpoints going away from zero. It ignores
        /// RoundoffType and billDisc. Example: net 100.40, charges 5 and deductions 0 give 105.40,
        /// so BillValue becomes 105 and Roundoff -0.40.
        /// </summary>
        private void GetBillValueValue()
        {
            decimal tempBillValue = net + charges - deductions;

            BillValue = decimal.Round(tempBillValue, 0, MidpointRounding.AwayFromZero);

            // Roundoff is signed: positive when the bill was rounded up, negative when it was
            // rounded down.
            Roundoff = billValue - tempBillValue;
        }

        #region Data bound properties

        /// <summary>
        /// Every bound property below follows this pattern: the setter assigns the field and calls
        /// FirePropertyChanges with the property's own name, and the getter returns the field.
        /// Setting the same value again still raises the event and reruns any recalculation tied to
        /// that name.
        /// </summary>
        public int RowCount
        {
            set
            {
                rowCount = value;
                FirePropertyChanges("RowCount");
            }
            get { return rowCount; }
        }

        public decimal TotAddDiscs
        {
            set
            {
                totAddDiscs = value;
                FirePropertyChanges("TotAddDiscs");
            }
            get { return totAddDiscs; }
        }

        public decimal TotalCSTVAT
        {
            set
            {
                totalCSTVAT = value;
                FirePropertyChanges("TotalCSTVAT");
            }
            get { return totalCSTVAT; }
        }


        public decimal NOC
        {
            set
            {
                noc = value;
                FirePropertyChanges("NOC");
            }
            get { return noc; }
        }

        public decimal FreightAmount
        {
            set
            {
                freightAmount = value;
                FirePropertyChanges("FreightAmount");
            }
            get { return freightAmount; }
        }

        public decimal AvgPrice
        {
            set
            {
                avgPrice = value;
                FirePropertyChanges("AvgPrice");
            }
            get { return avgPrice; }
        }

        public decimal NetOfCenvat
        {
            set
            {
                netOfCenvat = value;
                FirePropertyChanges("NetOfCenvat");
            }
            get { return netOfCenvat; }
        }

        public decimal Cenvat
        {
            set
            {
                cenvat = value;
                FirePropertyChanges("Cenvat");
            }
            get { return cenvat; }
        }

        /// <summary>
        /// The Inv, Rec and plain variant of each discount are separate fields. Nothing in this
        /// class derives one from another, so any relation between them is kept by the code that
        /// sets them.
        /// </summary>
        public decimal InvOtherDisc
        {
            set
            {
                invOtherDisc = value;
                FirePropertyChanges("InvOtherDisc");
            }
            get { return invOtherDisc; }
        }

        public decimal RecOtherDisc
        {
            set
            {
                recOtherDisc = value;
                FirePropertyChanges("RecOtherDisc");
            }
            get { return recOtherDisc; }
        }

        public decimal OtherDisc
        {
            set
            {
                otherDisc = value;
                FirePropertyChanges("OtherDisc");
            }
            get { return otherDisc; }
        }

        public decimal InvAddTradeDisc
        {
            set
            {
                invAddTradeDisc = value;
                FirePropertyChanges("InvAddTradeDisc");
            }
            get { return invAddTradeDisc; }
        }

        public decimal RecAddTradeDisc
        {
            set
            {
                recAddTradeDisc = value;
                FirePropertyChanges("RecAddTradeDisc");
            }
            get { return recAddTradeDisc; }
        }

        public decimal AddTradeDisc
        {
            set
            {
                addTradeDisc = value;
                FirePropertyChanges("AddTradeDisc");
            }
            get { return addTradeDisc; }
        }

        public decimal InvLoyaltyBonus
        {
            set
            {
                invLoyaltyBonus = value;
                FirePropertyChanges("InvLoyaltyBonus");
            }
            get { return invLoyaltyBonus; }
        }

        public decimal RecLoyaltyBonus
        {
            set
            {
                recLoyaltyBonus = value;
                FirePropertyChanges("RecLoyaltyBonus");
            }
            get { return recLoyaltyBonus; }
        }

        public decimal LoyaltyBonus
        {
            set
            {
                loyaltyBonus = value;
                FirePropertyChanges("LoyaltyBonus");
            }
            get { return loyaltyBonus; }
        }

        public decimal InvYearlyDisc
        {
            set
            {
                invYearlyDisc = value;
                FirePropertyChanges("InvYearlyDisc");
            }
            get { return invYearlyDisc; }
        }

        public decimal RecYearlyDisc
        {
            set
            {
                recYearlyDisc = value;
                FirePropertyChanges("RecYearlyDisc");
            }
            get { return recYearlyDisc; }
        }

        public decimal YearlyDisc
        {
            set
            {
                yearlyDisc = value;
                FirePropertyChanges("YearlyDisc");
            }
            get { return yearlyDisc; }
        }

        public decimal InvQuaterlyDisc
        {
            set
            {
                invQuaterlyDisc = value;
                FirePropertyChanges("InvQuaterlyDisc");
            }
            get { return invQuaterlyDisc; }
        }

        public decimal RecQuaterlyDisc
        {
            set
            {
                recQuaterlyDisc = value;
                FirePropertyChanges("RecQuaterlyDisc");
            }
            get { return recQuaterlyDisc; }
        }

        public decimal QuaterlyDisc
        {
            set
            {
                quaterlyDisc = value;
                FirePropertyChanges("QuaterlyDisc");
            }
            get { return quaterlyDisc; }
        }

        public decimal InvMonthlyDisc
        {
            set
            {
                invMonthlyDisc = value;
                FirePropertyChanges("InvMonthlyDisc");
            }
            get { return invMonthlyDisc; }
        }

        public decimal RecMonthlyDisc
        {
            set
            {
                recMonthlyDisc = value;
                FirePropertyChanges("RecMonthlyDisc");
            }
            get { return recMonthlyDisc; }
        }

        public decimal MonthlyDisc
        {
            set
            {
                monthlyDisc = value;
                FirePropertyChanges("MonthlyDisc");
            }
            get { return monthlyDisc; }
        }

        public decimal InvSpecialDisc
        {
            set
            {
                invSpecialDisc = value;
                FirePropertyChanges("InvSpecialDisc");
            }
            get { return invSpecialDisc; }
        }

        public decimal RecSpecialDisc
        {
            set
            {
                recSpecialDisc = value;
                FirePropertyChanges("RecSpecialDisc");
            }
            get { return recSpecialDisc; }
        }

        public decimal SpecialDisc
        {
            set
            {
                specialDisc = value;
                FirePropertyChanges("SpecialDisc");
            }
            get { return specialDisc; }
        }

        public decimal InvRegionalDisc
        {
            set
            {
                invRegionalDisc = value;
                FirePropertyChanges("InvRegionalDisc");
            }
            get { return invRegionalDisc; }
        }

        public decimal RecRegionalDisc
        {
            set
            {
                recRegionalDisc = value;
                FirePropertyChanges("RecRegionalDisc");
            }
            get { return recRegionalDisc; }
        }

        public decimal RegionalDisc
        {
            set
            {
                regionalDisc = value;
                FirePropertyChanges("RegionalDisc");
            }
            get { return regionalDisc; }
        }

        public decimal InvULBDisc
        {
            set
            {
                invUlbDisc = value;
                FirePropertyChanges("InvULBDisc");
            }
            get { return invUlbDisc; }
        }

        public decimal RecULBDisc
        {
            set
            {
                recUlbDisc = value;
                FirePropertyChanges("RecULBDisc");
            }
            get { return recUlbDisc; }
        }

        public decimal ULBDisc
        {
            set
            {
                ulbDisc = value;
                FirePropertyChanges("ULBDisc");
            }
            get { return ulbDisc; }
        }

        public decimal InvMouYearlyDisc
        {
            set
            {
                invMouYearlyDisc = value;
                FirePropertyChanges("InvMouYearlyDisc");
            }
            get { return invMouYearlyDisc; }
        }

        public decimal RecMouYearlyDisc
        {
            set
            {
                recMouYearlyDisc = value;
                FirePropertyChanges("RecMouYearlyDisc");
            }
            get { return recMouYearlyDisc; }
        }

        public decimal MouYearlyDisc
        {
            set
            {
                mouYearlyDisc = value;
                FirePropertyChanges("MouYearlyDisc");
            }
            get { return mouYearlyDisc; }
        }

        public decimal InvMouQtrlyDisc
        {
            set
            {
                invMouQtrlyDisc = value;
                FirePropertyChanges("InvMouQtrlyDisc");
            }
            get { return invMouQtrlyDisc; }
        }

        public decimal RecMouQtrlyDisc
        {
            set
            {
                recMouQtrlyDisc = value;
                FirePropertyChanges("RecMouQtrlyDisc");
            }
            get { return recMouQtrlyDisc; }
        }

        public decimal MouQtrlyDisc
        {
            set
            {
                mouQtrlyDisc = value;
                FirePropertyChanges("MouQtrlyDisc");
            }
            get { return mouQtrlyDisc; }
        }

        public decimal InvQtyDisc
        {
            set
            {
                invQtyDisc = value;
                FirePropertyChanges("InvQtyDisc");
            }
            get { return invQtyDisc; }
        }

        public decimal RecQtyDisc
        {
            set
            {
                recQtyDisc = value;
                FirePropertyChanges("RecQtyDisc");
            }
            get { return recQtyDisc; }
        }

        public decimal QtyDisc
        {
            set
            {
                qtyDisc = value;
                FirePropertyChanges("QtyDisc");
            }
            get { return qtyDisc; }
        }

        /// <summary>
        /// The quantity properties here and below are stored and announced only; no quantity enters
        /// any formula in this class.
        /// </summary>
        public decimal PVPendingSetOffQty
        {
            set
            {
                pvPendingSetOffQty = value;
                FirePropertyChanges("PVPendingSetOffQty");
            }
            get { return pvPendingSetOffQty; }
        }
        public decimal PendingQty
        {
            set
            {
                pendingQty = value;
                FirePropertyChanges("PendingQty");
            }
            get { return pendingQty; }
        }

        public decimal EDM
        {
            set
            {
                edm = value;
                FirePropertyChanges("EDM");
            }
            get { return edm; }
        }

        public decimal AVForED
        {
            set
            {
                avForED = value;
                FirePropertyChanges("AVForED");
            }
            get { return avForED; }
        }

        public decimal TotalExcise
        {
            set
            {
                totalExcise = value;
                FirePropertyChanges("TotalExcise");
            }
            get { return totalExcise; }
        }

        public decimal AVForVAT
        {
            set
            {
                avForVAT = value;
                FirePropertyChanges("AVForVAT");
            }
            get { return avForVAT; }
        }

        public decimal AddlDuty
        {
            set
            {
                addlDuty = value;
                FirePropertyChanges("AddlDuty");
            }
            get { return addlDuty; }
        }

        public decimal TotalTaxes
        {
            set
            {
                totalTaxes = value;
                FirePropertyChanges("TotalTaxes");
            }
            get { return totalTaxes; }
        }

        public decimal AcceptedQty
        {
            set
            {
                acceptedQty = value;
                FirePropertyChanges("AcceptedQty");
            }
            get { return acceptedQty; }
        }

        public decimal RejectedQty
        {
            set
            {
                rejectedQty = value;
                FirePropertyChanges("RejectedQty");
            }
            get { return rejectedQty; }
        }

        public decimal TotalQty
        {
            set
            {
                totalQty = value;
                FirePropertyChanges("TotalQty");
            }
            get { return totalQty; }
        }

        /// <summary>
        /// The InCC properties are stored and announced like the others but are tied to no
        /// recalculation.
        /// </summary>
        public decimal GrossInCC
        {
            set
            {
                grossInCC = value;
                FirePropertyChanges("GrossInCC");
            }
            get { return grossInCC; }
        }

        public decimal DiscInCC
        {
            set
            {
                discInCC = value;
                FirePropertyChanges("DiscInCC");
            }
            get { return discInCC; }
        }

        public decimal VATInCC
        {
            set
            {
                vatInCC = value;
                FirePropertyChanges("VATInCC");
            }
            get { return vatInCC; }
        }

        public decimal NetInCC
        {
            set
            {
                netInCC = value;
                FirePropertyChanges("NetInCC");
            }
            get { return netInCC; }
        }

        public decimal GMDInCC
        {
            set
            {
                gmdInCC = value;
                FirePropertyChanges("GMDInCC");
            }
            get { return gmdInCC; }
        }

        public decimal AssValInCC
        {
            set
            {
                assValInCC = value;
                FirePropertyChanges("AssValInCC");
            }
            get { return assValInCC; }
        }

        /// <summary>
        /// A change to Charges, as to Deductions and OtherCosts, recomputes BillDisc when the
        /// row-wise option is off, and then the bill value and roundoff in either mode.
        /// </summary>
        public decimal Charges
        {
            set
            {
                charges = value;
                FirePropertyChanges("Charges");
            }
            get { return charges; }
        }

        /// <summary>
        /// Subtracted from net plus charges both in the bill-discount base and in the amount that
        /// is rounded.
        /// </summary>
        public decimal Deductions
        {
            set
            {
                deductions = value;
                FirePropertyChanges("Deductions");
            }
            get { return deductions; }
        }

        /// <summary>
        /// Its Name selects the rounding mode. An assigned null is replaced by a new MstType, and
        /// any assignment recomputes BillValue and Roundoff.
        /// </summary>
        public PrivoLia.MstType RoundoffType
        {
            set
            {
                roundoffType = value;
                FirePropertyChanges("RoundoffType");
            }
            get { return roundoffType; }
        }

        /// <summary>
        /// A percentage. In bill-level mode, 5 means 5 percent of net + charges - deductions. In
        /// row-wise mode the rate is copied as DiscRate into each body row whose product has a
        /// positive Id.
        /// </summary>
        public decimal BillDiscRate
        {
            set
            {
                billDiscRate = value;
                FirePropertyChanges("BillDiscRate");
            }
            get { return billDiscRate; }
        }

        /// <summary>
        /// Derived from BillDiscRate when the row-wise option is off, but still writable. A direct
        /// write in that mode reruns the roundoff. In row-wise mode it is only stored and
        /// announced, and it is not subtracted from the bill.
        /// </summary>
        public decimal BillDisc
        {
            set
            {
                billDisc = value;
                FirePropertyChanges("BillDisc");
            }
            get { return billDisc; }
        }

        /// <summary>
        /// Payments and Adjusted both reduce Balance. A change to either reruns the Balance
        /// calculation with the current BillValue and TDS amount.
        /// </summary>
        public decimal Payments
        {
            set
            {
                payments = value;
                FirePropertyChanges("Payments");
            }
            get { return payments; }
        }

        public decimal Adjusted
        {
            set
            {
                adjusted = value;
                FirePropertyChanges("Adjusted");
            }
            get { return adjusted; }
        }

        /// <summary>
        /// Computed as BillValue (or AfterTDS when a TDS amount is set) less Adjusted and Payments.
        /// Nothing clamps it, so it goes negative when payments exceed the bill. A direct write is
        /// overwritten at the next change of BillValue, Payments, Adjusted or TDSAmounttoDeduct.
        /// </summary>
        public decimal Balance
        {
            set
            {
                balance = value;
                FirePropertyChanges("Balance");
            }
            get { return balance; }
        }

        public decimal Qty
        {
            set
            {
                qty = value;
                FirePropertyChanges("Qty");
            }
            get { return qty; }
        }

        public decimal QtyInBase
        {
            set
            {
                qtyInBase = value;
                FirePropertyChanges("QtyInBase");
            }
            get { return qtyInBase; }
        }

        public decimal Gross
        {
            set
            {
                gross = value;
                FirePropertyChanges("Gross");
            }
            get { return gross; }
        }

        public decimal Disc
        {
            set
            {
                disc = value;
                FirePropertyChanges("Disc");
            }
            get { return disc; }
        }

        public decimal AddlDisc
        {
            set
            {
                addlDisc = value;
                FirePropertyChanges("AddlDisc");
            }
            get { return addlDisc; }
        }

        public decimal TotalDisc
        {
            set
            {
                totalDisc = value;
                FirePropertyChanges("TotalDisc");
            }
            get { return totalDisc; }
        }

        /// <summary>
        /// Unlike the other properties, this setter only stores the value. It raises no
        /// PropertyChanged event and triggers no recalculation.
        /// </summary>
        public decimal AddlDiscRate
        {
            set { addlDiscRate = value; }
            get { return addlDiscRate; }
        }

        public decimal GrossMinusDisc
        {
            set
            {
                grossMinusDisc = value;
                FirePropertyChanges("GrossMinusDisc");
            }
            get { return grossMinusDisc; }
        }


        public decimal AssVal
        {
            set
            {
                assVal = value;
                FirePropertyChanges("AssVal");
            }
            get { return assVal; }
        }

        public decimal ST
        {
            set
            {
                st = value;
                FirePropertyChanges("ST");
            }
            get { return st; }
        }

        public decimal CustomsDuty
        {
            set
            {
                customsDuty = value;
                FirePropertyChanges("CustomsDuty");
            }
            get { return customsDuty; }
        }

        public decimal BED
        {
            set
            {
                bED = value;
                FirePropertyChanges("BED");
            }
            get { return bED; }
        }

        public decimal EdCess
        {
            set
            {
                edCess = value;
                FirePropertyChanges("EdCess");
            }
            get { return edCess; }
        }

        public decimal SHEdCess
        {
            set
            {
                shEdCess = value;
                FirePropertyChanges("SHEdCess");
            }
            get { return shEdCess; }
        }

        public decimal VAT
        {
            set
            {
                vat = value;
                FirePropertyChanges("VAT");
            }
            get { return vat; }
        }

        public decimal CST
        {
            set
            {
                cst = value;
                FirePropertyChanges("CST");
            }
            get { return cst; }
        }

        /// <summary>
        /// Setting Net is the usual entry to the cascade. It reruns the roundoff, which sets
        /// BillValue and Roundoff, and the BillValue notification then updates AfterTDS and
        /// Balance. Net does not recompute BillDisc, so the existing BillDisc is subtracted until
        /// Charges, Deductions, OtherCosts or BillDiscRate changes.
        /// </summary>
        public decimal Net
        {
            set
            {
                net = value;
                FirePropertyChanges("Net");
            }
            get { return net; }
        }

        /// <summary>
        /// Holds BillValue minus the unrounded amount, so it is 0 in the None mode and signed
        /// otherwise. A change to it triggers nothing else.
        /// </summary>
        public decimal Roundoff
        {
            set
            {
                roundoff = value;
                FirePropertyChanges("Roundoff");
            }
            get { return roundoff; }
        }


        /// <summary>
        /// Normally written by the roundoff calculation. Every write, including a direct one,
        /// reruns the TDS and Balance arithmetic.
        /// </summary>
        public decimal BillValue
        {
            set
            {
                billValue = value;
                FirePropertyChanges("BillValue");
            }
            get { return billValue; }
        }

        /// <summary>
        /// Its value enters no formula here, but a change still triggers the same BillDisc and
        /// roundoff recalculation as Charges.
        /// </summary>
        public decimal OtherCosts
        {
            set
            {
                otherCosts = value;
                FirePropertyChanges("OtherCosts");
            }
            get { return otherCosts; }
        }

        /// <summary>
        /// When both this amount and BillValue are positive, AfterTDS becomes BillValue minus this
        /// amount and Balance is taken from AfterTDS. Otherwise Balance is taken from BillValue and
        /// AfterTDS keeps its last value.
        /// </summary>
        public decimal TDSAmounttoDeduct
        {
            set
            {
                tdsAmounttoDeduct = value;
                FirePropertyChanges("TDSAmounttoDeduct");
            }
            get { return tdsAmounttoDeduct; }
        }

        /// <summary>
        /// Written by the TDS branches. Setting it raises the event but does not recompute Balance.
        /// </summary>
        public decimal AfterTDS
        {
            set
            {
                afterTDS = value;
                FirePropertyChanges("AfterTDS");
            }
            get { return afterTDS; }
        }

        public decimal AllocatedTaxes
        {
            set
            {
                allocatedTaxes = value;
                FirePropertyChanges("AllocatedTaxes");
            }
            get { return allocatedTaxes; }
        }

        public decimal AllocatedTaxesInCC
        {
            set
            {
                allocatedTaxesInCC = value;
                FirePropertyChanges("AllocatedTaxesInCC");
            }
            get { return allocatedTaxesInCC; }
        }

        public decimal AllocatedCharges
        {
            set
            {
                allocatedCharges = value;
                FirePropertyChanges("AllocatedCharges");
            }
            get { return allocatedCharges; }
        }

        public decimal AllocatedChargesInCC
        {
            set
            {
                allocatedChargesInCC = value;
                FirePropertyChanges("AllocatedChargesInCC");
            }
            get { return allocatedChargesInCC; }
        }

        public decimal AllocatedDeduction
        {
            set
            {
                allocatedDeduction = value;
                FirePropertyChanges("AllocatedDeduction");
            }
            get { return allocatedDeduction; }
        }

        public decimal AllocatedDeductionInCC
        {
            set
            {
                allocatedDeductionInCC = value;
                FirePropertyChanges("AllocatedDeductionInCC");
            }
            get { return allocatedDeductionInCC; }
        }

        public decimal AllocatedOtherCost
        {
            set
            {
                allocatedOtherCost = value;
                FirePropertyChanges("AllocatedOtherCost");
            }
            get { return allocatedOtherCost; }
        }

        public decimal AllocatedOtherCostInCC
        {
            set
            {
                allocatedOtherCostInCC = value;
                FirePropertyChanges("AllocatedOtherCostInCC");
            }
            get { return allocatedOtherCostInCC; }
        }

        public decimal TotalValue
        {
            set
            {
                totalValue = value;
                FirePropertyChanges("TotalValue");
            }
            get { return totalValue; }
        }

        public decimal TotalValueInCC
        {
            set
            {
                totalValueInCC = value;
                FirePropertyChanges("TotalValueInCC");
            }
            get { return totalValueInCC; }
        }

        public decimal LWAC
        {
            set
            {
                lWAC = value;
                FirePropertyChanges("LWAC");
            }
            get { return lWAC; }
        }

        public decimal LWC
        {
            set
            {
                lWC = value;
                FirePropertyChanges("LWC");
            }
            get { return lWC; }
        }

        /// <summary>
        /// The landed-cost figures are stored and announced only; no per-unit division or
        /// allocation happens in this class.
        /// </summary>
        public decimal LandedCost
        {
            set
            {
                landedCost = value;
                FirePropertyChanges("LandedCost");
            }
            get { return landedCost; }
        }

        public decimal LandedCostPerUnit
        {
            set
            {
                landedCostPerUnit = value;
                FirePropertyChanges("LandedCostPerUnit");
            }
            get { return landedCostPerUnit; }
        }

        public decimal LandedCostPerUnitInCC
        {
            set
            {
                landedCostPerUnitInCC = value;
                FirePropertyChanges("LandedCostPerUnitInCC");
            }
            get { return landedCostPerUnitInCC; }
        }

        #endregion

        #region Property changing support functions

        /// <summary>
        /// Raised synchronously before the dependent recalculation. A handler therefore sees the
        /// changed property already stored, while totals such as BillValue still hold their old
        /// values.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Dispatches on the property name: it raises PropertyChanged, then runs the recalculation
        /// tied to that name. Those recalculations assign through setters, so the method re-enters
        /// itself. The chain ends at BillValue, whose branch sets AfterTDS and Balance, names that
        /// have no branch. A null or empty name does nothing.
        /// </summary>
        void FirePropertyChanges(string propertyName)
        {
            // The recalculations below run whether or not anything is subscribed to
            // PropertyChanged; only raising the event depends on a subscriber.
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Net")
                    {
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("Charges") || propertyName.Equals("Deductions") || propertyName.Equals("OtherCosts"))
                    {
                        // The global login-user option is read at every call, so toggling it
                        // changes the path the next change takes. Example: net 1000, charges 50,
                        // deductions 20 and rate 5 give BillDisc = 1030 × 5 / 100 = 51.5.
                        if (!TalleTor.Constants.LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
                        {
                            // Assigning BillDisc re-enters this method, and its BillDisc branch
                            // reruns the roundoff. The call after this block then runs it again
                            // with the same inputs.
                            BillDisc = (net + charges - deductions) * billDiscRate / 100;
                        }
                        // Runs in both modes. In row-wise mode it is the only effect of this
                        // branch.
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if(propertyName == "RoundoffType")
                    {
                        // Assigning a new MstType re-enters this method under the same name. The
                        // roundoff therefore runs in that nested call with the replacement, and
                        // again just below.
                        if(RoundoffType == null) RoundoffType = new PrivoLia.MstType();
                        if(RoundoffType != null)
                        {
                            RoundoffCalculationUsingRoundoffType();
                        }
                    }
                    else if (propertyName.Equals("BillDiscRate"))
                    {
                        if (!TalleTor.Constants.LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
                        {
                            // Same formula as the Charges branch, so the discount base always
                            // excludes BillDisc itself and OtherCosts.
                            BillDisc = (net + charges - deductions) * billDiscRate / 100;
                            RoundoffCalculationUsingRoundoffType();
                        }
                        else
                        {
                            // Row-wise mode leaves BillDisc and the bill value untouched here.
                            // Rows with no product, or with an Id of 0 or less, keep their own
                            // DiscRate.
                            foreach (ProductioPurchaseBodyData item in _viewModel._bodyDataSource)
                            {
                                if(item.Product != null)
                                {
                                    if(item.Product.Id > 0)
                                    {
                                        item.DiscRate = billDiscRate;
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName.Equals("BillDisc"))
                    {
                        // In row-wise mode a BillDisc change does nothing further, matching the
                        // roundoff there, which does not subtract it.
                        if (!TalleTor.Constants.LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
                        {
                            RoundoffCalculationUsingRoundoffType();
                        }
                    }
                    else if (propertyName.Equals("BillValue") || propertyName.Equals("Payments") || propertyName.Equals("Adjusted"))
                    {
                        // Example: BillValue 979, TDS 10, Adjusted 100 and Payments 200 give
                        // AfterTDS 969 and Balance 669. With TDS 0, Balance is 979 - 100 - 200 =
                        // 679.
                        if (TDSAmounttoDeduct > 0)
                        {
                            // This branch does not also require BillValue > 0, unlike the
                            // TDSAmounttoDeduct branch below, so a zero or negative BillValue
                            // still yields an AfterTDS.
                            AfterTDS = (billValue - tdsAmounttoDeduct);
                            Balance = (afterTDS - adjusted - payments);
                        }
                        else
                        {
                            Balance = (billValue - adjusted - payments);
                        }
                    }
                    else if (propertyName.Equals("TDSAmounttoDeduct"))
                    {
                        // A positive TDS on a bill whose value is still 0 falls to the else
                        // branch, which leaves AfterTDS unchanged until BillValue is set.
                        if (TDSAmounttoDeduct > 0 && BillValue > 0)
                        {
                            AfterTDS = (billValue - tdsAmounttoDeduct);
                            Balance = (afterTDS - adjusted - payments);
                        }
                        else
                        {
                            Balance = (billValue - adjusted - payments);
                        }
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Computes the amount to round, applies the mode named by RoundoffType.Name, then writes
        /// BillValue and Roundoff. BillValue is written first because Roundoff reads the billValue
        /// field that setter just stored. The BillValue notification therefore updates Balance
        /// before Roundoff changes.
        /// </summary>
        private void RoundoffCalculationUsingRoundoffType()
        {
            decimal temp;
            temp = 0;
            // In row-wise mode the rate goes to the body rows rather than to BillDisc, so billDisc
            // is left out of the amount.
            if (TalleTor.Constants.LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
            {
                temp = net + charges - deductions;
            }
            else
            {
                // Example: net 1000, charges 50, deductions 20 and billDisc 51.5 give 978.5.
                temp = net + charges - deductions - billDisc;
            }

            // Names are compared exactly and case-sensitively. Example: 978.5 rounds to 979 with
            // Roundoff 0.5, and -10.5 rounds to -11.
            if (RoundoffType.Name == "Nearest Rupee")
            {
                BillValue = decimal.Round(temp, 0, MidpointRounding.AwayFromZero);

                Roundoff = billValue - temp;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                // Ceiling moves up to the next whole unit: 978.1 gives 979 with Roundoff 0.9. A
                // whole amount such as 978 stays as it is, with Roundoff 0.
                BillValue = Math.Ceiling(temp);

                Roundoff = billValue - temp;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                // Floor moves down: 978.9 gives 978 with Roundoff -0.9. Roundoff is never positive
                // in this mode.
                BillValue = Math.Floor(temp);

                Roundoff = billValue - temp;
            }
            else if (RoundoffType.Name == "None")
            {
                // The amount passes through unrounded, so BillValue may keep decimal places.
                BillValue = temp;

                Roundoff = 0;
            }
            else
            {
                // Any name not listed above falls back to the same rounding as "Nearest Rupee".
                BillValue = decimal.Round(temp, 0, MidpointRounding.AwayFromZero);

                Roundoff = billValue - temp;
            }
        }
    }
}
