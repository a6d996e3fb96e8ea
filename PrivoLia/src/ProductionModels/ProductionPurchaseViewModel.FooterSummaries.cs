/*
 * Rolls the line, payment, charge, other-cost and bill-adjustment grids of a production purchase
 * up into the shared _footerData totals. Every figure is a LINQ Sum over one grid's rows, written
 * into a footer field. UpdateFooterData handles the line grid. Each of the four small
 * Update...Summary methods handles one side grid, and UpdateSummaryValues runs three of them
 * together. The footer only reflects current rows after the matching method is called again, since
 * nothing here recomputes it on its own.
 */
using PrivoLia.TransactionsModel;
using TalleTor.DataModel;
using System.Collections.ObjectModel;
using System.Linq;

namespace PrivoLia.ProductionModels
{
    public partial class ProductionPurchaseViewModel
    {

        /// <summary>
        /// Overwrites every line-level footer total with a fresh sum over _bodyDataSource rather
        /// than adjusting the old value, so it is safe to call after any add, edit or delete. The
        /// collection is enumerated once per assigned field.
        /// </summary>
        public void UpdateFooterData()
        {
            // Sum over an empty grid gives zero, so a purchase with no lines leaves these totals
            // at zero rather than null. A null row in the collection would throw inside the
            // lambda.
            _footerData.PendingQty = _bodyDataSource.Sum(x => x.PendingQty);
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.QtyInBase = _bodyDataSource.Sum(x => x.QtyInBase);
            _footerData.PVPendingSetOffQty = _bodyDataSource.Sum(x => x.PVPendingSetOffQty);
            _footerData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _footerData.Disc = _bodyDataSource.Sum(x => x.Disc);
            _footerData.AddlDisc = _bodyDataSource.Sum(x => x.AddlDisc);
            _footerData.TotalDisc = _bodyDataSource.Sum(x => x.TotalDisc);
            _footerData.GrossMinusDisc = _bodyDataSource.Sum(x => x.GrossMinusDisc);
            _footerData.AssVal = _bodyDataSource.Sum(x => x.AssVal);
            _footerData.CustomsDuty = _bodyDataSource.Sum(x => x.CustomsDuty);
            _footerData.BED = _bodyDataSource.Sum(x => x.BED);
            _footerData.EdCess = _bodyDataSource.Sum(x => x.EdCess);
            _footerData.SHEdCess = _bodyDataSource.Sum(x => x.SHEdCess);
            _footerData.AddlDuty = _bodyDataSource.Sum(x => x.AddlDuty);
            _footerData.LWAC = _bodyDataSource.Sum(x => x.LWAC);
            _footerData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _footerData.CST = _bodyDataSource.Sum(x => x.CST);
            _footerData.Net = _bodyDataSource.Sum(x => x.Net);
            _footerData.GrossInCC = _bodyDataSource.Sum(x => x.GrossInCC);
            _footerData.DiscInCC = _bodyDataSource.Sum(x => x.DiscInCC);
            _footerData.LWC = _bodyDataSource.Sum(x => x.LWC);
            _footerData.AllocatedCharges = _bodyDataSource.Sum(x => x.AllocatedCharges);
            _footerData.AllocatedChargesInCC = _bodyDataSource.Sum(x => x.AllocatedChargesInCC);
            _footerData.AllocatedTaxes = _bodyDataSource.Sum(x => x.AllocatedTaxes);
            _footerData.AllocatedTaxesInCC = _bodyDataSource.Sum(x => x.AllocatedTaxesInCC);
            _footerData.AllocatedOtherCost = _bodyDataSource.Sum(x => x.AllocatedOtherCost);
            _footerData.AllocatedOtherCostInCC = _bodyDataSource.Sum(x => x.AllocatedOtherCostInCC);
            _footerData.TotalValue = _bodyDataSource.Sum(x => x.TotalValue);
            _footerData.TotalValueInCC = _bodyDataSource.Sum(x => x.TotalValueInCC);
            _footerData.AllocatedDeduction = _bodyDataSource.Sum(x => x.AllocatedDeduction);
            _footerData.AllocatedDeductionInCC = _bodyDataSource.Sum(x => x.AllocatedDeductionInCC);
            _footerData.LandedCost = _bodyDataSource.Sum(x => x.LandedCost);
            _footerData.LandedCostPerUnit = _bodyDataSource.Sum(x => x.LandedCostPerUnit);
            _footerData.LandedCostPerUnitInCC = _bodyDataSource.Sum(x => x.LandedCostPerUnitInCC);
            _footerData.VATInCC = _bodyDataSource.Sum(x => x.VATInCC);
            _footerData.NetInCC = _bodyDataSource.Sum(x => x.NetInCC);
            _footerData.TotalQty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.AcceptedQty = _bodyDataSource.Sum(x => x.AcceptedQty);
            _footerData.RejectedQty = _bodyDataSource.Sum(x => x.RejectedQty);
            _footerData.EDM = _bodyDataSource.Sum(x => x.EDM);
            _footerData.AVForED = _bodyDataSource.Sum(x => x.AVForED);
            _footerData.TotalExcise = _bodyDataSource.Sum(x => x.TotalExcise);
            _footerData.AVForVAT = _bodyDataSource.Sum(x => x.AVForVAT);
            _footerData.TotalTaxes = _bodyDataSource.Sum(x => x.TotalTaxes);

            // inv and receipt 
            _footerData.InvQtyDisc= _bodyDataSource.Sum(x => x.InvQtyDisc);
            // In each Inv/Rec/total triple from here to the other-discount group, the footer's Rec
            // field is summed from the row's Bal field, while the Inv and plain fields come from
            // row fields of the same name.
            _footerData.RecQtyDisc= _bodyDataSource.Sum(x => x.BalQtyDisc);
            _footerData.QtyDisc = _bodyDataSource.Sum(x => x.QtyDisc);

            _footerData.InvMouQtrlyDisc = _bodyDataSource.Sum(x => x.InvMouQtrlyDisc);
            _footerData.RecMouQtrlyDisc = _bodyDataSource.Sum(x => x.BalMouQtrlyDisc);
            _footerData.MouQtrlyDisc = _bodyDataSource.Sum(x => x.MouQtrlyDisc);

            _footerData.InvMouYearlyDisc = _bodyDataSource.Sum(x => x.InvMouYearlyDisc);
            _footerData.RecMouYearlyDisc = _bodyDataSource.Sum(x => x.BalMouYearlyDisc);
            _footerData.MouYearlyDisc = _bodyDataSource.Sum(x => x.MouYearlyDisc);

            _footerData.InvULBDisc = _bodyDataSource.Sum(x => x.InvULBDisc);
            _footerData.RecULBDisc = _bodyDataSource.Sum(x => x.BalULBDisc);
            _footerData.ULBDisc = _bodyDataSource.Sum(x => x.ULBDisc);

            _footerData.InvRegionalDisc = _bodyDataSource.Sum(x => x.InvRegionalDisc);
            _footerData.RecRegionalDisc = _bodyDataSource.Sum(x => x.BalRegionalDisc);
            _footerData.RegionalDisc = _bodyDataSource.Sum(x => x.RegionalDisc);

            _footerData.InvSpecialDisc = _bodyDataSource.Sum(x => x.InvSpecialDisc);
            _footerData.RecSpecialDisc = _bodyDataSource.Sum(x => x.BalSpecialDisc);
            _footerData.SpecialDisc = _bodyDataSource.Sum(x => x.SpecialDisc);

            _footerData.InvMonthlyDisc = _bodyDataSource.Sum(x => x.InvMonthlyDisc);
            _footerData.RecMonthlyDisc = _bodyDataSource.Sum(x => x.BalMonthlyDisc);
            _footerData.MonthlyDisc = _bodyDataSource.Sum(x => x.MonthlyDisc);

            _footerData.InvQuaterlyDisc = _bodyDataSource.Sum(x => x.InvQuaterlyDisc);
            _footerData.RecQuaterlyDisc = _bodyDataSource.Sum(x => x.BalQuaterlyDisc);
            _footerData.QuaterlyDisc = _bodyDataSource.Sum(x => x.QuaterlyDisc);

            _footerData.InvYearlyDisc = _bodyDataSource.Sum(x => x.InvYearlyDisc);
            _footerData.RecYearlyDisc = _bodyDataSource.Sum(x => x.BalYearlyDisc);
            _footerData.YearlyDisc = _bodyDataSource.Sum(x => x.YearlyDisc);

            _footerData.InvLoyaltyBonus = _bodyDataSource.Sum(x => x.InvLoyaltyBonus);
            _footerData.RecLoyaltyBonus = _bodyDataSource.Sum(x => x.BalLoyaltyBonus);
            _footerData.LoyaltyBonus = _bodyDataSource.Sum(x => x.LoyaltyBonus);

            _footerData.InvAddTradeDisc = _bodyDataSource.Sum(x => x.InvAddTradeDisc);
            _footerData.RecAddTradeDisc = _bodyDataSource.Sum(x => x.BalAddTradeDisc);
            _footerData.AddTradeDisc = _bodyDataSource.Sum(x => x.AddTradeDisc);

            _footerData.InvOtherDisc = _bodyDataSource.Sum(x => x.InvOtherDisc);
            _footerData.RecOtherDisc = _bodyDataSource.Sum(x => x.BalOtherDisc);
            _footerData.OtherDisc = _bodyDataSource.Sum(x => x.OtherDisc);

            // Built from footer fields assigned just above, not from the rows, so it must stay
            // after all twelve discount groups. Moving it earlier would add stale totals from the
            // previous call. Inv and Rec variants are left out, so with OtherDisc 5, QtyDisc 3 and
            // every other discount 0 it comes to 8.
            _footerData.TotAddDiscs = _footerData.OtherDisc + _footerData.AddTradeDisc + _footerData.LoyaltyBonus + _footerData.YearlyDisc +
                _footerData.QuaterlyDisc + _footerData.MonthlyDisc + _footerData.SpecialDisc + _footerData.RegionalDisc + _footerData.ULBDisc +
                _footerData.MouYearlyDisc + _footerData.MouQtrlyDisc + _footerData.QtyDisc;


            // These sums come after TotAddDiscs and play no part in it. Each is again a plain
            // total over the line rows.
            _footerData.Cenvat = _bodyDataSource.Sum(x => x.Cenvat);
            _footerData.NetOfCenvat = _bodyDataSource.Sum(x => x.NetOfCenvat);
            _footerData.AvgPrice = _bodyDataSource.Sum(x => x.AvgPrice);
            _footerData.TotalCSTVAT = _bodyDataSource.Sum(x => x.TotalCSTVAT);
            _footerData.NOC = _bodyDataSource.Sum(x => x.NOC);

        }

