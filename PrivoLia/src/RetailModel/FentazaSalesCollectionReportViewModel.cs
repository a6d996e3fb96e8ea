/*
 * Converts report XML into rows for a sales collection report and keeps one totals row.
 * GetReportFilterXElement builds the request XML from the logged-in user, the menu item, the date
 * range and BranchList. Response rows are parsed in one of two ways:
 * GetFentazaSalesCollectionDataList reads a fixed set of attributes and stores its result in
 * fentazaSalesCollectionReportDataList, while GetReportDataList maps attributes to properties by
 * reflection and numbers the rows. SummaryData then writes totals into _summaryData, which is also
 * the only item of _summaryDataSource, so both fields always refer to the same totals object.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor;
using TalleTor.LandevelEnums;

namespace PrivoLia.RetailModel
{
    public class FentazaSalesCollectionReportViewModel
    {
        #region Common Data

        public List<FentazaSalesCollectionReportData> fentazaSalesCollectionReportDataList;
        /// <summary>
        /// SummaryData overwrites this object's fields in place and never replaces the object, so
        /// the one-item _summaryDataSource list stays in step with it.
        /// </summary>
        public FentazaSalesCollectionReportData _summaryData;
        public List<FentazaSalesCollectionReportData> _summaryDataSource;
        VoucherDataHelper voucherDataHelper;
        /// <summary>
        /// Each entry becomes one BranchData element in the filter XML. An empty list yields a
        /// filter with only the Options element.
        /// </summary>
        public List<PartyMstData> BranchList;

        /// <summary>
        /// Every collection starts empty except _summaryDataSource, which holds the summary row
        /// from the start and so is never empty.
        /// </summary>
        public FentazaSalesCollectionReportViewModel()
        {
            fentazaSalesCollectionReportDataList = new List<FentazaSalesCollectionReportData>();
            _summaryData = new FentazaSalesCollectionReportData();
            _summaryDataSource = new List<FentazaSalesCollectionReportData>();
            _summaryDataSource.Add(_summaryData);

            voucherDataHelper = new VoucherDataHelper();
            BranchList = new List<PartyMstData>();
        }

        #endregion

        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            // The date strings are passed through unchanged. ReturnMenuItemId is always the
            // DayBook_Report value, whatever menuItemId is given.
            XElement RFEle = new XElement("ReportData",
                 new XElement("Options",
                     new XAttribute("UserId", LoginUserSession._userId),
                     new XAttribute("UserRoleId", LoginUserSession._userRoleId),
                     new XAttribute("MenuItemId", menuItemId),
                     new XAttribute("ReturnMenuItemId", Convert.ToInt32(MenuItemId.DayBook_Report)),
                     new XAttribute("FromDate", fromDate),
                     new XAttribute("ToDate", toDate)
                 ));

            // With two branches, for example, two BranchData siblings follow Options, each
            // carrying that branch's BaseData.Id as BranchId.
            foreach (var c in BranchList)
            {
                XElement beleBranchData = new XElement("BranchData",
                    new XAttribute("BranchId", c.BaseData.Id));
                RFEle.Add(beleBranchData);
            }
            return RFEle;
        }

        #region FENTAZA Sales Collection Report 

        /// <summary>
        /// Each direct child element becomes one row, in document order. The stored list is
        /// replaced, not appended to, so a second call discards earlier rows, and an empty dataXEle
        /// clears it.
        /// </summary>
        public List<FentazaSalesCollectionReportData> GetFentazaSalesCollectionDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<FentazaSalesCollectionReportData> voucherViewList = new List<FentazaSalesCollectionReportData>();

            foreach (XElement xele in dataXEle.Elements())
            {
                FentazaSalesCollectionReportData voucherview = GetFentazaSalesCollectionData(xele, formulaXEle);
                voucherViewList.Add(voucherview);
            }
            fentazaSalesCollectionReportDataList = voucherViewList;
            return voucherViewList;
        }

        /// <summary>
        /// Get Fentaza Sales Collection data
        /// </summary>
        /// <param name="reportDataXEle">ReportData XElement. </param>
        /// <param name="formulaXEle">Formula XElement</param>
        private FentazaSalesCollectionReportData GetFentazaSalesCollectionData(XElement reportDataXEle, XElement formulaXEle)
        {
            FentazaSalesCollectionReportData viewData = new FentazaSalesCollectionReportData();

            // Date, Month, Time, Branch, BillValue, Cash, Card, Refund and CreditVoucher are read
            // without a null check, so a row missing any of them throws NullReferenceException.
            // Convert.ToDecimal parses with the current culture and throws FormatException on
            // empty or non-numeric text.
            viewData.Date = reportDataXEle.Attribute("Date").Value;
            viewData.Month = reportDataXEle.Attribute("Month").Value;
            viewData.Time = reportDataXEle.Attribute("Time").Value;
            // VS, VN, VoucherNo, Net, Roundoff, Exchange and Gross are optional. When one is
            // absent, its property keeps the default of a new row.
            if (reportDataXEle.Attribute("VS") != null)
            {
                viewData.VS = reportDataXEle.Attribute("VS").Value;
            }
            if (reportDataXEle.Attribute("VN") != null)
            {
                viewData.VN = reportDataXEle.Attribute("VN").Value;
            }
            if (reportDataXEle.Attribute("VoucherNo") != null)
            {
                viewData.VoucherNo = reportDataXEle.Attribute("VoucherNo").Value;
            }
            viewData.Branch = reportDataXEle.Attribute("Branch").Value;
            if (reportDataXEle.Attribute("Net") != null)
            {
                viewData.Net = Convert.ToDecimal(reportDataXEle.Attribute("Net").Value);
            }
            if (reportDataXEle.Attribute("Roundoff") != null)
            {
                viewData.Roundoff = Convert.ToDecimal(reportDataXEle.Attribute("Roundoff").Value);
            }
            viewData.BillValue = Convert.ToDecimal(reportDataXEle.Attribute("BillValue").Value);
            viewData.Cash = Convert.ToDecimal(reportDataXEle.Attribute("Cash").Value);
            viewData.Card = Convert.ToDecimal(reportDataXEle.Attribute("Card").Value);
            viewData.Refund = Convert.ToDecimal(reportDataXEle.Attribute("Refund").Value);
            viewData.CreditVoucher = Convert.ToDecimal(reportDataXEle.Attribute("CreditVoucher").Value);
            if (reportDataXEle.Attribute("Exchange") != null) viewData.Exchange = Convert.ToDecimal(reportDataXEle.Attribute("Exchange").Value);
            if (reportDataXEle.Attribute("Gross") != null)
            {
                viewData.Gross = Convert.ToDecimal(reportDataXEle.Attribute("Gross").Value);
            }
            
            
            return viewData;
        }
        #endregion


        /// <summary>
        /// Rows are numbered from 1 in document order, so the third child gets RNo 3. Unlike
        /// GetFentazaSalesCollectionDataList, this method does not store its result in
        /// fentazaSalesCollectionReportDataList.
        /// </summary>
        public List<FentazaSalesCollectionReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<FentazaSalesCollectionReportData> repViewList = new List<FentazaSalesCollectionReportData>();
            int rNo = 0;
            foreach (XElement xele in dataXEle.Elements())
            {
                FentazaSalesCollectionReportData repDataView = GetReportData(xele);
                rNo = rNo + 1;
                repDataView.RNo = rNo;
                repViewList.Add(repDataView);
            }
            return repViewList;
        }

        public FentazaSalesCollectionReportData GetReportData(XElement xele)
        {
            FentazaSalesCollectionReportData reportData = new FentazaSalesCollectionReportData();
            // Walks every public property of the row. A property is set when an attribute of the
            // same name exists with non-empty text, and the value is converted according to the
            // property type's short name. Properties of any other type, including a nullable
            // decimal (whose type name is Nullable`1), are left at their defaults.
            System.Reflection.PropertyInfo[] _PropertyInfos = reportData.GetType().GetProperties();
            System.Collections.Generic.List<System.Xml.Linq.XElement> xEleList = new System.Collections.Generic.List<XElement>();

            foreach (var info in _PropertyInfos)
            {
                xEleList.Add(xele);
                if (xele.Attribute(info.Name) != null)
                {
                    // A missing or empty attribute is skipped rather than parsed, so this path
                    // does not throw on blank numbers the way the fixed mapping does.
                    if (!string.IsNullOrEmpty(xele.Attribute(info.Name).Value))
                    {
                        var prop = info.PropertyType.Name.ToString();
                        if (prop.Equals("Decimal"))
                        {
                            reportData.GetType().GetProperty(info.Name)
                                .SetValue(reportData, Convert.ToDecimal(xele.Attribute(info.Name).Value), null);
                        }
                        else if (prop.Equals("Int32"))
                        {
                            reportData.GetType().GetProperty(info.Name)
                                .SetValue(reportData, Convert.ToInt32(xele.Attribute(info.Name).Value), null);
                        }
                        else if (prop.Equals("CommonMstData"))
                        {
                            // Master-data properties are resolved from the attribute text taken as
                            // a name, with a new ListHelper created for each such property.
                            // Whatever the lookup returns is assigned as is.
                            reportData.GetType().GetProperty(info.Name)
                                .SetValue(reportData, new ListHelper().GetCommonMstDataByMstName(xele.Attribute(info.Name).Value), null);
                        }
                        else if (prop.Equals("PartyMstData"))
                        {
                            reportData.GetType().GetProperty(info.Name)
                            .SetValue(reportData,
                                    new ListHelper().GetPartyMstDataByPartyName(xele.Attribute(info.Name).Value), null);
                        }
                        else if (prop.Equals("ItemMstData"))
                        {
                            reportData.GetType().GetProperty(info.Name)
                                .SetValue(reportData,
                                    new ListHelper().GetItemMstDataByItemName(xele.Attribute(info.Name).Value), null);
                        }
                        else
                        {
                            // String properties get the attribute text verbatim.
                            if (prop.Equals("String"))
                            {
                                reportData.GetType().GetProperty(info.Name)
                                .SetValue(reportData, xele.Attribute(info.Name).Value, null);
                            }
                        }
                    }
                }
            }



            return reportData;
        }

        /// <summary>
        /// Totals the given rows into the shared summary row; it does not touch
        /// fentazaSalesCollectionReportDataList.
        /// </summary>
        public void SummaryData(List<FentazaSalesCollectionReportData> list, XElement formulaXEle)
        {
            // Each total is a LINQ Sum over the given rows, so an empty list sets every total to
            // zero. For example, Cash values of 100 and 250.50 give 350.50. A decimal sum that
            // exceeds the range of decimal throws OverflowException.
            _summaryData.Net = list.Sum(x => x.Net);
            _summaryData.Roundoff = list.Sum(x => x.Roundoff);
            _summaryData.BillValue = list.Sum(x => x.BillValue);
            _summaryData.Cash = list.Sum(x => x.Cash);
            _summaryData.Card = list.Sum(x => x.Card);
            _summaryData.Refund = list.Sum(x => x.Refund);
            _summaryData.CreditVoucher = list.Sum(x => x.CreditVoucher);
            _summaryData.Exchange = list.Sum(x => x.Exchange);
            _summaryData.Gross = list.Sum(x => x.Gross);
            _summaryData.Disc = list.Sum(x => x.Disc);
            ListHelper gm = new ListHelper();
            // The formula-driven step receives the same rows and the summary row only after the
            // ten fixed sums above have been written.
            gm.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
    }
}
