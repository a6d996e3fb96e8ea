using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// View model of the education academic reports: the summary row, the academic year and class
    /// lists of the options and the report filter.
    /// </summary>
    public class EduMgmtAcademicViewModel
    {
        public EduMgmtAcademicReportData _summaryData;
        public List<EduMgmtAcademicReportData> _summaryDataSource;
        public List<CommonMstData> AcademicYearList;
        public List<CommonMstData> ClassList;
        ListHelper lh;

        public EduMgmtAcademicViewModel()
        {
            lh = new ListHelper();
            _summaryData = new EduMgmtAcademicReportData();
            _summaryDataSource = new List<EduMgmtAcademicReportData>();
            _summaryDataSource.Add(_summaryData);
            AcademicYearList = lh.GetCommonMstDataList(MstTypeId.AcademicYear);
            ClassList = lh.GetCommonMstDataList(MstTypeId.Class);
        }

        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            return new XElement("ReportData",
                new XElement("Options",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("FromDate", fromDate),
                    new XAttribute("ToDate", toDate)));
        }
    }
}
