using System.Collections.Generic;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    /// <summary>
    /// View model of the timetable and grade structure reports: the filter row, the report rows
    /// (the filter row first), and the class, section, subject and teacher lists of the selection.
    /// </summary>
    public class EduMgmtSchedulingViewModel
    {
        public EduMgmtSchedulingReportData _summaryData;
        public List<EduMgmtSchedulingReportData> _summaryDataSource;

        public List<CommonMstData> ClassList;
        public List<CommonMstData> SectionList;
        public List<CommonMstData> SubjectsList;
        public List<CommonMstData> TeachersList;

        public EduMgmtSchedulingViewModel()
        {
            _summaryData = new EduMgmtSchedulingReportData();
            _summaryDataSource = new List<EduMgmtSchedulingReportData>();
            _summaryDataSource.Add(_summaryData);

            ListHelper lh = new ListHelper();
            ClassList = lh.GetCommonMstDataList(MstTypeId.ClassesMst);
            SectionList = lh.GetCommonMstDataList(MstTypeId.Section);
            SubjectsList = lh.GetCommonMstDataList(MstTypeId.Subjects);
            TeachersList = lh.GetCommonMstDataList(MstTypeId.EmployeesForEduMgmtMst);
        }

        /// <summary>
        /// The dates are passed through as given strings.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            return new XElement("ReportData", new XElement("Options", new XAttribute("MenuItemId", menuItemId),
                                                   new XAttribute("FromDate", fromDate),
                                                   new XAttribute("ToDate", toDate),
                                                   new XAttribute("UserId", LoginUserSession._userId)));
        }
    }
}
