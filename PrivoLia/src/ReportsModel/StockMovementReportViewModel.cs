using TalleTor.Constants;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia.ReportsModel
{
    /// <summary>
    /// View model of the stock movement report: the summary row and the report filter.
    /// </summary>
    public class StockMovementReportViewModel
    {
        public StockMovementReportData _summaryData;
        public List<StockMovementReportData> _summaryDataSource;

        public StockMovementReportViewModel()
        {
            _summaryData = new StockMovementReportData();
            _summaryDataSource = new List<StockMovementReportData>();
            _summaryDataSource.Add(_summaryData);
        }

        public XElement GetReportFilterXElementForAllMenuItemIds(string fromDate, string toDate)
        {
            return new XElement("ReportData",
                new XElement("Options",
                    new XAttribute("FromDate", fromDate),
                    new XAttribute("ToDate", toDate),
                    new XAttribute("UserId", LoginUserSession._userId)));
        }
    }
}
