using System.Collections.Generic;
using System.Xml.Linq;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// View model of the library reports: the filter row bound to the selection panel, and the
    /// one-row summary list that the export reads.
    /// </summary>
    public class EduMgmtLibraryManagementReportViewModel
    {
        public EduMgmtLibraryManagementReportData _summaryData;
        public List<EduMgmtLibraryManagementReportData> _summaryDataSource;

        public EduMgmtLibraryManagementReportViewModel()
        {
            _summaryData = new EduMgmtLibraryManagementReportData();
            _summaryDataSource = new List<EduMgmtLibraryManagementReportData>();
            _summaryDataSource.Add(_summaryData);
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
        /// The pending filter: the period, the user and the pending type that selects the rows.
        /// </summary>
        public XElement GetPendingReportFilterXElement(string fromDate, string toDate, int pendingTypeId)
        {
            return new XElement("ReportData",
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate),
                new XAttribute("UserId", LoginUserSession._userId),
                new XAttribute("PendingTypeId", pendingTypeId));
        }
    }
}
