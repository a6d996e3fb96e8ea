/*
 * Holds the data behind an ad hoc earnings and deductions listing report and builds the XML filter
 * sent with a report request. The summary is a single object that is also the only item of its own
 * list, and the filter element carries the date range, the session user and the menu item.
 */
using TalleTor.Constants;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia
{
    public class AdhocEarAndDedViewModel
    {
        public AdhocEarAndDedListingReportData _summaryData;
        public List<AdhocEarAndDedListingReportData> _reportDataSource;
        public List<AdhocEarAndDedListingReportData> _summaryDataSource;

        public AdhocEarAndDedViewModel()
        {
            _summaryData = new AdhocEarAndDedListingReportData();
            _reportDataSource = new List<AdhocEarAndDedListingReportData>();
            _summaryDataSource = new List<AdhocEarAndDedListingReportData>();
            // The list holds the same instance as _summaryData, so values set through that field
            // show up in the list as well.
            _summaryDataSource.Add(_summaryData);
        }

        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            // The dates go into the XML exactly as the caller passes them, and the user id comes
            // from the current login session.
            XElement xele_RD = new XElement("ReportData",
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate),
                new XAttribute("UserId", LoginUserSession._userId)
                );
            XElement xele_Options = new XElement("Options", new XAttribute("MenuItemId", menuItemId));
            xele_RD.Add(xele_Options);
            return xele_RD;
        }

    }
}
