using System.Collections.Generic;
using System.Xml.Linq;
using PrivoLia.ReportsModel;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    /// <summary>
    /// View model of the attendance reports: the filter row, and the classes with an "All" entry
    /// for the check-box selection.
    /// </summary>
    public class EduMgmtAttendanceReportViewModel
    {
        public EduMgmtAttendanceReportData _summaryData;
        public List<EduMgmtAttendanceReportData> _summaryDataSource;

        public List<CommonMstData> ClassList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxClassList;

        public EduMgmtAttendanceReportViewModel()
        {
            _summaryData = new EduMgmtAttendanceReportData();
            _summaryDataSource = new List<EduMgmtAttendanceReportData>();
            _summaryDataSource.Add(_summaryData);
            ClassList = new ListHelper().GetCommonMstDataList(MstTypeId.ClassesMst);
            ComboCheckBoxClassList = new List<ReportSelectionCommonMstData>();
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

        /// <summary>
        /// Id 0 labelled All comes first, then every class; a new list on each call.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxClassList()
        {
            List<ReportSelectionCommonMstData> classList = new List<ReportSelectionCommonMstData>();
            classList.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (CommonMstData cls in ClassList)
            {
                ReportSelectionCommonMstData data = new ReportSelectionCommonMstData(cls.Id, cls.Name);
                data.TypeId = cls.TypeId;
                data.GroupId = cls.GroupId;
                classList.Add(data);
            }
            return classList;
        }
    }
}
