/*
 * Builds the XML filter elements sent with production report and pending-voucher queries, and
 * keeps one summary row of totals for the report rows. The constructor creates that summary row
 * and puts the same instance into _summaryDataSource. SummaryData and UpdateSummaryData then fill
 * the row's properties in place, so the summary list shows the new totals without being rebuilt.
 * Column totals come from reflection over the report rows, and formula-driven values come from
 * ListHelper.
 */
namespace PrivoLia.ProductionModels
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using System;
    using TalleTor.Constants;
    using System.Reflection;
    using TalleTor.DataModel;
    using TalleTor.LandevelEnums;
    using TalleTor.Helpers;

    public class ProductionProductionReportViewModel
    {
        #region Report Management Vars
        /// <summary>
        /// Single summary row shared with _summaryDataSource; replacing this reference would leave
        /// the list pointing at the old row.
        /// </summary>
        public ProductionProductionReportData _summaryData;
        public List<ProductionProductionReportData> _reportDataSource;
        public List<ProductionProductionReportData> _summaryDataSource;
        public List<PartyMstData> PartyList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxPartyList;
        public List<PartyMstData> BranchList;
        ListHelper lh;
        TrailVersionHelper tvh;
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;
        /// <summary>
        /// PartyList and both ComboCheckBox lists are left null here and must be assigned before
        /// use.
        /// </summary>
        public ProductionProductionReportViewModel()
        {
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            _summaryData = new ProductionProductionReportData();
            _reportDataSource = new List<ProductionProductionReportData>();
            _summaryDataSource = new List<ProductionProductionReportData>();
            _summaryDataSource.Add(_summaryData);
            BranchList = new List<PartyMstData>();
        }
        public XElement GetReportFilterXElement(Int32 menuItemId, string fromDate, string toDate)
        {
            // Options carries both the caller's menu item id and the production planning menu item
            // id, converted to an integer.
            XElement trn = new XElement("ReportData",
                new XElement("Options",
                new XAttribute("MenuItemId", menuItemId),
                new XAttribute("PlanningMenuItemId", Convert.ToInt32(MenuItemId.ProductionPlanning)),
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate)
                ));

            return trn;
        }
        public void SummaryData(List<ProductionProductionReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                // Reads elements two levels below bodyXEle, so column definitions must sit inside
                // a child container, not directly under it.
                foreach (var ele in bodyXEle.Elements().Elements())
                {
                    if (ele.Attribute("Total") != null)
                    {
                        // Convert.ToInt32 throws on a non-numeric Total, and only the value 1
                        // marks a column for summing.
                        int total = Convert.ToInt32(ele.Attribute("Total").Value);
                        if (total == 1)
                        {
                            if (ele.Attribute("Binding") != null)
                            {
                                string propertyName = ele.Attribute("Binding").Value;
                                PropertyInfo propertyInfo = _summaryData.GetType().GetProperty(propertyName);
                                if (propertyInfo != null)
                                {

                                    // Sums the bound property over every row as decimal; for
                                    // example, Qty values 2 and 3 give 5, and an empty list gives
                                    // 0. SetValue throws if the summary property is not decimal.
                                    _summaryData.GetType().GetProperty(propertyName).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(propertyName).GetValue(x, null))), null);
                                }
                            }
                        }
                    }


                }
            }

            // Formula values are applied after the column sums, and this runs even when bodyXEle
            // is null.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);

        }
        #endregion

        #region Pending
        public XElement GetPendingReportFilterXElement(string fromDate, string toDate, int pendingTypeId, Int64 menuItemId)
        {
            XElement valData = new XElement("VoucherData",
                new XElement("PendingVouchersData",
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate),
                new XAttribute("MenuItemId", menuItemId)
                ));
            // PendingTypeData is added as a sibling of PendingVouchersData under the VoucherData
            // root.
            valData.Add(new XElement("PendingTypeData",
                     new XAttribute("PendingTypeId", pendingTypeId)
                     ));
            return valData;
        }
        /// <summary>
        /// Reapplies only the formula values; column totals from SummaryData stay as they were.
        /// </summary>
        public void UpdateSummaryData(List<ProductionProductionReportData> list, XElement formulaXEle)
        {
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
        /// <summary>
        /// A call with an int first argument binds to the Int32 menu-item overload, not this
        /// product overload.
        /// </summary>
        public XElement GetReportFilterXElement(Int64 productId, string fromDate, string toDate)
        {
            XElement trn = new XElement("ReportData",
                new XElement("Options",
                    new XAttribute("ProductId", productId),
                    new XAttribute("FromDate", fromDate),
                    new XAttribute("ToDate", toDate)
                ));
            return trn;
        }
        #endregion
    }
}
