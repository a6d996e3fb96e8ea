/*
 * Holds the summary totals of a production jobwork-in form as bindable values and recalculates the
 * dependent totals whenever certain values change. Every setter stores its field and calls
 * FirePropertyChanges, which raises PropertyChanged and then, depending on which property changed,
 * runs a cascade. Changes to net, charges, deductions, bill discount or roundoff type rebuild
 * BillValue and Roundoff through RoundoffCalculationUsingRoundoffType. BillValue, payments,
 * adjustments and TDS rebuild Balance. Some cascades reach into the owning view model: they
 * refresh each body row's line-wise other costs, write a rounded finished-product rate into the
 * header, or push the bill discount rate into the rows. All of this runs only while something is
 * subscribed to PropertyChanged.
 */
using System;
using System.ComponentModel;
using TalleTor;
using TalleTor.Constants;
using Newtonsoft.Json;

namespace PrivoLia.ProductionModels
{
    public class ProductionJobworkInSummaryData : INotifyPropertyChanged
    {        
        /// <summary>
        /// Backing fields. The cascade formulas read these fields directly (net, totalCharges,
        /// deductions, billDisc, billDiscRate, billValue, adjusted, payments, tdsAmounttoDeduct,
        /// afterTDS, roundoff, fgCost), so a value written to a field without its setter is used in
        /// later sums but raises no notification and starts no recalculation.
        /// </summary>
        decimal qty = default(decimal);
        decimal bOMQty = default(decimal);
        decimal finishedProductQty = default(decimal);
        decimal rate = default(decimal);
        decimal gross = default(decimal);
        decimal pendingQty = default(decimal);
        decimal pendingBalQty = default(decimal);
        decimal addCost = default(decimal);
        decimal totalCost = default(decimal);
        decimal costPerUnit = default(decimal);
        int rowCount = 0;
        decimal charges = default(decimal);
        decimal deductions = default(decimal);
        decimal allocatedCharges = default(decimal);
        decimal allocatedDeduction = default(decimal);
        decimal fgCost = default(decimal);
        decimal damagedQty = default(decimal);
        decimal scrapQty = default(decimal);
        decimal bomPercentage = default(decimal);
        decimal effectiveQty = default(decimal);
        decimal weight = default(decimal);
        decimal scrapProductQty = default(decimal);
        decimal consumedQty = default(decimal);
        decimal consumedElUnits = default(decimal);
        decimal sdamagedQty = default(decimal);
        decimal sscrapQty = default(decimal);
        decimal weightLoss = default(decimal);
        decimal consumedWeight = default(decimal);
        decimal fgrmQty = default(decimal);
        decimal srmQty = default(decimal);
        decimal drmQty = default(decimal);
        decimal payments = default(decimal);
        decimal adjusted = default(decimal);
        decimal roundoff = default(decimal);
        decimal qtyInBase = default(decimal);
        decimal lost = default(decimal);
        decimal newQty = default(decimal);
        decimal disc = default(decimal);
        decimal grossMinusDisc = default(decimal);
        decimal assVal = default(decimal);
        decimal st = default(decimal);
        decimal edCess = default(decimal);
        decimal shEdCess = default(decimal);
        decimal vat = default(decimal);
        decimal cst = default(decimal);
        decimal net = default(decimal);
        /// <summary>
        /// Starts as a new MstType rather than null, so RoundoffCalculationUsingRoundoffType can
        /// read Name without a null check. A name that matches none of the four labels falls to the
        /// default nearest-rupee branch.
        /// </summary>
        private MstType roundoffType = new MstType();
        decimal otherCosts = default(decimal);
        decimal tdsAmounttoDeduct = default(decimal);
        decimal afterTDS = default(decimal);
        decimal totalQty = default(decimal);
        decimal acceptedQty = default(decimal);
        decimal rejectedQty = default(decimal);
        decimal addlDisc = default(decimal);
        decimal addlDiscRate = default(decimal);
        decimal unitWeight = default(decimal);
        decimal totalWeight = default(decimal);
        /// <summary>
        /// True only while a RoundoffType change is recalculating. The Roundoff branch reads it so
        /// that it does not rebuild BillValue from the roundoff the calculation has just written.
        /// </summary>
        private bool isRoundoffTypeChanged = false;
        decimal inclGross = default(decimal);
        decimal inclDisc = default(decimal);
        decimal totalBillValue = default(decimal);
        decimal bED = default(decimal);
        decimal chargesVAT = default(decimal);
        decimal totalCharges = default(decimal);
        decimal chargesCST = default(decimal);
        decimal billDiscRate = default(decimal);
        decimal billDisc = default(decimal);
        decimal balance = default(decimal);
        decimal billValue = default(decimal);

