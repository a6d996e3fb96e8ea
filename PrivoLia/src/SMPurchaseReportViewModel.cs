/*
 * Holds purchase report rows and a one-item summary list for display, and builds the XML filter
 * elements that carry report parameters together with the logged-in user's id.
 */
using TalleTor.Constants;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia
{
    public class SMPurchaseReportViewModel
    {
        /// <summary>
        /// This same instance is the only entry placed in _summaryDataSource, so changes to its
        /// fields show through that list without re-adding it.
        /// </summary>
        public SMPurchaseReportData _summaryData;
        public List<SMPurchaseReportData> _reportDataSource;
        public List<SMPurchaseReportData> _summaryDataSource;

        public SMPurchaseReportViewModel()
        {
            _summaryData = new SMPurchaseReportData();
            _reportDataSource = new List<SMPurchaseReportData>();
            _summaryDataSource = new List<SMPurchaseReportData>();
            // The summary list starts with exactly this one shared item.
            _summaryDataSource.Add(_summaryData);
        }

        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement reportDataXElement =
                new XElement("ReportData",
                    new XElement("Options",
                        new XAttribute("MenuItemId", menuItemId),
                        new XAttribute("FromDate", fromDate),
                        new XAttribute("ToDate", toDate),
                        new XAttribute("UserId", LoginUserSession._userId)
                    )
                );

            return reportDataXElement;
        }

        public XElement GetPendingReportFilterXElement(string fromDate, string toDate, int pendingTypeId)
        {
            XElement reportDataXElement =
                new XElement("VoucherData",
                new XElement("PendingVouchersData",
                        new XAttribute("FromDate", fromDate),
                        new XAttribute("ToDate", toDate),
                        new XAttribute("PendingTypeId", pendingTypeId),
                        new XAttribute("UserId", LoginUserSession._userId)
                    )
                );

            return reportDataXElement;
        }
    }
}
