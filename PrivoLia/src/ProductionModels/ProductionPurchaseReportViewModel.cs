/*
 * Builds the XML filter requests for a production purchase report and computes the derived cost
 * columns and a totals row over its rows. The filter builders return either a ReportData or a
 * VoucherData element tree, with the date strings passed through unchanged. SummaryData fills the
 * shared _summaryData object, which is also the only element of _summaryDataSource, so anything
 * bound to that list sees the totals. The two GettingRemaining methods change the passed rows in
 * place and return the same list instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;


namespace PrivoLia.ProductionModels
{
    public class ProductionPurchaseReportViewModel
    {
        #region Declaration

        /// <summary>
        /// Used by SummaryData for the formula-driven part of the totals row.
        /// </summary>
        ListHelper lh = new ListHelper();
        TrailVersionHelper tvh = new TrailVersionHelper();

        /// <summary>
        /// This single instance holds the totals, and each SummaryData call overwrites only the
        /// properties it sums, so other properties keep their earlier values.
        /// </summary>
        public ProductionPurchaseReportData _summaryData;
        public List<ProductionPurchaseReportData> _reportDataSource;
        public List<ProductionPurchaseReportData> _summaryDataSource;
        public List<PartyMstData> PartyList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxPartyList;
        public List<PartyMstData> BranchList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;
        #endregion

        #region Constructor

        public ProductionPurchaseReportViewModel()
        {
            _summaryData = new ProductionPurchaseReportData();
            _reportDataSource = new List<ProductionPurchaseReportData>();
            _summaryDataSource = new List<ProductionPurchaseReportData>();
            // The same object is added, not a copy, so assigning a new object to _summaryData
            // later would leave this list showing the old totals.
            _summaryDataSource.Add(_summaryData);
            BranchList = new List<PartyMstData>();

        }
        #endregion

        #region General Method

        /// <summary>
        /// PendingTypeId is always set to AllPendings here, and the caller's menu item id is the
        /// only id sent.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement reportDataXEle = new XElement("ReportData",
              new XElement("Options",
                  new XAttribute("MenuItemId", menuItemId),
                  new XAttribute("PendingTypeId", Convert.ToInt32(LandevelEnums.PendingType.AllPendings)),
                  new XAttribute("FromDate", fromDate),
                  new XAttribute("ToDate", toDate)));
            return reportDataXEle;
        }

        /// <summary>
        /// Sends the logged-in user id and two MenuItemData children, opening first and then
        /// purchase, and passing the same id twice yields two identical elements.
        /// </summary>
        public XElement GetReportFilterXElement(int openMenuItemId, int purMenuItemId, string fromDate, string toDate)
        {
            XElement reportDataXEle = new XElement("ReportData",
              new XElement("Options",
                  new XAttribute("FromDate", fromDate),
                  new XAttribute("ToDate", toDate),
                  new XAttribute("UserId", LoginUserSession._userId)));

            reportDataXEle.Add(new XElement("MenuItemData",
                        new XAttribute("MenuItemId", openMenuItemId)));

            reportDataXEle.Add(new XElement("MenuItemData",
                      new XAttribute("MenuItemId", purMenuItemId)));
            return reportDataXEle;
        }

        public void SummaryData(List<ProductionPurchaseReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                // Looks two levels below bodyXEle for column definitions, and only those whose
                // Total attribute parses to 1 are summed, while a non-numeric Total makes
                // Convert.ToInt32 throw.
                foreach (var itemBind in bodyXEle.Elements().Elements())
                {
                    if (itemBind.Attribute("Total") != null)
                    {
                        int total = Convert.ToInt32(itemBind.Attribute("Total").Value);
                        if (total == 1)
                        {
                            if (itemBind.Attribute("Binding") != null)
                            {
                                string binding = itemBind.Attribute("Binding").Value;
                                // The name is checked only on the summary type, and each row's
                                // value is read by the same name and converted to decimal, where
                                // null becomes 0, so rows with Qty 2 and 3 give a summary Qty of
                                // 5, and the property must accept a decimal.
                                PropertyInfo prpInfo = _summaryData.GetType().GetProperty(binding);
                                if (prpInfo != null)
                                {
                                    _summaryData.GetType().GetProperty(binding).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(
                                       x.GetType().GetProperty(binding).GetValue(x, null))), null);
                                }
                            }
                        }
                    }
                }
            }
            // Runs even when bodyXEle is null, and only after the column sums have been written.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        /// <summary>
        /// The pending type goes in its own PendingTypeData child, apart from the dates and the
        /// menu item.
        /// </summary>
        public XElement GetPendingReportFilterXElement(int menuItemId, string fromDate, string toDate, int pendingTypeId)
        {
            XElement pendingReportDataXEle = new XElement("VoucherData",
                   new XElement("PendingVouchersData",
                       new XAttribute("FromDate", fromDate),
                        new XAttribute("ToDate", toDate),
                        new XAttribute("MenuItemId", menuItemId)));

            pendingReportDataXEle.Add(new XElement("PendingTypeData",
                     new XAttribute("PendingTypeId", pendingTypeId)));
            return pendingReportDataXEle;
        }

        /// <summary>
        /// A null list is returned as null, and otherwise each row is updated in place.
        /// </summary>
        public List<ProductionPurchaseReportData> GettingRemainingData(List<ProductionPurchaseReportData> list)
        {
            decimal qty;
            if (list != null)
            {
                foreach (ProductionPurchaseReportData data in list)
                {
                    qty = new decimal();
                    // Shares voucher-level charges by quantity: a row with TCCharges 100 and Qty
                    // 4, in a voucher whose rows total Qty 10, gets 100 / 10 * 4 = 40, and when
                    // the voucher quantity is 0 the charges stay as they are.
                    qty = list.Where(x => x.VoucherNo.Equals(data.VoucherNo)).Sum(x => x.Qty);
                    if (qty != 0)
                    {
                        data.TCCharges = data.TCCharges / qty * data.Qty;
                        data.TCDeductions = data.TCDeductions / qty * data.Qty;
                    }
                    // Landed 1000 with Credits 200 gives NoMV 800, and with Qty 40 CostPerKg is
                    // 20, while a row with Qty 0 keeps its previous CostPerKg.
                    data.Landed = data.Total + data.TCCharges - data.TCDeductions;
                    data.Credits = data.BED + data.EdCess + data.SHEdCess + data.VAT + data.CST + data.ServiceTax;
                    data.NoMV = data.Landed - data.Credits;
                    if (data.Qty != 0)
                        data.CostPerKg = data.NoMV / data.Qty;
                }

            }
            return list;
        }

        /// <summary>
        /// Numbers the rows from 1 in list order, so RNo follows whatever order the caller passes
        /// in.
        /// </summary>
        public List<ProductionPurchaseReportData> GettingRemainingDataForAddlDisc(List<ProductionPurchaseReportData> list, bool isMain)
        {
            int rNo = 0;
            foreach (ProductionPurchaseReportData data in list)
            {
                rNo++;
                data.RNo = rNo;
                data.Cenvat = data.BED + data.EdCess + data.SHEdCess + data.AddlDuty;
                data.Landed = data.Net + data.Cenvat + data.Freight + data.TotalTaxes;

                // The main path subtracts the twelve discount fields and stores each balance as
                // discount minus received, while the other path subtracts the Inv-prefixed fields
                // and leaves the balances untouched.
                if (isMain)
                {
                    data.Total = data.Landed - (data.QtyDisc + data.MouQtrlyDisc + data.MouYearlyDisc + data.ULBDisc + data.RegionalDisc
                                   + data.SpecialDisc + data.MonthlyDisc + data.QuaterlyDisc + data.YearlyDisc + data.LoyaltyBonus + data.AddTradeDisc + data.OtherDisc);

                    data.BalQtyDisc = data.QtyDisc - data.RecQtyDisc;
                    data.BalMouQtrlyDisc = data.MouQtrlyDisc - data.RecMouQtrlyDisc;
                    data.BalMouYearlyDisc = data.MouYearlyDisc - data.RecMouYearlyDisc;
                    data.BalULBDisc = data.ULBDisc - data.RecULBDisc;
                    data.BalRegionalDisc = data.RegionalDisc - data.RecRegionalDisc;
                    data.BalSpecialDisc = data.SpecialDisc - data.RecSpecialDisc;
                    data.BalMonthlyDisc = data.MonthlyDisc - data.RecMonthlyDisc;
                    data.BalQuaterlyDisc = data.QuaterlyDisc - data.RecQuaterlyDisc;
                    data.BalYearlyDisc = data.YearlyDisc - data.RecYearlyDisc;
                    data.BalLoyaltyBonus = data.LoyaltyBonus - data.RecLoyaltyBonus;
                    data.BalAddTradeDisc = data.AddTradeDisc - data.RecAddTradeDisc;
                    data.BalOtherDisc = data.OtherDisc - data.RecOtherDisc;

                }
                else
                    data.Total = data.Landed - (data.InvQtyDisc + data.InvMouQtrlyDisc + data.InvMouYearlyDisc + data.InvULBDisc + data.InvRegionalDisc
                                        + data.InvSpecialDisc + data.InvMonthlyDisc + data.InvQuaterlyDisc + data.InvYearlyDisc + data.InvLoyaltyBonus + data.InvAddTradeDisc + data.InvOtherDisc);


                // Total 1200 with Cenvat 200 gives NetOfCenvat 1000, and with Qty 50 AvgPrice is
                // 20, while a zero or negative Qty leaves AvgPrice unchanged.
                data.NetOfCenvat = data.Total - data.Cenvat;
                if (data.Qty > 0)
                    data.AvgPrice = data.NetOfCenvat / data.Qty;
            }
            return list;
        }
        #endregion
    }
}
