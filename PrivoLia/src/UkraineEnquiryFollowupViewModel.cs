/*
 * A view model for an enquiry follow-up report. The constructor loads lookup lists through
 * ListHelper. The XElement builders produce the filter that requests report rows. The returned XML
 * is then mapped into UkraineEnquiryFollowupData objects, resolving ids through those lookup
 * lists. SummaryData writes decimal totals into _summaryData, which is the single row held by
 * _summaryDataSource.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    public class UkraineEnquiryFollowupViewModel
    {
        /// <summary>
        /// The same instance sits in _summaryDataSource, so totals written here by SummaryData are
        /// visible through that list.
        /// </summary>
        public UkraineEnquiryFollowupData _summaryData;
        public List<UkraineEnquiryFollowupData> _reportDataSource;
        public List<UkraineEnquiryFollowupData> _summaryDataSource;

        private ListHelper lh;
        public List<PartyMstData> BranchList;
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> CoursesList = null;
        public List<CommonMstData> CasteList;
        public List<CommonMstData> MOIList;
        public List<CommonMstData> GenderList = null;
        public List<CommonMstData> JoiningYearList = null;
        public UkraineEnquiryFollowupViewModel()
        {
            _summaryData = new UkraineEnquiryFollowupData();
            _reportDataSource = new List<UkraineEnquiryFollowupData>();
            _summaryDataSource = new List<UkraineEnquiryFollowupData>();
            // The list keeps a reference to _summaryData rather than a copy, so later writes to
            // the summary need no re-adding.
            _summaryDataSource.Add(_summaryData);
            lh = new ListHelper();
            BranchList = lh.GetTop50PartyMstDataList((MstTypeId)MstType.BranchData);
            ExecutiveList = lh.GetCommonMstDataList((MstTypeId)MstType.Executive);
            CoursesList = lh.GetCommonMstDataList((MstTypeId)MstType.Courses);
            CasteList = lh.GetCommonMstDataList((MstTypeId)MstType.Caste);
            MOIList = lh.GetCommonMstDataList((MstTypeId)MstType.MediumOfInstruction);
            JoiningYearList = lh.GetCommonMstDataList((MstTypeId)MstType.JoiningYear);
        }
        /// <summary>
        ///Get the XElement for run the report 
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            // Produces ReportData with one Options child carrying MenuItemId, FromDate and ToDate
            // as attributes; the date strings pass through unchanged, so the caller decides their
            // format.
            XElement xele = new XElement("ReportData",
                                new XElement("Options",
                                new XAttribute("MenuItemId", menuItemId),
                                    new XAttribute("FromDate", fromDate),
                                    new XAttribute("ToDate", toDate)));
            return xele;
        }
        /// <summary>
        ///Get the Get followup XElement
        /// </summary>
        public XElement EditEnquiryFolloupXElement(string fromDate, string toDate)
        {
            // Same ReportData/Options shape as the report filter, but with only the two date
            // attributes.
            XElement xele = new XElement("ReportData",
                                new XElement("Options",
                                new XAttribute("FromDate", fromDate),
                                    new XAttribute("ToDate", toDate)));
            return xele;
        }
        public List<UkraineEnquiryFollowupData> EnquiryInfoFillingValuesNew(XElement dataXEle)
        {
            List<UkraineEnquiryFollowupData> allList = new List<UkraineEnquiryFollowupData>();
            // A null or childless element yields an empty list, never null.
            if (dataXEle != null && dataXEle.HasElements)
            {
                foreach (XElement reportele in dataXEle.Elements())
                {
                    // Each direct child becomes one row, in document order.
                    UkraineEnquiryFollowupData data = EnquiryInfoFillingValues(reportele);
                    allList.Add(data);
                }

            }
            return allList;
        }

        private UkraineEnquiryFollowupData EnquiryInfoFillingValues(XElement followupXEle)
        {
            UkraineEnquiryFollowupData data = new UkraineEnquiryFollowupData();
            // Every attribute read here is required: Attribute returns null when it is absent, and
            // reading Value then throws.
            data.Date = followupXEle.Attribute("Date").Value;
            data.VoucherNo = followupXEle.Attribute("VoucherNo").Value;
            data.Name = followupXEle.Attribute("Name").Value;
            data.FollowupDate = followupXEle.Attribute("FollowupDate").Value;
            // Convert.ToInt32 throws on empty or non-numeric text; zero or a negative id skips the
            // lookup and leaves JoiningYear at its default.
            int joiningYearId = Convert.ToInt32(followupXEle.Attribute("JoiningYearId").Value);
            if (joiningYearId > 0)
            {
                // JoiningYearList is filled by the constructor. For example, JoiningYearId "3"
                // takes the Name of the first entry whose Id is 3; with no match, JoiningYear is
                // left unset.
                List<CommonMstData> list = JoiningYearList.Where(x => x.Id.Equals(joiningYearId)).ToList();
                if (list != null && list.Count > 0)
                {
                    data.JoiningYear = list[0].Name;
                }
            }
            data.Status = followupXEle.Attribute("Status").Value;
            data.Mobile = followupXEle.Attribute("MobileNo").Value;
            data.Email = followupXEle.Attribute("Email").Value;
            data.ContactMedia = followupXEle.Attribute("ContactMedia").Value;
            data.Remarks = followupXEle.Attribute("Remarks").Value;
            return data;
        }
        /// <summary>
        /// Builds one row from three separate elements: the voucher gives the number, the enquiry
        /// gives the contact details, and the follow-up gives the status and remarks.
        /// </summary>
        private UkraineEnquiryFollowupData EnquiryInfoFillingValues(XElement voucherXEle, XElement enquiryXEle, XElement followupXEle)
        {
            UkraineEnquiryFollowupData data = new UkraineEnquiryFollowupData();
            // Convert.ToDateTime parses using the current culture; the result is rewritten as
            // two-digit day, two-digit month and four-digit year, separated by hyphens.
            data.Date = Convert.ToDateTime((enquiryXEle.Attribute("Date").Value)).ToString("dd-MM-yyyy");
            int courseId = Convert.ToInt32(enquiryXEle.Attribute("CourseId").Value);
            if (courseId > 0)
            {
                List<CommonMstData> list = CoursesList.Where(x => x.Id.Equals(courseId)).ToList();
                if (list != null && list.Count > 0)
                {
                    // The whole course entry is stored, not just its name as with JoiningYear; an
                    // unmatched or non-positive id leaves the property at its default.
                    data.CourseDesiredtoapply = list[0];
                }
            }
            // The two voucher parts are joined with one space, for example VS "EN" and VN "12"
            // give "EN 12".
            data.VoucherNo = voucherXEle.Attribute("VS").Value + " " + voucherXEle.Attribute("VN").Value;
            data.Name = enquiryXEle.Attribute("Name").Value;
            data.FollowupDate = Convert.ToDateTime(followupXEle.Attribute("FollowupDate").Value).ToString("dd-MM-yyyy");
            data.Status = followupXEle.Attribute("Status").Value;
            data.Mobile = enquiryXEle.Attribute("MobileNo").Value;
            data.Email = enquiryXEle.Attribute("Email").Value;
            data.ContactMedia = enquiryXEle.Attribute("ContactMedia").Value;
            data.Remarks = followupXEle.Attribute("Remarks").Value;
            return data;
        }

        public void SummaryData(List<UkraineEnquiryFollowupData> list)
        {
            // Only public properties whose type is Decimal are totalled; others keep their values.
            // For rows holding 2.5 and 3, the total is 5.5. An empty list sets each decimal total
            // to 0.
            var PropertyValue = _summaryData.GetType().GetProperties();
            foreach (PropertyInfo info in PropertyValue)
            {
                var datatype = info.PropertyType.Name.ToString();
                if (datatype.Equals("Decimal"))
                {
                    // Convert.ToDecimal turns a null value into 0, so rows missing a value add
                    // nothing.
                    _summaryData.GetType().GetProperty(info.Name).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(info.Name).GetValue(x, null))), null);
                }
            }
        }
        public UkraineEnquiryFollowupData GetReportData(XElement xele)
        {
            UkraineEnquiryFollowupData data = new UkraineEnquiryFollowupData();
            // Attributes are matched to properties by exact name, and unmatched properties keep
            // their defaults.
            var propertyInfoList = data.GetType().GetProperties();
            var dataSource = new List<XElement>();
            foreach (PropertyInfo propertyInfo in propertyInfoList)
            {
                dataSource.Add(xele);
                if (xele.Attribute(propertyInfo.Name) != null)
                {
                    var datatype = propertyInfo.PropertyType.Name.ToString();
                    // Only Decimal, Int32 and String properties are filled; other property types
                    // are ignored even when an attribute of that name exists.
                    if (datatype.Equals("Decimal"))
                    {
                        // A non-numeric attribute value makes the conversion throw, which aborts
                        // the whole mapping.
                        data.GetType().GetProperty(propertyInfo.Name).SetValue(data, Convert.ToDecimal(xele.Attribute(propertyInfo.Name).Value), null);
                    }
                    else if (datatype.Equals("Int32"))
                    {
                        data.GetType().GetProperty(propertyInfo.Name).SetValue(data, Convert.ToInt32(xele.Attribute(propertyInfo.Name).Value), null);
                    }
                    else if (datatype.Equals("String"))
                    {
                        data.GetType().GetProperty(propertyInfo.Name).SetValue(data, xele.Attribute(propertyInfo.Name).Value, null);
                    }
                }

            }
            return data;
        }
    }
}
