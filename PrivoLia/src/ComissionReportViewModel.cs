/*
 * Keeps one commission report row in a one-item list and builds XML filter elements for report and
 * pending-voucher requests, each stamped with the logged-in user's id read at call time.
 */
using TalleTor;
using TalleTor.Constants;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Xml.Linq;

namespace PrivoLia
{
    public class ComissionReportViewModel
    {
        public ComissionReportData _summaryData;
        public List<ComissionReportData> _summaryDataSource;

        /// <summary>
        /// The list holds the same instance as _summaryData, so edits through either field show in
        /// the single row; assigning a new object to _summaryData later would leave the list
        /// pointing at the old one.
        /// </summary>
        public ComissionReportViewModel()
        {
            _summaryData = new ComissionReportData();
            _summaryDataSource = new List<ComissionReportData>();
            _summaryDataSource.Add(_summaryData);
        }

        #region "public Xelement"

        /// <summary>
        /// Dates pass through as given strings without parsing; a null fromDate or toDate makes
        /// XAttribute throw ArgumentNullException.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            var xElement = new XElement("ReportData",
                               new XElement("Options",
                                   new XAttribute("MenuItemId", menuItemId),
                                   new XAttribute("FromDate", fromDate),
                                   new XAttribute("ToDate", toDate),
                                   new XAttribute("UserId", TalleTor.Constants.LoginUserSession._userId)
                                   )
                               );
            return xElement;
        }

        /// <summary>
        /// Same attributes as the report filter, plus PendingTypeId, under
        /// VoucherData/PendingVouchersData instead of ReportData/Options.
        /// </summary>
        public XElement GetPendingReportFilterXElement(int menuItemId, string fromDate, string toDate, int pendingTypeId)
        {
            var xElement = new XElement("VoucherData",
                               new XElement("PendingVouchersData",
                                   new XAttribute("MenuItemId", menuItemId),
                                   new XAttribute("FromDate", fromDate),
                                   new XAttribute("ToDate", toDate),
                                   new XAttribute("PendingTypeId", pendingTypeId),
                                   new XAttribute("UserId", TalleTor.Constants.LoginUserSession._userId)
                                   )
                               );
            return xElement;
        }

        #endregion
    }
}
