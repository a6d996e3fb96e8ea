using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using PrivoLia.ReportsModel;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// The education fee reports (fee collection, balances, receivables, defaulters, successors,
    /// exam fees, ID cards): the summary row with the period, academic year, class and section,
    /// the masters to choose from, their check-box lists (with "All" first) and the report filter.
    /// </summary>
    public class EduMgmtFeeManagementViewModel
    {
        public EduMgmtFeeManagementReportData _summaryData;
        public List<EduMgmtFeeManagementReportData> _summaryDataSource;

        public List<CommonMstData> AcademicYearList;
        public List<CommonMstData> ClassList;
        public List<CommonMstData> SectionList;
        public List<CommonMstData> FeeComList;
        public List<CommonMstData> StudentList;

        public List<ReportSelectionCommonMstData> ComboCheckBoxClassesList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxSectionsList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxFeeComList;

        public EduMgmtFeeManagementViewModel()
        {
            _summaryData = new EduMgmtFeeManagementReportData();
            _summaryDataSource = new List<EduMgmtFeeManagementReportData>();
            _summaryDataSource.Add(_summaryData);

            ListHelper lh = new ListHelper();
            AcademicYearList = lh.GetCommonMstDataList(MstTypeId.AcademicYear);
            ClassList = lh.GetCommonMstDataList(MstTypeId.Class);
            SectionList = lh.GetCommonMstDataList(MstTypeId.Section);
            FeeComList = lh.GetCommonMstDataList(MstTypeId.FeeComponent);
            StudentList = new List<CommonMstData>();

            ComboCheckBoxClassesList = GetComboCheckBoxClassesList();
            ComboCheckBoxSectionsList = GetComboCheckBoxSectionsList();
            ComboCheckBoxFeeComList = GetComboCheckBoxFeeComList();
        }

        public List<ReportSelectionCommonMstData> GetComboCheckBoxClassesList()
        {
            return GetComboCheckBoxList(ClassList);
        }

        public List<ReportSelectionCommonMstData> GetComboCheckBoxSectionsList()
        {
            return GetComboCheckBoxList(SectionList);
        }

        public List<ReportSelectionCommonMstData> GetComboCheckBoxFeeComList()
        {
            return GetComboCheckBoxList(FeeComList);
        }

        private List<ReportSelectionCommonMstData> GetComboCheckBoxList(List<CommonMstData> list)
        {
            List<ReportSelectionCommonMstData> dataList = new List<ReportSelectionCommonMstData>();
            dataList.Add(new ReportSelectionCommonMstData(0L, "All"));
            foreach (CommonMstData d in list)
            {
                dataList.Add(new ReportSelectionCommonMstData(d.Id, d.Name));
            }
            return dataList;
        }

        /// <summary>
        /// The period and the chosen academic year, class and section (0 when none is chosen).
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            return new XElement("ReportData",
                                new XElement("Options",
                                             new XAttribute("MenuItemId", menuItemId),
                                             new XAttribute("FromDate", fromDate),
                                             new XAttribute("ToDate", toDate),
                                             new XAttribute("AcademicYearId", _summaryData.StudentAcademicYear != null ? _summaryData.StudentAcademicYear.Id : 0),
                                             new XAttribute("ClassId", _summaryData.StudentClass != null ? _summaryData.StudentClass.Id : 0),
                                             new XAttribute("SectionId", _summaryData.StudentSection != null ? _summaryData.StudentSection.Id : 0),
                                             new XAttribute("UserId", LoginUserSession._userId)));
        }
    }
}
