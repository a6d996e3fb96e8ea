/*
 * Keeps the data behind an inventory listing report: a list of report rows, a list that holds one
 * summary row, and the branch choices for a check-box combo. The constructor creates the summary
 * object and puts it in the summary list as that list's only entry. GetReportFilterXElement packs
 * the report options into a small XML element for the report query.
 */
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System.Collections.Generic;
using System.Xml.Linq;
using TalleTor.Constants;

namespace PrivoLia.ReportsModel
{
    public class InventoryBaseListingReportViewModel
    {
        public InventoryBaseListingReportData _summaryData = null;
        public List<InventoryBaseListingReportData> _reportDataSource = null;
        public List<InventoryBaseListingReportData> _summaryDataSource = null;
        private ListHelper lh = null;
        private TrailVersionHelper tvh = null;
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList = null;

        public InventoryBaseListingReportViewModel()
        {
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            _summaryData = new InventoryBaseListingReportData();
            _reportDataSource = new List<InventoryBaseListingReportData>();
            _summaryDataSource = new List<InventoryBaseListingReportData>();
            // The summary list starts with _summaryData as its sole entry.
            _summaryDataSource.Add(_summaryData);
        }

        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            // Builds a ReportData root with one Options child; the dates are written exactly as
            // passed, with no parsing or format check.
            var xEle = new XElement("ReportData",
                new XElement("Options",
                        new XAttribute("MenuItemId", menuItemId),
                        new XAttribute("FromDate", fromDate),
                        new XAttribute("ToDate", toDate),
                        new XAttribute("UserId", LoginUserSession._userId))
                                );

            return xEle;
        }
    }
}
