using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    /// <summary>
    /// View model of the exam and marks reports: the filter and totals row, the report rows, and
    /// the academic year, class, section, exam type, exam and grade lists of the selection.
    /// </summary>
    public class EduMgmtExamManagementReportViewModel
    {
        private ListHelper lh;

        /// <summary>
        /// The filter and totals row; SummaryData writes the totals into this same instance.
        /// </summary>
        public EduMgmtExamManagementReportData _summaryData;
        public List<EduMgmtExamManagementReportData> _reportDataSource;
        public List<EduMgmtExamManagementReportData> _reportDataSource1;
        public List<EduMgmtExamManagementReportData> _summaryDataSource;

        public List<CommonMstData> AcademicYearList;
        public List<CommonMstData> ClassList;
        public List<CommonMstData> SectionList;
        public List<CommonMstData> ExamTypelist;
        public List<CommonMstData> Examlist;
        public List<CommonMstData> GradeList;

        public EduMgmtExamManagementReportViewModel()
        {
            lh = new ListHelper();
            _summaryData = new EduMgmtExamManagementReportData();
            _reportDataSource = new List<EduMgmtExamManagementReportData>();
            _reportDataSource1 = new List<EduMgmtExamManagementReportData>();
            _summaryDataSource = new List<EduMgmtExamManagementReportData>();
            _summaryDataSource.Add(_summaryData);

            AcademicYearList = lh.GetCommonMstDataList(MstTypeId.AcademicYearMst);
            ClassList = lh.GetCommonMstDataList(MstTypeId.ClassesMst);
            SectionList = lh.GetCommonMstDataList(MstTypeId.Section);
            ExamTypelist = lh.GetCommonMstDataList(MstTypeId.ExamTypes);
            Examlist = lh.GetCommonMstDataList(MstTypeId.Exams);
            GradeList = lh.GetCommonMstDataList(MstTypeId.Marksgrade);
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
        /// Sums every column marked Total='1' across the given rows into the same-named property of
        /// _summaryData, then applies the formula columns.
        /// </summary>
        public void SummaryData(List<EduMgmtExamManagementReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                foreach (XElement column in bodyXEle.Elements().Elements())
                {
                    if (column.Attribute("Total") != null && Convert.ToInt32(column.Attribute("Total").Value) == 1 && column.Attribute("Binding") != null)
                    {
                        string binding = column.Attribute("Binding").Value;
                        _summaryData.GetType().GetProperty(binding).SetValue(_summaryData,
                            list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(binding).GetValue(x, null))), null);
                    }
                }
            }
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
    }
}
