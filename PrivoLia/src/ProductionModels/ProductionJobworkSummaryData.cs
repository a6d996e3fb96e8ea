/*
 * Holds the running totals of a production jobwork document for data binding, and recalculates
 * dependent totals when some of those totals change. Each property setter stores its value and
 * calls FirePropertyChanges. That method raises PropertyChanged and then, depending on the
 * property name, recomputes the bill discount, round off, bill value or balance, or pushes values
 * to the owning view model's body rows and header. Recalculation chains through the setters: a
 * change to Net or the charges feeds RoundoffCalculationUsingRoundoffType, which sets BillValue
 * and Roundoff, and BillValue in turn updates TotalBillValue, AfterTDS and Balance. The flag
 * LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase chooses between a single bill discount
 * amount held here and a rate copied onto each row. None of this recalculation runs unless
 * PropertyChanged has at least one handler.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia.ProductionModels
{
    public class ProductionJobworkSummaryData : INotifyPropertyChanged
    {
        #region Constructor

        /// <summary>
        /// The view model is kept for the change handlers, which read its _bodyDataSource and
        /// _headerData directly. Both must be set before Charges, TotalCharges, Deductions,
        /// OtherCosts, FGCost, or BillDiscRate in row-wise mode is assigned while a handler is
        /// attached.
        /// </summary>
        public ProductionJobworkSummaryData(ProductionJobworkViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        #endregion

        #region Fields

        private ProductionJobworkViewModel _viewModel;
        /// <summary>
        /// Every backing field starts at zero. The calculations read these fields rather than the
        /// properties, so during a nested notification they see values that are already stored.
        /// </summary>
        decimal qty = 0;
        decimal bOMQty = 0;
        decimal finishedProductQty = 0;
        decimal rate = 0;
        decimal gross = 0;
        decimal pendingQty = 0;
        decimal pendingBalQty = 0;
        decimal addCost = 0;
        decimal totalCost = 0;
        decimal costPerUnit = 0;
        int rowCount = 0;
        decimal charges = 0;
        decimal deductions = 0;
        decimal allocatedCharges = 0;
        decimal allocatedDeduction = 0;
        decimal fgCost = 0;
        decimal damagedQty = 0;
        decimal scrapQty = 0;
        decimal bomPercentage = 0;
        decimal effectiveQty = 0;
        decimal weight = 0;
        decimal scrapProductQty = 0;
        decimal consumedQty = 0;
        decimal consumedElUnits = 0;
        decimal sdamagedQty = 0;
        decimal sscrapQty = 0;
        decimal weightLoss = 0;
        decimal consumedWeight = 0;
        decimal fgrmQty = 0;
        decimal srmQty = 0;
        decimal drmQty = 0;
        decimal payments = 0;
        decimal adjusted = 0;
        decimal roundoff = 0;
        decimal qtyInBase = 0;
        decimal lost = 0;
        decimal newQty = 0;
        decimal disc = 0;
        decimal grossMinusDisc = 0;
        decimal assVal = 0;
        decimal st = 0;
        decimal edCess = 0;
        decimal shEdCess = 0;
        decimal vat = 0;
        decimal cst = 0;
        decimal net = 0;
        /// <summary>
        /// Starts as an empty MstType rather than null, so RoundoffCalculationUsingRoundoffType can
        /// read RoundoffType.Name before any type is chosen.
        /// </summary>
        MstType roundoffType = new MstType();
        decimal otherCosts = 0;
        decimal tdsAmounttoDeduct = 0;
        decimal afterTDS = 0;
        decimal totalQty = 0;
        decimal acceptedQty = 0;
        decimal rejectedQty = 0;
        decimal addlDisc = 0;
        decimal addlDiscRate = 0;
        decimal unitWeight = 0;
        decimal totalWeight = 0;
        /// <summary>
        /// True only while a RoundoffType change is being handled. It stops the Roundoff handler
        /// from rebuilding BillValue from Roundoff while the type-driven calculation is setting
        /// both.
        /// </summary>
        bool isRoundoffTypeChanged = false;
        decimal inclGross = 0;
        decimal inclDisc = 0;
        decimal totalBillValue = 0;
        decimal bED = 0;
        decimal chargesVAT = 0;
        decimal totalCharges = 0;
        decimal chargesCST = 0;
        decimal billDiscRate = 0;
        decimal billDisc = 0;
        decimal balance = 0;
        decimal billValue = 0;
        #endregion

        #region Properties

        /// <summary>
        /// Like every setter here, this one stores the value and notifies even when the value has
        /// not changed. Assigning the same number again therefore still runs any recalculation tied
        /// to that name.
        /// </summary>
        public decimal NewQty
        {
            get { return newQty; }
            set { newQty = value; FirePropertyChanges("NewQty"); }
        }

        public decimal Lost
        {
            get { return lost; }
            set { lost = value; FirePropertyChanges("Lost"); }
        }

        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set { qtyInBase = value; FirePropertyChanges("QtyInBase"); }
        }

        public decimal Disc
        {
            get { return disc; }
            set { disc = value; FirePropertyChanges("Disc"); }
        }

        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set { grossMinusDisc = value; FirePropertyChanges("GrossMinusDisc"); }
        }

        public decimal AssVal
        {
            get { return assVal; }
            set { assVal = value; FirePropertyChanges("AssVal"); }
        }

        public decimal ST
        {
            get { return st; }
            set { st = value; FirePropertyChanges("ST"); }
        }

        public decimal EdCess
        {
            get { return edCess; }
            set { edCess = value; FirePropertyChanges("EdCess"); }
        }

        public decimal SHEdCess
        {
            get { return shEdCess; }
            set { shEdCess = value; FirePropertyChanges("SHEdCess"); }
        }

        public decimal VAT
        {
            get { return vat; }
            set { vat = value; FirePropertyChanges("VAT"); }
        }

        public decimal CST
        {
            get { return cst; }
            set { cst = value; FirePropertyChanges("CST"); }
        }

        /// <summary>
        /// Assigning Net recomputes BillValue and Roundoff through the round off calculation.
        /// </summary>
        public decimal Net
        {
            get { return net; }
            set { net = value; FirePropertyChanges("Net"); }
        }

        /// <summary>
        /// When a handler is attached, a null assignment is replaced with a new MstType by the
        /// change handler, so the property does not stay null.
        /// </summary>
        public MstType RoundoffType
        {
            get { return roundoffType; }
            set
            {
                roundoffType = value;
                FirePropertyChanges("RoundoffType");
            }
        }

        public decimal OtherCosts
        {
            get { return otherCosts; }
            set { otherCosts = value; FirePropertyChanges("OtherCosts"); }
        }

        /// <summary>
        /// A positive amount makes Balance start from AfterTDS instead of BillValue; the BillValue
        /// and TDSAmounttoDeduct handlers apply this rule.
        /// </summary>
        public decimal TDSAmounttoDeduct
        {
            get { return tdsAmounttoDeduct; }
            set { tdsAmounttoDeduct = value; FirePropertyChanges("TDSAmounttoDeduct"); }
        }

        public decimal AfterTDS
        {
            get { return afterTDS; }
            set { afterTDS = value; FirePropertyChanges("AfterTDS"); }
        }

        public decimal TotalQty
        {
            get { return totalQty; }
            set { totalQty = value; FirePropertyChanges("TotalQty"); }
        }

        public decimal AcceptedQty
        {
            get { return acceptedQty; }
            set { acceptedQty = value; FirePropertyChanges("AcceptedQty"); }
        }

        public decimal RejectedQty
        {
            get { return rejectedQty; }
            set { rejectedQty = value; FirePropertyChanges("RejectedQty"); }
        }

        public decimal AddlDisc
        {
            get { return addlDisc; }
            set { addlDisc = value; FirePropertyChanges("AddlDisc"); }
        }

        public decimal AddlDiscRate
        {
            get { return addlDiscRate; }
            set { addlDiscRate = value; FirePropertyChanges("AddlDiscRate"); }
        }

        public decimal UnitWeight
        {
            get { return unitWeight; }
            set
            {
                unitWeight = value;
                FirePropertyChanges("UnitWeight");
            }
        }

        public decimal TotalWeight
        {
            get { return totalWeight; }
            set
            {
                totalWeight = value;
                FirePropertyChanges("TotalWeight");
            }
        }

        /// <summary>
        /// Setting this property notifies subscribers but has no recalculation of its own. The
        /// RoundoffType handler sets the backing field directly, so those changes raise no event.
        /// </summary>
        public bool IsRoundoffTypeChanged
        {
            get { return isRoundoffTypeChanged; }
            set
            {
                isRoundoffTypeChanged = value;
                FirePropertyChanges("IsRoundoffTypeChanged");
            }
        }

        public decimal InclGross
        {
            get { return inclGross; }
            set { inclGross = value; FirePropertyChanges("InclGross"); }
        }

        public decimal InclDisc
        {
            get { return inclDisc; }
            set { inclDisc = value; FirePropertyChanges("InclDisc"); }
        }

        public decimal TotalBillValue
        {
            get { return totalBillValue; }
            set { totalBillValue = value; FirePropertyChanges("TotalBillValue"); }
        }

        public decimal BED
        {
            get { return bED; }
            set { bED = value; FirePropertyChanges("BED"); }
        }

        public decimal ChargesVAT
        {
            get { return chargesVAT; }
            set { chargesVAT = value; FirePropertyChanges("ChargesVAT"); }
        }

        public decimal TotalCharges
        {
            get { return totalCharges; }
            set { totalCharges = value; FirePropertyChanges("TotalCharges"); }
        }

        public decimal ChargesCST
        {
            get { return chargesCST; }
            set { chargesCST = value; FirePropertyChanges("ChargesCST"); }
        }

        /// <summary>
        /// Setting Roundoff directly, outside a RoundoffType change, makes BillValue the net total
        /// plus this amount. For example, a manual round off of 0.25 on a total of 999.75 gives a
        /// BillValue of 1000.00.
        /// </summary>
        public decimal Roundoff
        {
            get { return roundoff; }
            set { roundoff = value; FirePropertyChanges("Roundoff"); }
        }

        /// <summary>
        /// A percentage. In single-amount mode it is turned into BillDisc; in row-wise mode it is
        /// copied onto the rows.
        /// </summary>
        public decimal BillDiscRate
        {
            get { return billDiscRate; }
            set { billDiscRate = value; FirePropertyChanges("BillDiscRate"); }
        }

        /// <summary>
        /// In single-amount mode, setting BillDisc recalculates BillValue and Roundoff. In row-wise
        /// mode it changes nothing else.
        /// </summary>
        public decimal BillDisc
        {
            get { return billDisc; }
            set { billDisc = value; FirePropertyChanges("BillDisc"); }
        }

        public decimal Balance
        {
            get { return balance; }
            set { balance = value; FirePropertyChanges("Balance"); }
        }

        public decimal Adjusted
        {
            get { return adjusted; }
            set { adjusted = value; FirePropertyChanges("Adjusted"); }
        }

        /// <summary>
        /// Payments and Adjusted are both subtracted from BillValue, or from AfterTDS when a TDS
        /// amount is set, to give Balance.
        /// </summary>
        public decimal Payments
        {
            get { return payments; }
            set { payments = value; FirePropertyChanges("Payments"); }
        }

        public decimal DRMQty
        {
            get { return drmQty; }
            set { drmQty = value; FirePropertyChanges("DRMQty"); }
        }

        public decimal FGRMQty
        {
            get { return fgrmQty; }
            set { fgrmQty = value; FirePropertyChanges("FGRMQty"); }
        }

        public decimal SRMQty
        {
            get { return srmQty; }
            set { srmQty = value; FirePropertyChanges("SRMQty"); }
        }

        public decimal WeightLoss
        {
            get { return weightLoss; }
            set { weightLoss = value; FirePropertyChanges("WeightLoss"); }
        }

        public decimal ConsumedWeight
        {
            get { return consumedWeight; }
            set { consumedWeight = value; FirePropertyChanges("ConsumedWeight"); }
        }

        public decimal SDamagedQty
        {
            get { return sdamagedQty; }
            set { sdamagedQty = value; FirePropertyChanges("SDamagedQty"); }
        }

        public decimal SScrapQty
        {
            get { return sscrapQty; }
            set { sscrapQty = value; FirePropertyChanges("SScrapQty"); }
        }

        public decimal ConsumedElUnits
        {
            get { return consumedElUnits; }
            set { consumedElUnits = value; FirePropertyChanges("ConsumedElUnits"); }
        }

        public decimal ConsumedQty
        {
            get { return consumedQty; }
            set { consumedQty = value; FirePropertyChanges("ConsumedQty"); }
        }

        public decimal ScrapProductQty
        {
            get { return scrapProductQty; }
            set { scrapProductQty = value; FirePropertyChanges("ScrapProductQty"); }
        }

        public decimal Weight
        {
            get { return weight; }
            set { weight = value; FirePropertyChanges("Weight"); }
        }


        public decimal BOMPercentage
        {
            get { return bomPercentage; }
            set { bomPercentage = value; FirePropertyChanges("BOMPercentage"); }
        }

        public decimal EffectiveQty
        {
            get { return effectiveQty; }
            set { effectiveQty = value; FirePropertyChanges("EffectiveQty"); }
        }

        public decimal DamagedQty
        {
            get { return damagedQty; }
            set { damagedQty = value; FirePropertyChanges("DamagedQty"); }
        }

        public decimal ScrapQty
        {
            get { return scrapQty; }
            set { scrapQty = value; FirePropertyChanges("ScrapQty"); }
        }

        /// <summary>
        /// Changing FGCost sets the header's FinishedProductRate to this value rounded to a whole
        /// number, with midpoints away from zero. So 12.5 becomes 13 and 12.49 becomes 12.
        /// </summary>
        public decimal FGCost
        {
            get { return fgCost; }
            set { fgCost = value; FirePropertyChanges("FGCost"); }
        }

        public decimal AllocatedDeduction
        {
            get { return allocatedDeduction; }
            set { allocatedDeduction = value; FirePropertyChanges("AllocatedDeduction"); }
        }

        public decimal AllocatedCharges
        {
            get { return allocatedCharges; }
            set { allocatedCharges = value; FirePropertyChanges("AllocatedCharges"); }
        }

        /// <summary>
        /// Changing Charges asks each body row to recompute its line-wise other costs.
        /// </summary>
        public decimal Charges
        {
            get { return charges; }
            set
            {
                charges = value;
                FirePropertyChanges("Charges");
            }
        }

        public decimal Deductions
        {
            get { return deductions; }
            set
            {
                deductions = value;
                FirePropertyChanges("Deductions");
            }
        }

        public int RowCount
        {
            get { return rowCount; }
            set
            {
                rowCount = value;
                FirePropertyChanges("RowCount");
            }
        }

        public decimal CostPerUnit
        {
            get { return costPerUnit; }
            set { costPerUnit = value; FirePropertyChanges("CostPerUnit"); }
        }

        public decimal TotalCost
        {
            get { return totalCost; }
            set { totalCost = value; FirePropertyChanges("TotalCost"); }
        }

        public decimal AddCost
        {
            get { return addCost; }
            set
            {
                addCost = value;
                FirePropertyChanges("AddCost");
            }
        }

        public decimal PendingBalanceQty
        {
            get { return pendingBalQty; }
            set { pendingBalQty = value; FirePropertyChanges("PendingBalanceQty"); }
        }

        public decimal PendingQty
        {
            get { return pendingQty; }
            set { pendingQty = value; FirePropertyChanges("PendingQty"); }
        }

        public decimal Gross
        {
            get { return gross; }
            set { gross = value; FirePropertyChanges("Gross"); }
        }

        public decimal Rate
        {
            get { return rate; }
            set { rate = value; FirePropertyChanges("Rate"); }
        }

        public decimal FinishedProductQty
        {
            get { return finishedProductQty; }
            set { finishedProductQty = value; FirePropertyChanges("FinishedProductQty"); }
        }

        public decimal BOMQty
        {
            get { return bOMQty; }
            set { bOMQty = value; FirePropertyChanges("BOMQty"); }
        }

        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanges("Qty"); }
        }

        /// <summary>
        /// Changing BillValue copies it to TotalBillValue and recomputes Balance.
        /// </summary>
        public decimal BillValue
        {
            get { return billValue; }
            set
            {
                billValue = value;
                FirePropertyChanges("BillValue");
            }
        }

        #endregion

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the given name, then recalculates the values that depend on
        /// that name. The setters called inside re-enter this method, so one change can cascade
        /// through several branches.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            // Without a subscriber nothing below runs, so no recalculation happens until the
            // object is bound or otherwise observed.
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Subscribers hear about the new value before dependents are updated, so a
                    // handler reading dependent totals at this point still sees their old values.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName.Equals("Charges"))
                    {
                        if (this._viewModel._bodyDataSource.Count > 0)
                        {
                            foreach (var row in this._viewModel._bodyDataSource)
                            {
                                // Each row recalculates its line-wise other costs after the new
                                // Charges value is already stored.
                                row.GetLineWiseOtherCosts();
                            }
                        }
                    }
                    else if (propertyName.Equals("FGCost"))
                    {
                        this._viewModel._headerData.FinishedProductRate = Math.Round(this.fgCost, 0, MidpointRounding.AwayFromZero);
                    }
                    else if (propertyName == "Net")
                    {
                        this.RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("TotalCharges") || propertyName.Equals("Deductions") || propertyName.Equals("OtherCosts"))
                    {
                        // In single-amount mode the bill discount is a percentage of net plus
                        // total charges minus deductions. For example, net 1000, charges 50,
                        // deductions 50 and rate 5 give a BillDisc of 50. Setting BillDisc fires
                        // its own handler, which runs the round off, and the call below runs it
                        // again on the final values.
                        if (!LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
                        {
                            this.BillDisc = ((this.net + this.totalCharges - this.deductions) * this.billDiscRate / 100);
                        }

                        // In row-wise mode this is the only recalculation of BillValue for these
                        // three changes.
                        this.RoundoffCalculationUsingRoundoffType();

                        // The rows recompute their other costs after BillValue and Roundoff have
                        // been refreshed.
                        foreach (var row in this._viewModel._bodyDataSource)
                        {
                            row.GetLineWiseOtherCosts();
                        }
                    }
                    else if (propertyName == "RoundoffType")
                    {
                        // The flag stays true while the round off is recalculated. This stops the
                        // Roundoff handler from recomputing BillValue partway through; the flag is
                        // cleared before returning.
                        this.isRoundoffTypeChanged = true;
                        if (this.RoundoffType == null)
                        {
                            // This assignment re-enters this method with the same name, which runs
                            // the calculation and clears the flag before control comes back. The
                            // outer call then recalculates once more with the flag already false.
                            this.RoundoffType = new MstType();
                        }
                        if (this.RoundoffType != null)
                        {
                            this.RoundoffCalculationUsingRoundoffType();
                        }
                        this.isRoundoffTypeChanged = false;
                    }
                    else if (propertyName == "Roundoff")
                    {

                        // Used when Roundoff is set by hand: the total is rebuilt exactly as the
                        // round off calculation builds it, and the round off is added on top.
                        if (!isRoundoffTypeChanged)
                        {
                            decimal totalNetValue = 0;
                            // In row-wise mode BillDisc is left out of the total, matching
                            // RoundoffCalculationUsingRoundoffType.
                            if (LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
                            {
                                totalNetValue = this.net + this.totalCharges - this.deductions;
                            }
                            else
                            {
                                totalNetValue = this.net + this.totalCharges - this.deductions - this.billDisc;
                            }
                            this.BillValue = totalNetValue + this.roundoff;
                        }
                    }
                    else if (propertyName.Equals("BillDiscRate"))
                    {
                        if (!LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
                        {
                            this.BillDisc = ((this.net + this.totalCharges - this.deductions) * this.billDiscRate / 100);
                            this.RoundoffCalculationUsingRoundoffType();
                        }
                        else
                        {
                            // Row-wise mode copies the rate to each row that has a product with an
                            // Id above zero. Rows with no product, or with an Id of zero or less,
                            // are left unchanged, and BillValue is not recalculated here.
                            foreach (var row in this._viewModel._bodyDataSource)
                            {
                                if (row.Product != null)
                                {
                                    if (row.Product.Id > 0)
                                    {
                                        row.DiscRate = this.billDiscRate;
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName.Equals("BillDisc"))
                    {
                        if (!LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
                        {
                            this.RoundoffCalculationUsingRoundoffType();
                        }
                    }
                    else if (propertyName.Equals("BillValue") || propertyName.Equals("Payments") || propertyName.Equals("Adjusted"))
                    {
                        // TotalBillValue mirrors BillValue. For example, with a TDS amount of 20,
                        // a BillValue of 1000 gives an AfterTDS of 980; with Adjusted 100 and
                        // Payments 300, Balance is 580.
                        this.TotalBillValue = this.billValue;

                        if (TDSAmounttoDeduct > 0)
                        {
                            this.AfterTDS = (this.billValue - this.tdsAmounttoDeduct);
                            this.Balance = (this.afterTDS - this.adjusted) - this.payments;
                        }
                        else
                        {
                            // When the TDS amount is not positive, AfterTDS is left untouched and
                            // keeps its last value, and Balance is taken straight from BillValue.
                            this.Balance = (this.billValue - this.adjusted) - this.payments;
                        }
                    }
                    else if (propertyName.Equals("TDSAmounttoDeduct"))
                    {
                        // Unlike the BillValue branch, this branch also needs a positive BillValue
                        // before it uses AfterTDS. A BillValue of zero or less falls through to
                        // the plain balance.
                        if (TDSAmounttoDeduct > 0 && this.BillValue > 0)
                        {
                            this.AfterTDS = (this.billValue - this.tdsAmounttoDeduct);
                            this.Balance = (this.afterTDS - this.adjusted) - this.payments;
                        }
                        else
                        {
                            this.Balance = (this.billValue - this.adjusted) - this.payments;
                        }
                    }
                    else if (propertyName.Equals("ICValue"))
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Builds the total from net, charges and deductions, plus BillDisc in single-amount mode,
        /// then rounds it according to the chosen type name. BillValue is set first so its handler
        /// updates Balance. Roundoff is set second, as the difference between the rounded and
        /// unrounded totals.
        /// </summary>
        private void RoundoffCalculationUsingRoundoffType()
        {
            decimal totalNetValue = 0;
            if (LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
            {
                totalNetValue = this.net + this.totalCharges - this.deductions;
            }
            else
            {
                // Example: net 1000.40, TotalCharges 50, Deductions 20 and BillDisc 10 give
                // 1020.40.
                totalNetValue = this.net + this.totalCharges - this.deductions - this.billDisc;
            }
            // Nearest Rupee rounds midpoints away from zero. So 1020.40 gives a BillValue of 1020
            // and a Roundoff of -0.40, and 1020.50 gives 1021 and 0.50.
            if (RoundoffType.Name == "Nearest Rupee")
            {
                this.BillValue = Math.Round(totalNetValue, 0, MidpointRounding.AwayFromZero);
                this.Roundoff = this.billValue - totalNetValue;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                // Ceiling rounds toward positive infinity, so 1020.40 gives 1021 and a Roundoff of
                // 0.60.
                this.BillValue = Math.Ceiling(totalNetValue);
                this.Roundoff = this.billValue - totalNetValue;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                // Floor rounds toward negative infinity. So 1020.60 gives 1020 and a Roundoff of
                // -0.60, and -2.5 gives -3.
                this.BillValue = Math.Floor(totalNetValue);
                this.Roundoff = this.billValue - totalNetValue;
            }
            else if (RoundoffType.Name == "None")
            {
                // No rounding: the bill value is the exact total and Roundoff is zero.
                this.BillValue = totalNetValue;
                this.Roundoff = 0;
            }
            else
            {
                // Any other name falls back to the same rounding as Nearest Rupee.
                this.BillValue = Math.Round(totalNetValue, 0, MidpointRounding.AwayFromZero);
                this.Roundoff = this.billValue - totalNetValue;
            }
        }

        #endregion
    }


}
