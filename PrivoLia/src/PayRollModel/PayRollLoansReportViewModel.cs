/*
 * Supports payroll loan reports. It builds XML filter elements from a date range, the logged-in
 * user and a menu item or pending type. It turns each child of a result element into a typed row
 * by matching attribute names to property names, and numbers the rows. It also supplies fixed
 * month and year lists for selectors. A pay-location list with a leading "All" entry is built from
 * the master entries loaded in the constructor.
 */
namespace PrivoLia.PayRollModel {
    using TalleTor;
    using TalleTor.DataModel;
    using TalleTor.Helpers;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Reflection;
    using System.Windows;
    using System.Xml.Linq;
    using TalleTor.Constants;

    public class PayRollLoansReportViewModel {
        #region Fields
        public PayRollLoansListingReportData _summaryData;
        public List<PayRollLoansListingReportData> _reportDataSource;
        public List<PayRollLoansListingReportData> _summaryDataSource;

        public List<CommonMstData> PayLocationsList;
        public List<ReportSelectionCommonMstData> ComboCBPayLocationsList;
        #endregion

        #region Constructors
        public PayRollLoansReportViewModel() {
            _summaryData = new PayRollLoansListingReportData();
            _reportDataSource = new List<PayRollLoansListingReportData>();
            _summaryDataSource = new List<PayRollLoansListingReportData>();
            // The summary list starts with _summaryData as its only item, so a consumer that needs
            // a list can show the single summary row.
            _summaryDataSource.Add(_summaryData);
            // Loads the master entries of the payroll-process location type once, when the view
            // model is built. GetComboCheckBoxPayLocationsList reads them later.
            PayLocationsList = new ListHelper().GetCommonMstDataList(LandevelEnums.MstTypeId.EmployeeMstLocationForPayRollProcess);
            ComboCBPayLocationsList = new List<ReportSelectionCommonMstData>();
        }
        #endregion

        #region GetReportFilterXElementForPending
        /// <summary>
        /// All four values sit as attributes on the root element, and the dates are passed through
        /// as given. For example, pendingTypeId 2 yields &lt;ReportData FromDate=… ToDate=…
        /// UserId=… PendingTypeId="2"/&gt;.
        /// </summary>
        public XElement GetReportFilterXElementForPending(int pendingTypeId, string fromDate, string toDate) {
            XElement xEle = new XElement("ReportData",
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate),
                new XAttribute("UserId", LoginUserSession._userId),
                new XAttribute("PendingTypeId", pendingTypeId));
            return xEle;
        }
        #endregion

