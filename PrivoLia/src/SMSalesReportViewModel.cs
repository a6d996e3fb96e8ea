using TalleTor.Constants;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// View model of the held transactions report: the summary row and the report filter.
    /// </summary>
    public class SMSalesReportViewModel
    {
        public SMSalesReportData _summaryData;
        public List<SMSalesReportData> _summaryDataSource;

        public SMSalesReportViewModel()
        {
            _summaryData = new SMSalesReportData();
            _summaryDataSource = new List<SMSalesReportData>();
            _summaryDataSource.Add(_summaryData);
        }

        /// <summary>
        /// The report's own menu item and the point-of-sale menu item whose transactions it lists.
        /// </summary>
        public XElement GetReportFilterXElementForPos(int menuItemId, int transMenuItemId, string fromDate, string toDate)
        {
            return new XElement("ReportData",
                new XElement("Options",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("TransMenuItemId", transMenuItemId),
                    new XAttribute("FromDate", fromDate),
                    new XAttribute("ToDate", toDate),
                    new XAttribute("UserId", LoginUserSession._userId)));
        }
    }
}
