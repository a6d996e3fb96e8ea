/*
 * Builds the XML filters sent with pending-voucher report requests and fills a single totals row
 * for the report. BranchList is turned into checkbox entries headed by an "All" entry, and the
 * entries marked Selected in ComboCheckBoxBranchList decide which BranchesData elements the
 * raw-material filter carries. Both SummaryData overloads write sums of report rows into
 * _summaryData and then pass it to ListHelper for formula columns.
 */
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace PrivoLia
{
    public class DynamicPendingsReportViewModel
    {
        #region Variable Declaration

        /// <summary>
        /// Both SummaryData overloads update this object in place, so _summaryDataSource, which
        /// holds it, shows new totals without being rebuilt.
        /// </summary>
        public DynamicPendingsReportData _summaryData;

        public List<DynamicPendingsReportData> _reportDataSource;

        public List<DynamicPendingsReportData> _summaryDataSource;

        VoucherDataHelper voucherDataHelper;

        TrailVersionHelper tvh;
        #endregion

        #region Constructor

        public List<CommonMstData> BranchList;

        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;

        public DynamicPendingsReportViewModel()
        {
            tvh = new TrailVersionHelper();
            _summaryData = new DynamicPendingsReportData();
            _reportDataSource = new List<DynamicPendingsReportData>();
            _summaryDataSource = new List<DynamicPendingsReportData>();
            // The summary source is a one-item list holding the same object that SummaryData later
            // fills.
            _summaryDataSource.Add(_summaryData);
            voucherDataHelper = new VoucherDataHelper();
            ComboCheckBoxBranchList = new List<ReportSelectionCommonMstData>();
            BranchList = new List<CommonMstData>();
        }

        public List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            List<ReportSelectionCommonMstData> list = new List<ReportSelectionCommonMstData>();
            // The "All" entry uses id 0 and sits at index 0; the raw-material filter reads index 0
            // of ComboCheckBoxBranchList as "All", so that list must be built in this order.
            list.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (var item in BranchList)
            {
                ReportSelectionCommonMstData reportSelectionCommonMstData = new ReportSelectionCommonMstData(item.Id, item.Name);
                list.Add(reportSelectionCommonMstData);
            }
            return list;
        }

        public XElement GetPendingReportFilterXElement(string fromDate, string toDate, int pendingTypeId)
        {
            // Dates pass through as given strings; the user id comes from the login session.
            XElement xele = new XElement("VoucherData",
                     new XElement("PendingVouchersData",
                         new XAttribute("FromDate", fromDate),
                         new XAttribute("ToDate", toDate),
                         new XAttribute("PendingTypeId", pendingTypeId),
                         new XAttribute("UserId", LoginUserSession._userId))
                         );
            return xele;
        }

        public XElement GetProductionRawMaterialEstReportXElement(string fromDate, string toDate, int pendingTypeId)
        {
            XElement xele = new XElement("VoucherData",
                     new XElement("PendingVouchersData",
                         new XAttribute("FromDate", fromDate),
                         new XAttribute("ToDate", toDate),
                         new XAttribute("PendingTypeId", pendingTypeId),
                         new XAttribute("UserId", LoginUserSession._userId))
                         );

            #region Selecting List Of Branch
            // When nothing is selected, no BranchesData elements are added.
            List<ReportSelectionCommonMstData> reportSelectionCheckBoxBranchList = ComboCheckBoxBranchList.Where(x => x.Selected).ToList();
            if (reportSelectionCheckBoxBranchList != null && reportSelectionCheckBoxBranchList.Count > 0)
            {
                // "All" wins over single picks: with "All" and branch 5 ticked and three branches
                // loaded, three BranchesData elements are added, one per branch in BranchList.
                if (ComboCheckBoxBranchList[0].Selected)
                {
                    foreach (var item in BranchList)
                    {
                        XElement BranchesData = new XElement("BranchesData", new XAttribute("BranchId", item.Id));

                        xele.Add(BranchesData);
                    }
                }
                else
                {
                    // Without "All", each ticked entry adds one element using its own Id.
                    foreach (var item in reportSelectionCheckBoxBranchList)
                    {
                        XElement BranchesData = new XElement("BranchesData", new XAttribute("BranchId", item.Id));
                        xele.Add(BranchesData);
                    }
                }
            }
            #endregion

            return xele;
        }
        #endregion

        #region Public Method

        public void SummaryData(List<DynamicPendingsReportData> list, XElement formulaXEle)
        {
            PropertyInfo[] propertyInfos;
            propertyInfos = _summaryData.GetType().GetProperties();
            foreach (PropertyInfo info in propertyInfos)
            {
                var propertyType = info.PropertyType.Name.ToString();
                // Only properties whose type name is exactly "Decimal" are summed, so a nullable
                // decimal, whose type name is "Nullable`1", is skipped. An empty list sets each
                // one to 0.
                if (propertyType.Equals("Decimal"))
                {
                    _summaryData.GetType().GetProperty(info.Name).SetValue(
                        _summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(info.Name).
                        GetValue(x, null)))
                        );
                }
            }

            ListHelper lh = new ListHelper();
            // Called only after the decimal sums have been written into _summaryData.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        public void SummaryData(List<DynamicPendingsReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                // Only grandchildren of bodyXEle are read as column definitions, so columns nested
                // at any other depth are not totalled.
                foreach (XElement xE in bodyXEle.Elements().Elements())
                {
                    if (xE.Attribute("Total") != null)
                    {
                        // A Total value of 1 marks a column to sum; the value must parse as an
                        // integer, and Binding must name a property of the row type that converts
                        // to decimal. Properties not marked keep whatever value _summaryData
                        // already held.
                        int totalCol = Convert.ToInt32(xE.Attribute("Total").Value);
                        if (totalCol == 1)
                        {
                            if (xE.Attribute("Binding") != null)
                            {
                                string binding = xE.Attribute("Binding").Value;

                                _summaryData.GetType().GetProperty(binding).SetValue(
                                _summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(binding).
                                GetValue(x, null)))
                                );
                            }
                        }
                    }
                }
            }

            ListHelper lh = new ListHelper();
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        #endregion
    }
}