        #region GetReportFilterXElement
        public XElement GetReportFilterXElement(int menuitemId, string fromDate, string toDate) {
            XElement xEle = new XElement("ReportData",
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate),
                new XAttribute("UserId", LoginUserSession._userId),
                new XAttribute("MenuItemId", menuitemId));
            return xEle;
        }
        #endregion

        #region GetReportFilterXElementForDeductions
        public XElement GetReportFilterXElementForDeductions(int menuitemId, string fromDate, string toDate) {
            XElement xEle = new XElement("ReportData",
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate),
                new XAttribute("MenuItemId", menuitemId),
                new XAttribute("UserId", LoginUserSession._userId));
            // Two Options children are appended to the root, each naming a fixed deductions menu
            // item taken from the enum (not-accounted and posted). They do not depend on
            // menuitemId, which goes only on the root.
            XElement optionsEle = new XElement("Options",
            new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.PayRoll_Report_NosStaff_DeductionsNotAccounted)));

            XElement optionsEle1 = new XElement("Options",
                new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.PayRoll_Report_NosStaff_DeductionsPosted)));

            xEle.Add(optionsEle,optionsEle1);
            return xEle;
        }
        #endregion

        #region GetReportDataList
        /// <summary>
        /// Direct children of dataXEle are read in document order, and each becomes one row. An
        /// element with no children gives an empty list.
        /// </summary>
        public List<PayRollLoansListingReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle) {
            List<PayRollLoansListingReportData> reportDataList = new List<PayRollLoansListingReportData>();
            // Row numbers start at 1. For example, three child elements give RNo values 1, 2 and
            // 3.
            int rNo = 0;
            foreach (XElement xele in dataXEle.Elements()) {
                var reportData = GetReportData(xele);

                rNo++;
                reportData.RNo = rNo;
                reportDataList.Add(reportData);
            }
            return reportDataList;
        }
        #endregion

        #region GetReportData
        public PayRollLoansListingReportData GetReportData(XElement xele) {
            PayRollLoansListingReportData reportData = new PayRollLoansListingReportData();
            // Each public property is matched by name against an attribute of the same name. A
            // property with no such attribute, or with an empty value, keeps its default.
            PropertyInfo[] infos = reportData.GetType().GetProperties();

            List<XElement> formulaAttElements = new List<XElement>();
            foreach (PropertyInfo info in infos) {
                formulaAttElements.Add(xele);
                if (xele.Attribute(info.Name) != null) {
                    if (!string.IsNullOrEmpty(xele.Attribute(info.Name).Value))
                    {
                        // Only properties of type Decimal, Int32 or String are filled. Other
                        // property types, including nullable ones whose type name is Nullable`1,
                        // are skipped even if a matching attribute exists.
                        string val = info.PropertyType.Name.ToString();
                        // Convert.ToDecimal uses the invariant culture and Convert.ToInt32 the current
                        // culture; both throw FormatException on text they cannot parse, so one bad
                        // value fails the whole report list.
                        if (val.Equals("Decimal"))
                        {
                            reportData.GetType().GetProperty(info.Name)
                           .SetValue(reportData, Convert.ToDecimal(xele.Attribute(info.Name).Value, CultureInfo.InvariantCulture), null);
                        }
                        else if (val.Equals("Int32"))
                        {
                            reportData.GetType().GetProperty(info.Name)
                           .SetValue(reportData, Convert.ToInt32(xele.Attribute(info.Name).Value), null);
                        }
                        else if (val.Equals("String"))
                        {
                            reportData.GetType().GetProperty(info.Name)
                           .SetValue(reportData, xele.Attribute(info.Name).Value, null);
                        }
                    }
                }
            }
            return reportData;
        }
        #endregion

        #region GetMonthName
        /// <summary>
        /// Maps 1 to 12 onto English month names. Any other value, such as 0 or 13, falls to the
        /// default and returns an empty string.
        /// </summary>
        public string GetMonthName(int month) {
            switch (month) {
                case 1: {
                        return "January";
                    }
                case 2: {
                        return "February";
                    }
                case 3: {
                        return "March";
                    }
                case 4: {
                        return "April";
                    }
                case 5: {
                        return "May";
                    }
                case 6: {
                        return "June";
                    }
                case 7: {
                        return "July";
                    }
                case 8: {
                        return "August";
                    }
                case 9: {
                        return "September";
                    }
                case 10: {
                        return "October";
                    }
                case 11: {
                        return "November";
                    }
                case 12: {
                        return "December";
                    }
                default: {
                        return string.Empty;
                    }
            }
        }
        #endregion

        #region GetMonthsList
        public List<string> GetMonthsList() {
            // The list holds month names in calendar order, so index i matches GetMonthName(i +
            // 1). For example, index 0 is "January" and GetMonthName(1) also returns "January".
            List<string> monthsList = new List<string>();
            monthsList.Add("January");
            monthsList.Add("February");
            monthsList.Add("March");
            monthsList.Add("April");
            monthsList.Add("May");
            monthsList.Add("June");
            monthsList.Add("July");
            monthsList.Add("August");
            monthsList.Add("September");
            monthsList.Add("October");
            monthsList.Add("November");
            monthsList.Add("December");
            return monthsList;
        }
        #endregion

        #region GetYearsList
        public List<int> GetYearsList() {
            List<int> yearsList = new List<int>();
            // The bounds are inclusive, giving 31 years, from 2000 to 2030.
            for (int year = 2000; year <= 2030; year++) { yearsList.Add(year); }
            return yearsList;
        }
        #endregion

        #region GetComboCheckBoxPayLocationsList
        public List<ReportSelectionCommonMstData> GetComboCheckBoxPayLocationsList()
        {
            List<ReportSelectionCommonMstData> payLocationsList = new List<ReportSelectionCommonMstData>();
            // The first entry is always "All" with Id 0. If PayLocationsList is empty, this is the
            // only entry returned.
            payLocationsList.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (CommonMstData payLocation in PayLocationsList)
            {
                ReportSelectionCommonMstData reportSelectMstData = new ReportSelectionCommonMstData(payLocation.Id, payLocation.Name);
                // Besides Id and Name, which go through the constructor, TypeId and GroupId are
                // copied over. The selection entry then carries the same classification as its
                // master record, and entries follow PayLocationsList order.
                reportSelectMstData.TypeId = payLocation.TypeId;
                reportSelectMstData.GroupId = payLocation.GroupId;
                payLocationsList.Add(reportSelectMstData);
            }
            return payLocationsList;
        }
        #endregion
    }
}