        /// <summary>
        /// The view model is kept for the cascades, which read its _bodyDataSource and _headerData.
        /// Those members must be usable before a subscriber is attached and a cascading property is
        /// set.
        /// </summary>
        public ProductionJobworkInSummaryData(ProductionJobworkInViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        /// <summary>
        /// Properties that have no branch in FirePropertyChanges, such as this one, only store the
        /// value and raise PropertyChanged.
        /// </summary>
        public decimal NewQty
        {
            get
            {
                return newQty;
            }
            set
            {
                newQty = value;
                FirePropertyChanges("NewQty");
            }
        }
        public decimal Lost
        {
            get
            {
                return lost;
            }
            set
            {
                lost = value;
                FirePropertyChanges("Lost");
            }
        }
        public decimal QtyInBase
        {
            get
            {
                return qtyInBase;
            }
            set
            {
                qtyInBase = value;
                FirePropertyChanges("QtyInBase");
            }
        }
        public decimal Disc
        {
            get
            {
                return disc;
            }
            set
            {
                disc = value;
                FirePropertyChanges("Disc");
            }
        }
        public decimal GrossMinusDisc
        {
            get
            {
                return grossMinusDisc;
            }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanges("GrossMinusDisc");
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
                FirePropertyChanges("AssVal");
            }
        }
        public decimal ST
        {
            get
            {
                return st;
            }
            set
            {
                st = value;
                FirePropertyChanges("ST");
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
                FirePropertyChanges("EdCess");
            }
        }
        public decimal SHEdCess
        {
            get
            {
                return shEdCess;
            }
            set
            {
                shEdCess = value;
                FirePropertyChanges("SHEdCess");
            }
        }
        public decimal VAT
        {
            get
            {
                return vat;
            }
            set
            {
                vat = value;
                FirePropertyChanges("VAT");
            }
        }
        public decimal CST
        {
            get
            {
                return cst;
            }
            set
            {
                cst = value;
                FirePropertyChanges("CST");
            }
        }
        /// <summary>
        /// Setting Net rebuilds BillValue and Roundoff from the current charges, deductions and
        /// bill discount.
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
                FirePropertyChanges("Net");
            }
        }
        /// <summary>
        /// Assigning null is replaced with a new MstType by the cascade, so RoundoffType is
        /// non-null after any set made while a subscriber is attached.
        /// </summary>
        public MstType RoundoffType
        {
            get
            {
                return roundoffType;
            }
            set
            {
                roundoffType = value;
                FirePropertyChanges("RoundoffType");
            }
        }
        /// <summary>
        /// OtherCosts is not part of the bill-value formula, but setting it runs the same
        /// recalculation as TotalCharges and Deductions. That includes the bill discount, the
        /// roundoff and the row-wise other costs.
        /// </summary>
        public decimal OtherCosts
        {
            get
            {
                return otherCosts;
            }
            set
            {
                otherCosts = value;
                FirePropertyChanges("OtherCosts");
            }
        }
        /// <summary>
        /// A positive value makes Balance start from AfterTDS instead of BillValue, but only when
        /// BillValue is also positive at the moment this is set.
        /// </summary>
        public decimal TDSAmounttoDeduct
        {
            get
            {
                return tdsAmounttoDeduct;
            }
            set
            {
                tdsAmounttoDeduct = value;
                FirePropertyChanges("TDSAmounttoDeduct");
            }
        }
        /// <summary>
        /// Written only when TDS is positive. A later change that takes TDS back to zero leaves the
        /// old AfterTDS in place, and Balance then ignores it.
        /// </summary>
        public decimal AfterTDS
        {
            get
            {
                return afterTDS;
            }
            set
            {
                afterTDS = value;
                FirePropertyChanges("AfterTDS");
            }
        }
        public decimal TotalQty
        {
            get
            {
                return totalQty;
            }
            set
            {
                totalQty = value;
                FirePropertyChanges("TotalQty");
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
                FirePropertyChanges("AcceptedQty");
            }
        }
        public decimal RejectedQty
        {
            get
            {
                return rejectedQty;
            }
            set
            {
                rejectedQty = value;
                FirePropertyChanges("RejectedQty");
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
                FirePropertyChanges("AddlDisc");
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
                FirePropertyChanges("AddlDiscRate");
            }
        }
        public decimal UnitWeight
        {
            get
            {
                return unitWeight;
            }
            set
            {
                unitWeight = value;
                FirePropertyChanges("UnitWeight");
            }
        }
        public decimal TotalWeight
        {
            get
            {
                return totalWeight;
            }
            set
            {
                totalWeight = value;
                FirePropertyChanges("TotalWeight");
            }
        }
        /// <summary>
        /// The cascade writes the backing field directly, so the toggling during a RoundoffType
        /// change is never announced through this property.
        /// </summary>
        public bool IsRoundoffTypeChanged
        {
            get
            {
                return isRoundoffTypeChanged;
            }
            set
            {
                isRoundoffTypeChanged = value;
                FirePropertyChanges("IsRoundoffTypeChanged");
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
                FirePropertyChanges("InclGross");
            }
        }
        public decimal InclDisc
        {
            get
            {
                return inclDisc;
            }
            set
            {
                inclDisc = value;
                FirePropertyChanges("InclDisc");
            }
        }
        /// <summary>
        /// Mirrors BillValue. It is copied each time BillValue, Payments or Adjusted changes.
        /// </summary>
        public decimal TotalBillValue
        {
            get
            {
                return totalBillValue;
            }
            set
            {
                totalBillValue = value;
                FirePropertyChanges("TotalBillValue");
            }
        }
        public decimal BED
        {
            get
            {
                return bED;
            }
            set
            {
                bED = value;
                FirePropertyChanges("BED");
            }
        }
        public decimal ChargesVAT
        {
            get
            {
                return chargesVAT;
            }
            set
            {
                chargesVAT = value;
                FirePropertyChanges("ChargesVAT");
            }
        }
        /// <summary>
        /// Together with Deductions and Net, this forms the base of the bill value: net plus total
        /// charges minus deductions.
        /// </summary>
        public decimal TotalCharges
        {
            get
            {
                return totalCharges;
            }
            set
            {
                totalCharges = value;
                FirePropertyChanges("TotalCharges");
            }
        }
        public decimal ChargesCST
        {
            get
            {
                return chargesCST;
            }
            set
            {
                chargesCST = value;
                FirePropertyChanges("ChargesCST");
            }
        }
        /// <summary>
        /// Set by the roundoff calculation as BillValue minus the unrounded base. When set directly
        /// with no roundoff-type change in progress, it instead drives BillValue as the base plus
        /// this amount.
        /// </summary>
        public decimal Roundoff
        {
            get
            {
                return roundoff;
            }
            set
            {
                roundoff = value;
                FirePropertyChanges("Roundoff");
            }
        }
        /// <summary>
        /// A percentage. When bill discounts are not row-wise, it gives BillDisc as base × rate /
        /// 100. When they are row-wise, it is copied into each body row that has a product.
        /// </summary>
        public decimal BillDiscRate
        {
            get
            {
                return billDiscRate;
            }
            set
            {
                billDiscRate = value;
                FirePropertyChanges("BillDiscRate");
            }
        }
        /// <summary>
        /// Subtracted from the base only when bill discounts are not row-wise. In row-wise mode
        /// changing it has no effect on BillValue.
        /// </summary>
        public decimal BillDisc
        {
            get
            {
                return billDisc;
            }
            set
            {
                billDisc = value;
                FirePropertyChanges("BillDisc");
            }
        }
        /// <summary>
        /// Derived as BillValue, or AfterTDS when TDS applies, minus Adjusted minus Payments. It
        /// can go negative when payments exceed the bill.
        /// </summary>
        public decimal Balance
        {
            get
            {
                return balance;
            }
            set
            {
                balance = value;
                FirePropertyChanges("Balance");
            }
        }
        public decimal Adjusted
        {
            get
            {
                return adjusted;
            }
            set
            {
                adjusted = value;
                FirePropertyChanges("Adjusted");
            }
        }
        public decimal Payments
        {
            get
            {
                return payments;
            }
            set
            {
                payments = value;
                FirePropertyChanges("Payments");
            }
        }
        public decimal DRMQty
        {
            get
            {
                return drmQty;
            }
            set
            {
                drmQty = value;
                FirePropertyChanges("DRMQty");
            }
        }
        public decimal FGRMQty
        {
            get
            {
                return fgrmQty;
            }
            set
            {
                fgrmQty = value;
                FirePropertyChanges("FGRMQty");
            }
        }
        public decimal SRMQty
        {
            get
            {
                return srmQty;
            }
            set
            {
                srmQty = value;
                FirePropertyChanges("SRMQty");
            }
        }
        public decimal WeightLoss
        {
            get
            {
                return weightLoss;
            }
            set
            {
                weightLoss = value;
                FirePropertyChanges("WeightLoss");
            }
        }
        public decimal ConsumedWeight
        {
            get
            {
                return consumedWeight;
            }
            set
            {
                consumedWeight = value;
                FirePropertyChanges("ConsumedWeight");
            }
        }
        public decimal SDamagedQty
        {
            get
            {
                return sdamagedQty;
            }
            set
            {
                sdamagedQty = value;
                FirePropertyChanges("SDamagedQty");
            }
        }
        public decimal SScrapQty
        {
            get
            {
                return sscrapQty;
            }
            set
            {
                sscrapQty = value;
                FirePropertyChanges("SScrapQty");
            }
        }
        public decimal ConsumedElUnits
        {
            get
            {
                return consumedElUnits;
            }
            set
            {
                consumedElUnits = value;
                FirePropertyChanges("ConsumedElUnits");
            }
        }
        public decimal ConsumedQty
        {
            get
            {
                return consumedQty;
            }
            set
            {
                consumedQty = value;
                FirePropertyChanges("ConsumedQty");
            }
        }
        public decimal ScrapProductQty
        {
            get
            {
                return scrapProductQty;
            }
            set
            {
                scrapProductQty = value;
                FirePropertyChanges("ScrapProductQty");
            }
        }
        public decimal Weight
        {
            get
            {
                return weight;
            }
            set
            {
                weight = value;
                FirePropertyChanges("Weight");
            }
        }
        public decimal BOMPercentage
        {
            get
            {
                return bomPercentage;
            }
            set
            {
                bomPercentage = value;
                FirePropertyChanges("BOMPercentage");
            }
        }
        public decimal EffectiveQty
        {
            get
            {
                return effectiveQty;
            }
            set
            {
                effectiveQty = value;
                FirePropertyChanges("EffectiveQty");
            }
        }
        public decimal DamagedQty
        {
            get
            {
                return damagedQty;
            }
            set
            {
                damagedQty = value;
                FirePropertyChanges("DamagedQty");
            }
        }
        public decimal ScrapQty
        {
            get
            {
                return scrapQty;
            }
            set
            {
                scrapQty = value;
                FirePropertyChanges("ScrapQty");
            }
        }
        /// <summary>
        /// Setting this writes a whole-number copy to the header's FinishedProductRate.
        /// </summary>
        public decimal FGCost
        {
            get
            {
                return fgCost;
            }
            set
            {
                fgCost = value;
                FirePropertyChanges("FGCost");
            }
        }
        public decimal AllocatedDeduction
        {
            get
            {
                return allocatedDeduction;
            }
            set
            {
                allocatedDeduction = value;
                FirePropertyChanges("AllocatedDeduction");
            }
        }
        public decimal AllocatedCharges
        {
            get
            {
                return allocatedCharges;
            }
            set
            {
                allocatedCharges = value;
                FirePropertyChanges("AllocatedCharges");
            }
        }
        /// <summary>
        /// Setting this makes every body row recompute its line-wise other costs. It does not touch
        /// BillValue.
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
                FirePropertyChanges("Charges");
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
                FirePropertyChanges("Deductions");
            }
        }
        public int RowCount
        {
            get
            {
                return rowCount;
            }
            set
            {
                rowCount = value;
                FirePropertyChanges("RowCount");
            }
        }
        public decimal CostPerUnit
        {
            get
            {
                return costPerUnit;
            }
            set
            {
                costPerUnit = value;
                FirePropertyChanges("CostPerUnit");
            }
        }
        public decimal TotalCost
        {
            get
            {
                return totalCost;
            }
            set
            {
                totalCost = value;
                FirePropertyChanges("TotalCost");
            }
        }
        public decimal AddCost
        {
            get
            {
                return addCost;
            }
            set
            {
                addCost = value;
                FirePropertyChanges("AddCost");
            }
        }

        /// <summary>
        /// The raised name matches the property name, not the shorter field name, so bindings must
        /// use PendingBalanceQty.
        /// </summary>
        public decimal PendingBalanceQty
        {
            get
            {
                return pendingBalQty;
            }
            set
            {
                pendingBalQty = value;
                FirePropertyChanges("PendingBalanceQty");
            }
        }

        public decimal PendingQty
        {
            get
            {
                return pendingQty;
            }
            set
            {
                pendingQty = value;
                FirePropertyChanges("PendingQty");
            }
        }
        public decimal Gross
        {
            get
            {
                return gross;
            }
            set
            {
                gross = value;
                FirePropertyChanges("Gross");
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
                FirePropertyChanges("Rate");
            }
        }
        public decimal FinishedProductQty
        {
            get
            {
                return finishedProductQty;
            }
            set
            {
                finishedProductQty = value;
                FirePropertyChanges("FinishedProductQty");
            }
        }
        public decimal BOMQty
        {
            get
            {
                return bOMQty;
            }
            set
            {
                bOMQty = value;
                FirePropertyChanges("BOMQty");
            }
        }
        public decimal Qty
        {
            get
            {
                return qty;
            }
            set
            {
                qty = value;
                FirePropertyChanges("Qty");
            }
        }
        /// <summary>
        /// Setting this recomputes TotalBillValue and Balance, so every roundoff calculation also
        /// updates the balance.
        /// </summary>
        public decimal BillValue
        {
            get
            {
                return billValue;
            }
            set
            {
                billValue = value;
                FirePropertyChanges("BillValue");
            }
        }
        /// <summary>
        /// Subscribing turns the cascades on. FirePropertyChanges does nothing at all while this is
        /// null.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Back-reference used by the cascades to reach the body rows and the header data.
        /// </summary>
        private ProductionJobworkInViewModel _viewModel;        

        /// <summary>
        /// Raises the notification first and then runs at most one cascade branch, chosen by name.
        /// Many branches set other properties, which re-enter this method, so one change can ripple
        /// through several branches before it returns. For example, setting Net rebuilds BillValue
        /// and Roundoff, which in turn rebuild TotalBillValue and Balance.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            // With no subscriber, dependent values such as BillValue and Balance stay stale until
            // a later set happens while one is attached.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are told about the new value before the dependent totals are
                    // updated, and each dependent update sends its own notification afterwards.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Each body row pulls the new charges into its own line-wise other-cost
                    // figure.
                    if (propertyName.Equals("Charges"))
                    {
                        // Iterating an empty collection already does nothing; the count check only
                        // skips the loop.
                        if (_viewModel._bodyDataSource.Count > 0)
                        {
                            foreach (ProductionJobworkInBodyData item in _viewModel._bodyDataSource)
                            {
                                item.GetLineWiseOtherCosts();
                            }
                        }
                    }
                    else if (propertyName.Equals("FGCost"))
                    {
                        // Rounds to zero decimals with halves away from zero. For example, 12.5
                        // becomes 13 and -12.5 becomes -13, while 12.49 becomes 12.
                        _viewModel._headerData.FinishedProductRate = decimal.Round(fgCost, 0, MidpointRounding.AwayFromZero);
                    }
                    else if (propertyName == "Net")
                    {
                        // A new net changes the base, so BillValue and Roundoff are rebuilt with
                        // the current roundoff type.
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("TotalCharges") || propertyName.Equals("Deductions") || propertyName.Equals("OtherCosts"))
                    {
                        // In bill-level discount mode, the discount is taken from the new base.
                        // For example, net 1000, total charges 50 and deductions 30 at rate 2 give
                        // 1020 × 2 / 100 = 20.4.
                        if (!LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
                        {
                            // Setting BillDisc re-enters this method and runs the BillDisc branch,
                            // which already recalculates the roundoff. The call that follows then
                            // recalculates it again with the same inputs.
                            BillDisc = ((net + totalCharges) - deductions) * billDiscRate / 100;
                        }
                        // Needed in row-wise mode too, where BillDisc was not set and the base
                        // still changed.
                        RoundoffCalculationUsingRoundoffType();
                        // Unlike the Charges branch, this has no count check. Iterating an empty
                        // body collection simply does nothing.
                        foreach (ProductionJobworkInBodyData item in _viewModel._bodyDataSource)
                        {
                            item.GetLineWiseOtherCosts();
                        }
                    }
                    else if (propertyName == "RoundoffType")
                    {
                        // Raised before the recalculation so that the Roundoff notification fired
                        // inside it does not rebuild BillValue a second time.
                        isRoundoffTypeChanged = true;
                        if (RoundoffType == null)
                        {
                            // This assignment re-enters this method as another RoundoffType
                            // change. That inner pass sets and clears the flag and recalculates,
                            // so when this outer pass recalculates afterwards, the flag is already
                            // false.
                            RoundoffType = new MstType();
                        }
                        if (RoundoffType != null)
                        {
                            RoundoffCalculationUsingRoundoffType();
                        }
                        // Cleared so that a later direct edit of Roundoff is again applied to
                        // BillValue.
                        isRoundoffTypeChanged = false;
                    }
                    else if (propertyName == "Roundoff")
                    {
                        // Only a direct Roundoff edit reaches the body here. For example, with net
                        // 1000, total charges 50, deductions 30 and bill discount 20.4, the base
                        // is 999.6, and a roundoff of 0.4 makes BillValue 1000.
                        if (!isRoundoffTypeChanged)
                        {
                            decimal temp = default(decimal);
                            // In row-wise mode, the discount is assumed to be in the rows already,
                            // so BillDisc is not subtracted again.
                            if (LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
                            {
                                temp = (net + totalCharges) - deductions;
                            }
                            else
                            {
                                temp = ((net + totalCharges) - deductions) - billDisc;
                            }
                            // When this comes from RoundoffCalculationUsingRoundoffType, roundoff
                            // was computed as BillValue minus the same base, so this writes back
                            // the value BillValue already holds.
                            BillValue = temp + roundoff;
                        }
                    }
                    else if (propertyName.Equals("BillDiscRate"))
                    {
                        // In bill-level mode, the rate is turned into an amount on the whole base
                        // and the bill value is rebuilt.
                        if (!LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
                        {
                            // Setting BillDisc re-enters this method and recalculates the roundoff
                            // once, and the next line does it again.
                            BillDisc = ((net + totalCharges) - deductions) * billDiscRate / 100;
                            RoundoffCalculationUsingRoundoffType();
                        }
                        else
                        {
                            // In row-wise mode, no bill-level amount is computed here. BillDisc
                            // and BillValue are left as they are.
                            foreach (ProductionJobworkInBodyData item in _viewModel._bodyDataSource)
                            {
                                // Rows without a product, or whose product Id is zero or less,
                                // keep their own discount rate.
                                if (item.Product != null)
                                {
                                    if (item.Product.Id > 0)
                                    {
                                        item.DiscRate = billDiscRate;
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName.Equals("BillDisc"))
                    {
                        // In row-wise mode, BillDisc is not part of the base, so a change needs no
                        // recalculation.
                        if (!LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
                        {
                            RoundoffCalculationUsingRoundoffType();
                        }
                    }
                    else if (propertyName.Equals("BillValue") || propertyName.Equals("Payments") || propertyName.Equals("Adjusted"))
                    {
                        // These three branches share one rule: Balance is the payable amount minus
                        // adjustments and payments. The payable amount is BillValue minus TDS when
                        // TDS is positive.
                        TotalBillValue = billValue;
                        if (TDSAmounttoDeduct > 0)
                        {
                            // For example, a BillValue of 1000 with TDS 10 gives AfterTDS 990.
                            // Adjusted 100 and payments 200 then leave a Balance of 690.
                            AfterTDS = billValue - tdsAmounttoDeduct;
                            Balance = afterTDS - adjusted - payments;
                        }
                        else
                        {
                            // AfterTDS is not updated on this path and keeps its last value.
                            Balance = billValue - adjusted - payments;
                        }
                    }
                    else if (propertyName.Equals("TDSAmounttoDeduct"))
                    {
                        // Unlike the branch above, this one also requires a positive BillValue.
                        // TDS entered while BillValue is zero therefore leaves AfterTDS unchanged,
                        // and Balance is built from BillValue alone.
                        if (TDSAmounttoDeduct > 0 && BillValue > 0)
                        {
                            AfterTDS = billValue - tdsAmounttoDeduct;
                            Balance = afterTDS - adjusted - payments;
                        }
                        else
                        {
                            Balance = billValue - adjusted - payments;
                        }
                    }
                    else if (propertyName.Equals("ICValue"))
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Builds the base (net plus total charges minus deductions, minus BillDisc in bill-level
        /// mode), sets BillValue to that base rounded by RoundoffType.Name, and stores the
        /// difference in Roundoff. BillValue is set first because Roundoff is computed from the
        /// billValue field. Setting BillValue also updates TotalBillValue and Balance.
        /// </summary>
        private void RoundoffCalculationUsingRoundoffType()
        {
            decimal temp = default(decimal);
            // Must pick the same base as the Roundoff branch of FirePropertyChanges, or a later
            // direct roundoff edit would produce a different BillValue.
            if (LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
            {
                temp = (net + totalCharges) - deductions;
            }
            else
            {
                temp = ((net + totalCharges) - deductions) - billDisc;
            }
            // Names are compared with exact, case-sensitive string equality. For a base of 999.6,
            // this branch gives 1000 with a roundoff of 0.4, and a base of 999.5 also rounds up to
            // 1000.
            if (RoundoffType.Name == "Nearest Rupee")
            {
                BillValue = decimal.Round(temp, 0, MidpointRounding.AwayFromZero);
                Roundoff = billValue - temp;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                // Rounds toward positive infinity. For example, 999.2 gives 1000 with a roundoff
                // of 0.8, and a negative base such as -999.6 gives -999.
                BillValue = Math.Ceiling(temp);
                Roundoff = billValue - temp;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                // Rounds toward negative infinity. For example, 999.6 gives 999 with a roundoff of
                // -0.6.
                BillValue = Math.Floor(temp);
                Roundoff = billValue - temp;
            }
            else if (RoundoffType.Name == "None")
            {
                BillValue = temp;
                // Setting Roundoff to zero re-enters the Roundoff branch, which, when no type
                // change is in progress, rebuilds BillValue as the base plus zero, which is the
                // same value.
                Roundoff = 0;
            }
            else
            {
                // Any other name, including an empty or null one, behaves like "Nearest Rupee".
                BillValue = decimal.Round(temp, 0, MidpointRounding.AwayFromZero);
                Roundoff = billValue - temp;
            }
        }
    }
}
