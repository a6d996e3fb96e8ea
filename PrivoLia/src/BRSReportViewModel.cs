/*
 * Turns XML transaction elements into BRSReportData rows and keeps a one-row total of their debits
 * and credits. The constructor loads branch and bank-account lists for combo boxes through
 * ListHelper. GetReportFilterXElement builds the request options. GetReportData maps attributes
 * onto properties by name. GetReportDataListTrailVersion instead joins each row to its voucher and
 * its BRS element by key. Calling SummaryData with the built rows refreshes the totals that
 * _summaryDataSource exposes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Reflection;
using System.Xml.Linq;

using PrivoLia;
using System.Windows.Controls;



using TalleTor;

using LHelper = TalleTor.Helpers;



using TalleTor.Constants;

namespace PrivoLia
{
    public class BRSReportViewModel
    {
        /// <summary>
        /// The only item in _summaryDataSource, so SummaryData updates that list's row in place
        /// without re-adding it.
        /// </summary>
        public BRSReportData _summaryData;
        public BRSReportData _balanceCalculationData;

        public List<BRSReportData> _reportDataSource;
        public List<BRSReportData> _summaryDataSource;

        #region Variables

        LHelper.VoucherDataHelper voucherDataHelper;
        LHelper.ListHelper lh;

        public List<PartyMstData> BranchList;
        public List<PartyMstData> BankAccountList;

        #endregion

        public BRSReportViewModel()
        {
            _summaryData = new BRSReportData();
            _balanceCalculationData = new BRSReportData();

            _reportDataSource = new List<BRSReportData>();
            _summaryDataSource = new List<BRSReportData>();
            _summaryDataSource.Add(_summaryData);

            voucherDataHelper = new LHelper.VoucherDataHelper();
            lh = new LHelper.ListHelper();

            // Must run after lh is assigned, since both lists are fetched through it.
            AssignDataToComboBoxItemsSourceList();
        }

        private void AssignDataToComboBoxItemsSourceList()
        {
            BranchList = lh.GetTop50PartyMstDataList(TalleTor.LandevelEnums.MstTypeId.Branch);

            BankAccountList = lh.GetTop50PartyMstDataList(new MstTypeGroup().BankODAssetsAccountsGroup);
        }

        /// <summary>
        /// For example, (5, "a", "b") yields &lt;ReportData&gt;&lt;Options MenuItemId="5"
        /// FromDate="a" ToDate="b"/&gt;&lt;/ReportData&gt;; the date strings are passed through
        /// unchanged.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement rxele = new XElement("ReportData",
                                                new XElement("Options",
                                                                    new XAttribute("MenuItemId", menuItemId),
                                                                    new XAttribute("FromDate", fromDate),
                                                                    new XAttribute("ToDate", toDate)
                                                            )
                                         );

            return rxele;
        }

        public List<BRSReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<BRSReportData> reportDataList = new List<BRSReportData>();
            // One row per direct child element, in document order; an element with no children
            // gives an empty list.
            foreach (var xEle in dataXEle.Elements())
            {
                var reportData = GetReportData(xEle);

                reportDataList.Add(reportData);
            }

            return reportDataList;
        }

        /// <summary>
        /// Sets each public property whose name exactly matches an attribute name (XML names are
        /// case-sensitive). Only Decimal, Int32 and String properties are set; other property
        /// types, absent attributes and empty attribute values leave the property at its default.
        /// </summary>
        public BRSReportData GetReportData(XElement xele)
        {
            BRSReportData reportData = new BRSReportData();
            PropertyInfo[] pis = reportData.GetType().GetProperties();

            List<XElement> formulaXNodes = new List<XElement>();
            foreach (var pi in pis)
            {
                formulaXNodes.Add(xele);   // <---------------- FORMULA added

                if (xele.Attribute(pi.Name) != null)
                {
                    if (string.IsNullOrEmpty(xele.Attribute(pi.Name).Value))
                        continue;

                    var p = pi.PropertyType.Name.ToString();
                    if (p.Equals("Decimal"))
                    {
                        // Convert.ToDecimal uses the invariant culture, so attribute text such as
                        // "1234.50" parses the same under any current culture.
                        reportData.GetType().GetProperty(pi.Name).SetValue(reportData, Convert.ToDecimal(xele.Attribute(pi.Name).Value, System.Globalization.CultureInfo.InvariantCulture), null);
                    }
                    else if (p.Equals("Int32"))
                    {
                        // Non-numeric text throws FormatException, which aborts the whole row.
                        reportData.GetType().GetProperty(pi.Name).SetValue(reportData, Convert.ToInt32(xele.Attribute(pi.Name).Value), null);
                    }
                    else if (p.Equals("String"))
                    {
                        reportData.GetType().GetProperty(pi.Name).SetValue(reportData, xele.Attribute(pi.Name).Value, null);
                    }
                }
            }

            return reportData;
        }

        public void SummaryData(List<BRSReportData> list)
        {
            // Sum over an empty list gives 0, so the totals reset when no rows are passed.
            _summaryData.Debit = list.Sum(x => x.Debit);
            _summaryData.Credit = list.Sum(x => x.Credit);
        }

        /// <summary>
        /// Each data element must carry MenuItemId, TransId, Date, BRSId, Debit, Credit,
        /// InstrumentNo, InstrumentDate and InstrumentDetails; a missing one throws
        /// NullReferenceException on .Value. ContraAccountId alone is optional.
        /// </summary>
        public List<BRSReportData> GetReportDataListTrailVersion(List<XElement> dataXEleList, 
            List<XElement> brsXEleList, 
            XElement voucherXEle)
        {
            List<BRSReportData> reportDataList = new List<BRSReportData>();

            foreach (var xele in dataXEleList)
            {
                var menuItemId = Convert.ToInt32(xele.Attribute("MenuItemId").Value);
                var trasnId = Convert.ToInt64(xele.Attribute("TransId").Value);

                // A voucher matches only when both MenuItemId and TransId are equal.
                var voucherXEleQueriable = voucherXEle.Elements().Where(
                    x => Convert.ToInt32(x.Attribute("MenuItemId").Value).Equals(menuItemId) &&
                        Convert.ToInt64(x.Attribute("TransId").Value).Equals(trasnId)
                    ).ToList();

                // Only the first match is used; with no match, indexing the empty list throws
                // ArgumentOutOfRangeException.
                var voucherXEleList = voucherXEleQueriable[0];

                var reportData = new BRSReportData();

                // Reformatted to the current culture's short date pattern; InstrumentDate and
                // ClearDate are handled the same way.
                reportData.Date = Convert.ToDateTime(xele.Attribute("Date").Value).ToShortDateString();
                // VS and VN joined by one space, e.g. "A" and "12" give "A 12".
                reportData.VoucherNo = voucherXEleList.Attribute("VS").Value +" "+ voucherXEleList.Attribute("VN").Value;

                if (xele.Attribute("ContraAccountId") != null)
                    reportData.Party = lh.GetPartyMstData(Convert.ToInt64(xele.Attribute("ContraAccountId").Value)).BaseData.Name;
                reportData.Debit = Convert.ToDecimal(xele.Attribute("Debit").Value);
                reportData.Credit = Convert.ToDecimal(xele.Attribute("Credit").Value);
                reportData.InstrumentNo = xele.Attribute("InstrumentNo").Value;
                reportData.InstrumentDate = Convert.ToDateTime(xele.Attribute("InstrumentDate").Value).ToShortDateString();
                reportData.InstrumentDetails = xele.Attribute("InstrumentDetails").Value;

                // Rows are joined to BRS elements by integer BRSId, and only the first match is
                // read.
                var matchedBrsXEleList = brsXEleList.Where(x => Convert.ToInt32(x.Attribute("BRSId").Value).Equals(
                    Convert.ToInt32(xele.Attribute("BRSId").Value))).ToList();

                // ToList never returns null, so the branch taken depends only on the count.
                if (matchedBrsXEleList != null && matchedBrsXEleList.Count > 0 )
                {
                    if (matchedBrsXEleList[0].Attribute("Cleared") != null)
                    {
                        reportData.Cleared = Convert.ToInt32(matchedBrsXEleList[0].Attribute("Cleared").Value);
                    }

                    if (matchedBrsXEleList[0].Attribute("ClearDate") != null)
                    {
                        reportData.ClearDate = Convert.ToDateTime(matchedBrsXEleList[0].Attribute("ClearDate").Value).ToShortDateString();
                    }

                    // An empty or absent Status falls back to "Uncleared"; Cleared and ClearDate
                    // keep their defaults when absent.
                    if (matchedBrsXEleList[0].Attribute("Status") != null)
                    {
                        reportData.Status = matchedBrsXEleList[0].Attribute("Status").Value;

                        if (string.IsNullOrEmpty(reportData.Status))
                            reportData.Status = "Uncleared";
                    }
                    else
                    {
                        reportData.Status = "Uncleared";
                    }

                    reportDataList.Add(reportData);
                }
                else
                {
                    // With no BRS element the row is still kept, marked as not cleared.
                    reportData.Cleared = 0;
                    reportData.Status = "Uncleared";

                    reportDataList.Add(reportData);
                    continue;
                }
            }

            return reportDataList;
        }
    }
}
