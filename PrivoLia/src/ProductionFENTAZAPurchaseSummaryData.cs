/*
 * Holds the running totals of one purchase bill and recomputes the totals that depend on them
 * whenever one is set. Each property setter stores its value and calls FirePropertyChanges, which
 * raises PropertyChanged and then branches on the property name to set further properties, whose
 * setters fire in turn. A change to Net, charges, deductions or the discount therefore cascades
 * through RoundoffCalculationUsingRoundoffType into BillValue and Roundoff, then into
 * TotalBillValue, AfterTDS and Balance. A login option chooses whether the bill discount rate
 * becomes one bill-level BillDisc or is copied into each body row of the view model.
 */
using System.ComponentModel;

namespace PrivoLia
{
    public class ProductionFENTAZAPurchaseSummaryData: INotifyPropertyChanged
    {
        private decimal freeQty = 0;
        private decimal qty = 0;
        private decimal qtyInBase = 0;
        private decimal gross = 0;
        private decimal disc = 0;
        private decimal grossMinusDisc = 0;
        private decimal assVal = 0;
        private decimal st = 0;
        private decimal edCess = 0;
        private decimal shEdCess = 0;
        private decimal vat = 0;
        private decimal cst = 0;
        private decimal net = 0;
        private decimal charges = 0;
        private decimal deductions = 0;
        /// <summary>
        /// Starts as a new MstType rather than null, so RoundoffCalculationUsingRoundoffType can
        /// read RoundoffType.Name before any type has been chosen.
        /// </summary>
        private PrivoLia.MstType roundoffType = new PrivoLia.MstType();
        private decimal roundoff = 0;
        private decimal billDiscRate = 0;
        private decimal billDisc = 0;
        private decimal billValue = 0;
        private decimal adjusted = 0;
        private decimal payments = 0;
        private decimal balance = 0;
        private decimal tdsAmounttoDeduct = 0;
        private decimal afterTDS = 0;
        private decimal totalQty = 0;
        private decimal acceptedQty = 0;
        private decimal rejectedQty = 0;
        private decimal addlDisc = 0;
        private decimal addlDiscRate = 0;
        private decimal unitWeight = 0;
        private decimal totalWeight = 0;
        private int rowCount = 0;
        /// <summary>
        /// Set only while the RoundoffType branch runs, so that the Roundoff notifications raised
        /// during that recalculation skip the step that rebuilds BillValue from Roundoff.
        /// </summary>
        private bool isRoundoffTypeChanged = false;
        private decimal inclGross = 0;
        private decimal inclDisc = 0;
        private decimal totalBillValue = 0;
        private decimal bED = 0;
        private decimal chargesVAT = 0;
        private decimal totalCharges = 0;
        private decimal chargesCST = 0;
        private decimal addlDiscBase = 0;
        private decimal inclAddlDiscBase = 0;
        private decimal inclAddlDisc = 0;
        private decimal totalDisc = 0;
        private decimal inclTotalDisc = 0;
        private decimal grossInCC = 0;
        private decimal discInCC = 0;
        private decimal vatInCC = 0;
        private decimal netInCC = 0;
        private decimal gmdInCC = 0;
        private decimal assValInCC = 0;
        private decimal otherCosts = 0;
        private decimal allocatedCosts = 0;
        private decimal iCValue = 0;
        private decimal allocatedTaxes = 0;
        private decimal allocatedTaxesInCC = 0;
        private decimal allocatedCharges = 0;
        private decimal allocatedChargesInCC = 0;
        private decimal allocatedDeduction = 0;
        private decimal allocatedDeductionInCC = 0;
        private decimal allocatedOtherCost = 0;
        private decimal allocatedOtherCostInCC = 0;
        private decimal totalValue = 0;
        private decimal totalValueInCC = 0;
        private decimal landedCostPerUnit = 0;
        private decimal landedCostPerUnitInCC = 0;
        /// <summary>
        /// Supplies _bodyDataSource, the line rows that the charge and discount-rate branches
        /// update; a null view model makes those branches throw when they reach the foreach.
        /// </summary>
        private ProductionFENTAZAPurchaseViewModel _viewModel;
        public decimal ChargesVAT { get => chargesVAT; set { chargesVAT = value; FirePropertyChanges("ChargesVAT"); } }
        public decimal ChargesCST { get => chargesCST; set { chargesCST = value; FirePropertyChanges("ChargesCST"); } }
        public decimal TotalCharges { get => totalCharges; set { totalCharges = value; FirePropertyChanges("TotalCharges"); } }
        public decimal BED { get => bED; set { bED = value; FirePropertyChanges("BED"); } }
        public decimal TotalBillValue { get => totalBillValue; set { totalBillValue = value; FirePropertyChanges("TotalBillValue"); } }
        public decimal InclGross { get => inclGross; set { inclGross = value; FirePropertyChanges("InclGross"); } }
        public decimal InclDisc { get => inclDisc; set { inclDisc = value; FirePropertyChanges("InclDisc"); } }
        public decimal AddlDiscBase { get => addlDiscBase; set { addlDiscBase = value; FirePropertyChanges("AddlDiscBase"); } }
        public decimal InclAddlDiscBase { get => inclAddlDiscBase; set { inclAddlDiscBase = value; FirePropertyChanges("InclAddlDiscBase"); } }
        public decimal InclAddlDisc { get => inclAddlDisc; set { inclAddlDisc = value; FirePropertyChanges("InclAddlDisc"); } }
        public decimal TotalDisc { get => totalDisc; set { totalDisc = value; FirePropertyChanges("TotalDisc"); } }
        public decimal InclTotalDisc { get => inclTotalDisc; set { inclTotalDisc = value; FirePropertyChanges("InclTotalDisc"); } }
        public int RowCount { get => rowCount; set { rowCount = value; FirePropertyChanges("RowCount"); } }
        public decimal UnitWeight { get => unitWeight; set { unitWeight = value; FirePropertyChanges("UnitWeight"); } }
        public decimal TotalWeight { get => totalWeight; set { totalWeight = value; FirePropertyChanges("TotalWeight"); } }
        public decimal AcceptedQty { get => acceptedQty; set { acceptedQty = value; FirePropertyChanges("AcceptedQty"); } }
        public decimal RejectedQty { get => rejectedQty; set { rejectedQty = value; FirePropertyChanges("RejectedQty"); } }
        public decimal TotalQty { get => totalQty; set { totalQty = value; FirePropertyChanges("TotalQty"); } }
        public decimal FreeQty { get => freeQty; set { freeQty = value; FirePropertyChanges("FreeQty"); } }
        public decimal GrossInCC { get => grossInCC; set { grossInCC = value; FirePropertyChanges("GrossInCC"); } }
        public decimal DiscInCC { get => discInCC; set { discInCC = value; FirePropertyChanges("DiscInCC"); } }
        public decimal VATInCC { get => vatInCC; set { vatInCC = value; FirePropertyChanges("VATInCC"); } }
        public decimal NetInCC { get => netInCC; set { netInCC = value; FirePropertyChanges("NetInCC"); } }
        public decimal GMDInCC { get => gmdInCC; set { gmdInCC = value; FirePropertyChanges("GMDInCC"); } }
        public decimal AssValInCC { get => assValInCC; set { assValInCC = value; FirePropertyChanges("AssValInCC"); } }
        public decimal Charges { get => charges; set { charges = value; FirePropertyChanges("Charges"); } }
        public decimal Deductions { get => deductions; set { deductions = value; FirePropertyChanges("Deductions"); } }
        public PrivoLia.MstType RoundoffType { get => roundoffType; set { roundoffType = value; FirePropertyChanges("RoundoffType"); } }
        public decimal BillDiscRate { get => billDiscRate; set { billDiscRate = value; FirePropertyChanges("BillDiscRate"); } }
        public decimal BillDisc { get => billDisc; set { billDisc = value; FirePropertyChanges("BillDisc"); } }
        public decimal Payments { get => payments; set { payments = value; FirePropertyChanges("Payments"); } }
        public decimal Adjusted { get => adjusted; set { adjusted = value; FirePropertyChanges("Adjusted"); } }
        public decimal Balance { get => balance; set { balance = value; FirePropertyChanges("Balance"); } }
        public decimal Qty { get => qty; set { qty = value; FirePropertyChanges("Qty"); } }
        public decimal QtyInBase { get => qtyInBase; set { qtyInBase = value; FirePropertyChanges("QtyInBase"); } }
        public decimal Gross { get => gross; set { gross = value; FirePropertyChanges("Gross"); } }
        public decimal Disc { get => disc; set { disc = value; FirePropertyChanges("Disc"); } }
        public decimal AddlDisc { get => addlDisc; set { addlDisc = value; FirePropertyChanges("AddlDisc"); } }
        public decimal AddlDiscRate { get => addlDiscRate; set { addlDiscRate = value; } }
        public decimal GrossMinusDisc { get => grossMinusDisc; set { grossMinusDisc = value; FirePropertyChanges("GrossMinusDisc"); } }
        public decimal AssVal { get => assVal; set { assVal = value; FirePropertyChanges("AssVal"); } }
        public decimal ST { get => st; set { st = value; FirePropertyChanges("ST"); } }
        public decimal EdCess { get => edCess; set { edCess = value; FirePropertyChanges("EdCess"); } }
        public decimal SHEdCess { get => shEdCess; set { shEdCess = value; FirePropertyChanges("SHEdCess"); } }
        public decimal VAT { get => vat; set { vat = value; FirePropertyChanges("VAT"); } }
        public decimal CST { get => cst; set { cst = value; FirePropertyChanges("CST"); } }
        public decimal Net { get => net; set { net = value; FirePropertyChanges("Net"); } }
        public decimal Roundoff { get => roundoff; set { roundoff = value; FirePropertyChanges("Roundoff"); } }
        public decimal BillValue { get => billValue; set { billValue = value; FirePropertyChanges("BillValue"); } }
        public decimal OtherCosts { get => otherCosts; set { otherCosts = value; FirePropertyChanges("OtherCosts"); } }
        public decimal AllocatedCosts { get => allocatedCosts; set { allocatedCosts = value; FirePropertyChanges("AllocatedCosts"); } }
        public decimal ICValue { get => iCValue; set { iCValue = value; FirePropertyChanges("ICValue"); } }
        public decimal TDSAmounttoDeduct { get => tdsAmounttoDeduct; set { tdsAmounttoDeduct = value; FirePropertyChanges("TDSAmounttoDeduct"); } }
        public decimal AfterTDS { get => afterTDS; set { afterTDS = value; FirePropertyChanges("AfterTDS"); } }
        public decimal AllocatedTaxes { get => allocatedTaxes; set { allocatedTaxes = value; FirePropertyChanges("AllocatedTaxes"); } }
        public decimal AllocatedTaxesInCC { get => allocatedTaxesInCC; set { allocatedTaxesInCC = value; FirePropertyChanges("AllocatedTaxesInCC"); } }
        public decimal AllocatedCharges { get => allocatedCharges; set { allocatedCharges = value; FirePropertyChanges("AllocatedCharges"); } }
        public decimal AllocatedChargesInCC { get => allocatedChargesInCC; set { allocatedChargesInCC = value; FirePropertyChanges("AllocatedChargesInCC"); } }
        public decimal AllocatedDeduction { get => allocatedDeduction; set { allocatedDeduction = value; FirePropertyChanges("AllocatedDeduction"); } }
        public decimal AllocatedDeductionInCC { get => allocatedDeductionInCC; set { allocatedDeductionInCC = value; FirePropertyChanges("AllocatedDeductionInCC"); } }
        public decimal AllocatedOtherCost { get => allocatedOtherCost; set { allocatedOtherCost = value; FirePropertyChanges("AllocatedOtherCost"); } }
        public decimal AllocatedOtherCostInCC { get => allocatedOtherCostInCC; set { allocatedOtherCostInCC = value; FirePropertyChanges("AllocatedOtherCostInCC"); } }
        public decimal TotalValue { get => totalValue; set { totalValue = value; FirePropertyChanges("TotalValue"); } }
        public decimal TotalValueInCC { get => totalValueInCC; set { totalValueInCC = value; FirePropertyChanges("TotalValueInCC"); } }
        public decimal LandedCostPerUnit { get => landedCostPerUnit; set { landedCostPerUnit = value; FirePropertyChanges("LandedCostPerUnit"); } }
        public decimal LandedCostPerUnitInCC { get => landedCostPerUnitInCC; set { landedCostPerUnitInCC = value; FirePropertyChanges("LandedCostPerUnitInCC"); } }

