/*
 * Holds the row list and a single summary row for a production jobwork-in report, and builds the
 * XML filter elements sent with report and pending-voucher requests. The constructor creates the
 * summary row once and makes it the only item of the summary list. SummaryData and
 * UpdateSummaryData fill that same object, so the summary list reflects their results. SummaryData
 * sums the body columns marked for totals using reflection, then passes formula columns to the
 * list helper. UpdateSummaryData runs only that formula step.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System.Reflection;

namespace PrivoLia.ProductionModels
{
    public class ProductionJobworkInReportViewModel
    {
        public ProductionJobworkInReportData _summaryData;
        public List<ProductionJobworkInReportData> _reportDataSource;
        public List<ProductionJobworkInReportData> _summaryDataSource;

        public List<PartyMstData> PartyList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxPartyList;


        public List<PartyMstData> BranchList;
        ListHelper lh;
        TrailVersionHelper tvh;
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;

        public ProductionJobworkInReportViewModel()
        {
            lh = new ListHelper();
            tvh = new TrailVersionHelper();

            _summaryData = new ProductionJobworkInReportData();
            _reportDataSource = new List<ProductionJobworkInReportData>();
            _summaryDataSource = new List<ProductionJobworkInReportData>();
            // The list holds the same object as _summaryData, so later property sets on
            // _summaryData show through this list without adding it again.
            _summaryDataSource.Add(_summaryData);

            // PartyList and both combo lists are not created here and stay null until assigned.
            BranchList = new List<PartyMstData>(); 
        }

        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            // Builds <ReportData><Options MenuItemId FromDate ToDate/></ReportData>, and the date
            // strings are written exactly as passed, without parsing.
            XElement xmlData = new XElement("ReportData", new XElement("Options",
                                        new XAttribute("MenuItemId", menuItemId),
                                        new XAttribute("FromDate", fromDate),
                                        new XAttribute("ToDate", toDate)
                                         ));
            return xmlData;
        }

        public void SummaryData(List<ProductionJobworkInReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                // Elements().Elements() visits the grandchildren of the body element, that is, the
                // entries one level below its direct children.
                foreach (XElement item in bodyXEle.Elements().Elements())
                {
                    if (item.Attribute("Total") != null)
                    {
                        // Only a Total of 1 marks a column for summing, and a non-numeric Total
                        // makes Convert.ToInt32 throw.
                        int total = Convert.ToInt32(item.Attribute("Total").Value);
                        if (total == 1)
                        {
                            if (item.Attribute("Binding") != null)
                            {
                                string bindingname = item.Attribute("Binding").Value;
                                PropertyInfo PropInfo = _summaryData.GetType().GetProperty(bindingname);
                                if (PropInfo != null)
                                {
                                    // Each row's value for the bound property is read by
                                    // reflection, converted to decimal and summed; rows with 2 and
                                    // 3 give 5, and a null value converts to 0.
                                    _summaryData.GetType().GetProperty(bindingname).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(bindingname).GetValue(x, null))), null);
                                }
                            }
                        }
                    }
                }
            }

            // Runs even when bodyXEle is null, and always after the summed totals above have been
            // set.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        public XElement GetPendingReportFilterXElement(string fromDate, string toDate, int pendingTypeId)
        {
            // The logged-in user's id from the session is added alongside the date range and
            // pending type.
            XElement xmlData = new XElement("VoucherData", new XElement("PendingVouchersData",
                                        new XAttribute("FromDate", fromDate),
                                        new XAttribute("ToDate", toDate),
                                        new XAttribute("PendingTypeId", pendingTypeId),
                                        new XAttribute("UserId", LoginUserSession._userId)));

            return xmlData;
        }
        /// <summary>
        /// Unlike the overload above, it writes MenuItemId instead of UserId and puts PendingTypeId
        /// in a separate sibling PendingTypeData element.
        /// </summary>
        public XElement GetPendingReportFilterXElement(string fromDate, string toDate, int pendingTypeId, long menuItemId)
        {
            XElement xmlData = new XElement("VoucherData", new XElement("PendingVouchersData",
                                        new XAttribute("FromDate", fromDate),
                                        new XAttribute("ToDate", toDate),
                                        new XAttribute("MenuItemId", menuItemId)));
            xmlData.Add(new XElement("PendingTypeData", new XAttribute("PendingTypeId", pendingTypeId)));

            return xmlData;
        }

        public void UpdateSummaryData(List<ProductionJobworkInReportData> list, XElement formulaXEle)
        {
            // Recomputes only the formula-based summary fields, leaving totals set earlier by
            // SummaryData unchanged.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        /// <summary>
        /// Same shape as the menu overload, but with ProductId; the overload is picked by argument
        /// type, so an int argument selects the MenuItemId version.
        /// </summary>
        public XElement GetReportFilterXElement(long productId, string fromDate, string toDate)
        {
            XElement xmlData = new XElement("ReportData", new XElement("Options",
                                        new XAttribute("ProductId", productId),
                                        new XAttribute("FromDate", fromDate),
                                        new XAttribute("ToDate", toDate)
                                         ));
            return xmlData;
        }

    }
}