        /// <summary>
        /// Sets Payments to the total Amount of the payment rows, or zero when there are none.
        /// </summary>
        public void UpdatePaymentsSummary()
        {
            _footerData.Payments = _paymentsDataSource.Sum(x => x.Amount);
        }

        /// <summary>
        /// Fills two footer fields from the same taxable-charges grid: Deductions from each row's
        /// Deductions and Charges from each row's TotalCharges.
        /// </summary>
        public void UpdateChargedDeductionsSummary()
        {
            _footerData.Deductions = _taxableChargesDataSource.Sum(x => x.Deductions);
            _footerData.Charges = _taxableChargesDataSource.Sum(x => x.TotalCharges);
        }

        /// <summary>
        /// Sets OtherCosts to the total Amount of the other-cost rows. UpdateSummaryValues does not
        /// call this method, so it has to be invoked on its own when those rows change.
        /// </summary>
        public void UpdateOtherCostsSummary()
        {
            _footerData.OtherCosts = _otherCostsDataSource.Sum(x => x.Amount);
        }
        /// <summary>
        /// Sets Adjusted to the total of the Adjustments column of the bill-adjustment rows.
        /// </summary>
        public void UpdateBillsAdjustmentsSummary()
        {
            _footerData.Adjusted = _billsAdjustmentsDataSource.Sum(x => x.Adjustments);
        }

        /// <summary>
        /// Refreshes Adjusted, Deductions, Charges and Payments in one call. The three sums read
        /// separate collections, so their order does not change the results. It leaves the line
        /// totals from UpdateFooterData and OtherCosts untouched.
        /// </summary>
        public void UpdateSummaryValues()
        {
            UpdateBillsAdjustmentsSummary();
            UpdateChargedDeductionsSummary();
            UpdatePaymentsSummary();

        }
    }
}
