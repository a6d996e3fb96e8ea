/*
 * Recomputes the cost figures of every purchase row for two menu modes, then refreshes the footer,
 * and fills a fixed list of instrument type names. Each row's share of its PVNo group's
 * TotalTCCharges and TotalTCDeductions is set by its quantity. Freight, tax totals, rounded landed
 * cost, value after discounts, NetOfCenvat, NOC and AvgPrice follow from that share. Rows are
 * changed in place in _bodyDataSource, and UpdateFooterData runs only after every row is done.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrivoLia.ProductionModels
{
	public partial class ProductionPurchaseViewModel
	{
        public void GetAdditionalDiscCalculations()
        {
            {
                // Only these two menu ids recompute rows; any other id goes straight to
                // UpdateFooterData with the rows left as they are.
                if (_menuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.PurchaseByChairmanLocalPOVchr))
                {
                    foreach (ProductioPurchaseBodyData data in _bodyDataSource)
                    {
                        decimal totalQty = new decimal();
                        // Sums Qty over every row with the same PVNo, this row included, so each
                        // row takes a share in proportion to its quantity.
                        totalQty = _bodyDataSource.Where(x => x.PVNo.Equals(data.PVNo)).Sum(x => x.Qty);
                        if (totalQty != 0)
                        {
                            // For example, TotalTCCharges 300, group quantity 30 and row Qty 10
                            // give TCCharges 100. When the group quantity is zero, the earlier
                            // TCCharges and TCDeductions are kept.
                            data.TCCharges = (data.TotalTCCharges / totalQty) * data.Qty;
                            data.TCDeductions = (data.TotalTCDeductions / totalQty) * data.Qty;
                        }
                        data.FreightAmount = data.TCCharges - data.TCDeductions;
                        data.TotalCSTVAT = data.VAT + data.CST;
                        data.Cenvat = data.BED + data.EdCess + data.SHEdCess + data.AddlDuty + data.VAT;
                        decimal landedCost = data.Net + data.TCCharges - data.TCDeductions;
                        // Landed cost is rounded to whole units with halves away from zero, so
                        // 1234.5 becomes 1235 and -2.5 becomes -3.
                        data.LandedCost = Math.Round(landedCost, 0, MidpointRounding.AwayFromZero);
                        data.TotalValue = data.LandedCost - (data.QtyDisc + data.MouQtrlyDisc + data.MouYearlyDisc + data.ULBDisc + data.RegionalDisc + data.SpecialDisc + data.MonthlyDisc + data.QuaterlyDisc + data.YearlyDisc + data.LoyaltyBonus + data.AddTradeDisc + data.OtherDisc);
                        data.NetOfCenvat = data.TotalValue - data.Cenvat;
                        data.NOC = data.LandedCost - data.Cenvat;
                        // AvgPrice is only set for a positive Qty; otherwise its earlier value
                        // stays.
                        if (data.Qty > 0)
                            data.AvgPrice = data.NetOfCenvat / data.Qty;
                    }
                }
                else if (_menuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.PurchaseByChairmanImportPOVchr))
                {
                    foreach (ProductioPurchaseBodyData data in _bodyDataSource)
                    {
                        decimal totalQty = new decimal();
                        totalQty = _bodyDataSource.Where(x => x.PVNo.Equals(data.PVNo)).Sum(x => x.Qty);
                        if (totalQty != 0)
                        {
                            data.TCCharges = (data.TotalTCCharges / totalQty) * data.Qty;
                            data.TCDeductions = (data.TotalTCDeductions / totalQty) * data.Qty;
                        }
                        data.FreightAmount = data.TCCharges - data.TCDeductions;
                        data.TotalCSTVAT = data.VAT + data.CST;
                        data.Cenvat = data.BED + data.EdCess + data.SHEdCess + data.AddlDuty + data.VAT;
                        decimal landedCost = data.Net + data.TCCharges - data.TCDeductions;
                        data.LandedCost = Math.Round(landedCost, 0, MidpointRounding.AwayFromZero);
                        // The import branch subtracts the Inv-prefixed discount fields where the
                        // local branch uses the plain ones; all other steps match.
                        data.TotalValue = data.LandedCost - (data.InvQtyDisc + data.InvMouQtrlyDisc + data.InvMouYearlyDisc + data.InvULBDisc + data.InvRegionalDisc + data.InvSpecialDisc + data.InvMonthlyDisc + data.InvQuaterlyDisc + data.InvYearlyDisc + data.InvLoyaltyBonus + data.InvAddTradeDisc + data.InvOtherDisc);
                        data.NetOfCenvat = data.TotalValue - data.Cenvat;
                        data.NOC = data.LandedCost - data.Cenvat;
                        if (data.Qty > 0)
                            data.AvgPrice = data.NetOfCenvat / data.Qty;
                    }
                }
                UpdateFooterData();
            }
        }

        public void InstrumentTypeList()
        {
            // A new list is made on each call, so calling it again does not add the entries twice.
            InstrumentTypesList = new List<string>();
            InstrumentTypesList.Add("Cash");
            InstrumentTypesList.Add("Cheque");
            InstrumentTypesList.Add("RTGS");
        }
	}
}
