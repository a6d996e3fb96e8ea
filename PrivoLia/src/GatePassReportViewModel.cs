/*
 * Holds one gate pass report summary record, also wrapped in a one-item list, and builds the XML
 * filter elements that carry a date range and the current user's id for the regular and pending
 * reports.
 */
using System.Collections.Generic;
using TalleTor.Constants;
using System.Xml.Linq;

namespace PrivoLia
{
    public class GatePassReportViewModel
    {
        public GatePassReportData _summaryData;
        public List<GatePassReportData> _summaryDataSource;

        public GatePassReportViewModel()
        {
            _summaryData = new GatePassReportData();

            _summaryDataSource = new List<GatePassReportData>();
            // The list holds the same instance as _summaryData, so changes made through either
            // field show in both.
            _summaryDataSource.Add(_summaryData);
        }

        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            // UserId is read from LoginUserSession when the method is called; dates pass through
            // as given, unchecked.
            XElement _xmlDoc = new XElement("ReportData",
                new XElement("Options",
                new XAttribute("MenuItemId", menuItemId),
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate),
                new XAttribute("UserId", LoginUserSession._userId)
                ));

            return _xmlDoc;
        }

        public XElement GetPendingReportFilterXElement(string fromDate, string toDate, int pendingTypeId)
        {
            // Uses the VoucherData and PendingVouchersData element names and a pending type in
            // place of a menu item id.
            XElement _xmlDoc = new XElement("VoucherData",
                new XElement("PendingVouchersData",
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate),
                new XAttribute("PendingTypeId", pendingTypeId),
                new XAttribute("UserId", LoginUserSession._userId)
                ));

            return _xmlDoc;
        }
    }
}
