using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia.PayRollModel
{
    /// <summary>
    /// View model of the employee reports (employee and loan ledgers, hold payslips, periodic
    /// attendance): the summary row holding the filter, and the month, year and pay location
    /// lists.
    /// </summary>
    public class EmployeeInfoReportViewModel
    {
        public EmployeeInfoListingData _summaryData;
        public List<EmployeeInfoListingData> _summaryDataSource;
        public List<CommonMstData> PayYearsList;
        public List<CommonMstData> PayMonthsList;
        public List<CommonMstData> YearsList;
        public List<CommonMstData> PayLocationsList;
        public List<ReportsModel.ReportSelectionCommonMstData> ComboCBPayLocationsList;

        public EmployeeInfoReportViewModel()
        {
            _summaryData = new EmployeeInfoListingData();
            _summaryDataSource = new List<EmployeeInfoListingData>();
            _summaryDataSource.Add(_summaryData);
            YearsList = new ReportHelper().GetYerasList();
            PayLocationsList = new TalleTor.Helpers.ListHelper().GetCommonMstDataList(MstTypeId.PayLocation);
        }

        /// <summary>
        /// reportType: 1 the employee ledger, 2 the employee loan ledger.
        /// </summary>
        public XElement GetReportFilterXElement(long accountId, string fromDate, string toDate, int reportType)
        {
            return new XElement("ReportData",
                                new XElement("Options",
                                             new XAttribute("AccountId", accountId),
                                             new XAttribute("FromDate", fromDate),
                                             new XAttribute("ToDate", toDate),
                                             new XAttribute("ReportType", reportType),
                                             new XAttribute("UserId", LoginUserSession._userId)));
        }

        public Months GetMonthName(int month)
        {
            return (Months)month;
        }

        public List<CommonMstData> GetMonthsList()
        {
            return new ReportHelper().GetMonthsList();
        }

        /// <summary>
        /// "All" (id 0) first, then every pay location.
        /// </summary>
        public List<ReportsModel.ReportSelectionCommonMstData> GetComboCheckBoxPayLocationsList()
        {
            var list = new List<ReportsModel.ReportSelectionCommonMstData>();
            list.Add(new ReportsModel.ReportSelectionCommonMstData(0L, "All"));
            foreach (var location in PayLocationsList)
                list.Add(new ReportsModel.ReportSelectionCommonMstData(location.Id, location.Name));
            return list;
        }
    }
}