        /// <summary>
        /// The view model is kept for the instance's lifetime, so rows added to its _bodyDataSource
        /// later are still reached by the cascades below.
        /// </summary>
        public ProductionFENTAZAPurchaseSummaryData(ProductionFENTAZAPurchaseViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        void GetBillValueValue()
        {
            var exactBillValue = (net + totalCharges - deductions);
            BillValue = System.Math.Round(exactBillValue, 0, System.MidpointRounding.AwayFromZero);
            Roundoff = billValue - exactBillValue;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Drives every recalculation: because setters call back into this method, one assignment
        /// can re-enter it several times, and the order of the branches' assignments decides which
        /// derived values are current when each later notification fires.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            // With no subscribers the method returns before any dependent update, so values set on
            // an unbound instance leave BillValue, Roundoff, Balance and the other derived totals
            // stale.
            if (PropertyChanged == null)
                return;

            if (string.IsNullOrEmpty(propertyName))
                return;
            // Listeners hear about the changed property first, then get a separate notification
            // for each derived property the branch below assigns.
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            // A new Net changes the unrounded bill value, so BillValue and Roundoff are recomputed
            // for the current roundoff type.
            if (propertyName == "Net")
            {
                RoundoffCalculationUsingRoundoffType();
            }
            else if (propertyName.Equals("TotalCharges") || propertyName.Equals("Deductions") || propertyName.Equals("OtherCosts"))
            {
                // In bill-level mode BillDisc is a percentage of net plus charges minus
                // deductions, e.g. net 1000, charges 100, deductions 50 and rate 2 give 1050 × 2 /
                // 100 = 21. Assigning BillDisc also runs the BillDisc branch, which recomputes the
                // roundoff before the call below does it again.
                if (TalleTor.Constants.LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase == false)
                {
                    BillDisc = ((net + totalCharges - deductions) * ((billDiscRate) / 100));
                }
                
                // Runs in both modes, since charges and deductions enter the bill value whether or
                // not the discount is row-wise.
                RoundoffCalculationUsingRoundoffType();

                // Each body row recomputes its line-wise other costs after a header total it reads
                // has changed.
                foreach (var body in _viewModel._bodyDataSource)
                {
                    body.GetLineWiseOtherCosts();
                }
            }
            else if (propertyName == "RoundoffType")
            {
                // The flag stays true across the roundoff recalculation below, and the nested call
                // at the null check below clears it on its own return.
                isRoundoffTypeChanged = true;
                // Replacing null re-enters this method for RoundoffType: the nested call sets the
                // flag, recalculates and clears it, so the outer call's recalculation then runs
                // with the flag false and its Roundoff notification rebuilds BillValue, which
                // yields the same number.
                if (RoundoffType == null)
                    RoundoffType = new PrivoLia.MstType();

                if (RoundoffType != null)
                {
                    RoundoffCalculationUsingRoundoffType();
                }
                isRoundoffTypeChanged = false;
            }
            else if (propertyName == "Roundoff")
            {
                // When Roundoff is set from outside a roundoff-type change, BillValue follows it:
                // an unrounded value of 1049.60 with a roundoff of 0.40 gives 1050.00.
                if (isRoundoffTypeChanged == false)
                {
                    decimal exactBillValue = 0;
                    // In row-wise mode BillDisc is not subtracted, because the rate has been
                    // copied into the rows' DiscRate instead; this must match the same choice in
                    // RoundoffCalculationUsingRoundoffType or the two paths would disagree on
                    // BillValue.
                    if (TalleTor.Constants.LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase == true)
                    {
                        exactBillValue = (net + totalCharges - deductions);
                    }
                    else
                    {
                        exactBillValue = (net + totalCharges - deductions - billDisc);
                    }

                    BillValue = exactBillValue + roundoff;
                }
            }
            else if (propertyName.Equals("BillDiscRate"))
            {
                if (TalleTor.Constants.LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase == false)
                {
                    // The rate is applied to net plus charges minus deductions, before BillDisc is
                    // taken off, so the discount never compounds on itself.
                    BillDisc = ((net + totalCharges - deductions) * ((billDiscRate) / 100));
                    RoundoffCalculationUsingRoundoffType();
                }
                else
                {
                    // In row-wise mode the rate goes into each row's DiscRate, skipping rows that
                    // have no Product or whose Product.Id is zero or below; this branch itself
                    // does not recompute BillValue.
                    foreach (var detail in _viewModel._bodyDataSource)
                    {
                        if (detail.Product != null)
                        {
                            if (detail.Product.Id > 0)
                            {
                                detail.DiscRate = billDiscRate;
                            }
                        }
                    }
                }
            }
            else if (propertyName.Equals("BillDisc"))
            {
                // In row-wise mode BillDisc is not part of the bill value, so changing it leaves
                // BillValue and Roundoff alone.
                if (TalleTor.Constants.LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase == false)
                {
                    RoundoffCalculationUsingRoundoffType();
                }
            }
            else if (propertyName.Equals("BillValue") || propertyName.Equals("Payments") || propertyName.Equals("Adjusted"))
            {
                // Recomputed here as well as in the ICValue branch, so the total follows whichever
                // of its two parts changed last.
                TotalBillValue = iCValue + billValue;

                // With TDS set, the balance starts from the amount after TDS: bill 1050, TDS 10,
                // adjusted 40 and payments 500 give AfterTDS 1040 and Balance 500. Otherwise
                // AfterTDS is not assigned and Balance starts from BillValue.
                if (TDSAmounttoDeduct > 0)
                {
                    AfterTDS = billValue - tdsAmounttoDeduct;
                    Balance = afterTDS - adjusted - payments;
                }
                else
                {
                    Balance = billValue - adjusted - payments;
                }
            }
            else if (propertyName.Equals("TDSAmounttoDeduct"))
            {
                // Unlike the branch above, this also requires a positive BillValue before TDS is
                // taken off; a zero or negative bill falls through to a balance computed from
                // BillValue.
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
                // Keeps TotalBillValue equal to ICValue plus BillValue when only ICValue changes.
                TotalBillValue = iCValue + billValue;
            }
        }

        /// <summary>
        /// Computes the unrounded bill value for the current discount mode, rounds it according to
        /// RoundoffType.Name, and sets BillValue before Roundoff; Roundoff is then the rounded
        /// minus unrounded value, and its own branch rebuilds BillValue from those two, giving back
        /// the same number.
        /// </summary>
        private void RoundoffCalculationUsingRoundoffType()
        {
            decimal exactBillValue = 0;

            // Row-wise mode leaves BillDisc out, as in the Roundoff branch, because the discount
            // is already carried by the rows' rates.
            if (TalleTor.Constants.LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase == true)
            {
                exactBillValue = (net + totalCharges - deductions);
            }
            else
            {
                exactBillValue = (net + totalCharges - deductions - billDisc);
            }

            // Rounds to the nearest whole unit with halves away from zero: 1049.50 gives 1050 with
            // roundoff 0.50, and 1049.49 gives 1049 with roundoff -0.49.
            if (RoundoffType.Name == "Nearest Rupee")
            {
                BillValue = System.Math.Round(exactBillValue, 0, System.MidpointRounding.AwayFromZero);
                Roundoff = billValue - exactBillValue;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                // Always rounds up: 1049.10 gives 1050 with roundoff 0.90, and a negative -3.50
                // gives -3 with roundoff 0.50.
                BillValue = System.Math.Ceiling(exactBillValue);
                Roundoff = billValue - exactBillValue;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                // Always rounds down: 1049.90 gives 1049 with roundoff -0.90.
                BillValue = System.Math.Floor(exactBillValue);
                Roundoff = billValue - exactBillValue;
            }
            else if (RoundoffType.Name == "None")
            {
                // Leaves the bill unrounded, so Roundoff is zero and BillValue keeps its
                // fractional part.
                BillValue = exactBillValue;
                Roundoff = 0;
            }
            else
            {
                // Any other name, null included, falls back to nearest-unit rounding with halves
                // away from zero, the same as the first branch.
                BillValue = System.Math.Round(exactBillValue, 0, System.MidpointRounding.AwayFromZero);
                Roundoff = billValue - exactBillValue;
            }
        }
    }
}
