using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// View model of the restaurant reports (KOT, take-away, table transfer and user-wise
    /// collections): the summary row, the section and user lists of the options, the report
    /// filters, with the business-day time window when reports use the time system, and the rows
    /// read from a report's result.
    /// </summary>
    public class DynamicRestaurantReportViewModel
    {
        public DynamicRestaurantReportData _summaryData;
        public List<DynamicRestaurantReportData> _reportDataSource;
        public List<DynamicRestaurantReportData> _summaryDataSource;
        public List<ReportSelectionCommonMstData> MultiSelectionSectionsList;
        public List<CommonMstData> UserList;
        public string FromTime = string.Empty;
        public string ToTime = string.Empty;
        /// <summary>
        /// 1 when the business day runs past midnight (FromTime later than or equal to ToTime),
        /// else 0.
        /// </summary>
        public int ExtraDays = 0;
        private ListHelper lh;
        private DataConnHelper dch;

        public DynamicRestaurantReportViewModel()
        {
            lh = new ListHelper();
            dch = new DataConnHelper();
            _summaryData = new DynamicRestaurantReportData();
            _reportDataSource = new List<DynamicRestaurantReportData>();
            _summaryDataSource = new List<DynamicRestaurantReportData>();
            _summaryDataSource.Add(_summaryData);
            MultiSelectionSectionsList = new List<ReportSelectionCommonMstData>();
            UserList = new List<CommonMstData>();
            GetGeneralSettingsHotelDayEndData();
        }

        /// <summary>
        /// Reads FromTime, ToTime and ExtraDays from the hotel day-end settings, only when reports
        /// use the time system (as DayEndClosingReportViewModelForHotel does).
        /// </summary>
        public void GetGeneralSettingsHotelDayEndData()
        {
            if (!LoginUserOptions.ConsiderTimeSystemForReports)
                return;
            string getRes = dch.GetResultFromDataBase(SPName.GetGeneralSettingsData.ToString(), new XElement("Data"), TransType.GeneralSettings.ToString());
            if (string.IsNullOrEmpty(getRes))
                return;
            XElement xele = XElement.Parse(getRes).Elements().Elements().Elements().FirstOrDefault(x => x.Name == "HotelSettingsData");
            if (xele == null)
                return;
            if (xele.Attribute("FromTime") != null)
                FromTime = xele.Attribute("FromTime").Value;
            if (xele.Attribute("ToTime") != null)
                ToTime = xele.Attribute("ToTime").Value;
            if (!string.IsNullOrEmpty(FromTime) && !string.IsNullOrEmpty(ToTime))
            {
                TimeSpan from, to;
                TimeSpan.TryParse(FromTime, out from);
                TimeSpan.TryParse(ToTime, out to);
                if (from >= to)
                    ExtraDays = 1;
            }
            else
            {
                FromTime = "00:00";
                ToTime = "00:00";
                ExtraDays = 1;
            }
        }

        public List<ReportSelectionCommonMstData> GetComboCheckBoxSectionsList()
        {
            return lh.GetCommonMstDataList(MstTypeId.TBLSECTION).Select(x => new ReportSelectionCommonMstData(x.Id, x.Name)).ToList();
        }

        /// <summary>
        /// The users, with the Administrator (id 1, always reserved for it) first.
        /// </summary>
        public List<CommonMstData> GetUserList()
        {
            List<CommonMstData> usersList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Users))).ToList();
            usersList.Insert(0, new CommonMstData((Int64)1, "Administrator"));
            return usersList;
        }

        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            return new XElement("ReportData",
                new XElement("Options",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("FromDate", fromDate),
                    new XAttribute("ToDate", toDate),
                    new XAttribute("UserId", LoginUserSession._userId)));
        }

        /// <summary>
        /// With the time system on, the dates get the business day's times (the to-date moved by
        /// ExtraDays) and the procedure for the time system is returned; else the dates and the
        /// plain procedure.
        /// </summary>
        public XElement GetReportFilterXElementWithTime(int menuItemId, string fromDate, string toDate, string spName, string spNameForTimeSystem, out string spNames)
        {
            if (LoginUserOptions.ConsiderTimeSystemForReports)
            {
                spNames = spNameForTimeSystem;
                return GetReportFilterXElement(menuItemId, fromDate + " " + FromTime, Convert.ToDateTime(toDate).AddDays(ExtraDays).ToString("yyyy-MM-dd") + " " + ToTime);
            }
            spNames = spName;
            return GetReportFilterXElement(menuItemId, fromDate, toDate);
        }

        public XElement GetKotBillsReportFilterXElementWithTime(int menuItemId, string fromDate, string toDate, List<ReportSelectionCommonMstData> sectionsList, string spName, string spNameForTimeSystem, out string spNames)
        {
            XElement xele = GetReportFilterXElementWithTime(menuItemId, fromDate, toDate, spName, spNameForTimeSystem, out spNames);
            AddSections(xele, sectionsList);
            return xele;
        }

        public XElement GetXElementForUserWiseKOTBillsWithTime(string fromDate, string toDate, long userId, List<ReportSelectionCommonMstData> sectionsList, string spName, string spNameForTimeSystem, out string spNames)
        {
            XElement xele = GetReportFilterXElementWithTime(0, fromDate, toDate, spName, spNameForTimeSystem, out spNames);
            xele.Element("Options").SetAttributeValue("UserId", userId);
            AddSections(xele, sectionsList);
            return xele;
        }

        private void AddSections(XElement xele, List<ReportSelectionCommonMstData> sectionsList)
        {
            foreach (ReportSelectionCommonMstData section in sectionsList)
            {
                xele.Add(new XElement("SectionData", new XAttribute("SectionId", section.Id)));
            }
        }

        public List<DynamicRestaurantReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<DynamicRestaurantReportData> list = new List<DynamicRestaurantReportData>();
            foreach (XElement xele in dataXEle.Elements())
            {
                list.Add(GetReportData(xele));
            }
            if (formulaXEle != null)
            {
                lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
            }
            return list;
        }

        /// <summary>
        /// Fills a row from the attributes of the same name; missing or empty attributes leave the
        /// default value, masters are looked up by name, and numbers that do not parse throw.
        /// </summary>
        public DynamicRestaurantReportData GetReportData(XElement xele)
        {
            DynamicRestaurantReportData data = new DynamicRestaurantReportData();
            foreach (PropertyInfo info in data.GetType().GetProperties())
            {
                XAttribute attr = xele.Attribute(info.Name);
                if (attr == null || string.IsNullOrEmpty(attr.Value) || !info.CanWrite)
                    continue;
                if (info.PropertyType == typeof(decimal))
                    info.SetValue(data, Convert.ToDecimal(attr.Value), null);
                else if (info.PropertyType == typeof(int))
                    info.SetValue(data, Convert.ToInt32(attr.Value), null);
                else if (info.PropertyType == typeof(long))
                    info.SetValue(data, Convert.ToInt64(attr.Value), null);
                else if (info.PropertyType == typeof(string))
                    info.SetValue(data, attr.Value, null);
                else if (info.PropertyType == typeof(CommonMstData))
                    info.SetValue(data, lh.GetCommonMstDataByMstName(attr.Value), null);
            }
            return data;
        }
    }
}
