/*
 * Holds the data for the collection and net sales report: report rows, a one-item summary list and
 * a branch list, all created empty by the constructor. It also builds the XML filter sent with the
 * menu item, date range and logged-in user id.
 */
using BrivaVio;
using TalleTor.Constants;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia {
    public class SMCollectionAndNetSalesReportViewModel {
        public SMCollectionAndNetSalesReportData _summaryData;
        public List<SMCollectionAndNetSalesReportData> _reportDataSource;
        public List<SMCollectionAndNetSalesReportData> _summaryDataSource;
        public List<CommonMstData> BranchList;

        public SMCollectionAndNetSalesReportViewModel() {
            _summaryData = new SMCollectionAndNetSalesReportData();
            _reportDataSource = new List<SMCollectionAndNetSalesReportData>();
            _summaryDataSource = new List<SMCollectionAndNetSalesReportData>();
            // The summary list holds the same object as _summaryData, so changes to that object
            // show in the list without adding it again.
            _summaryDataSource.Add(_summaryData);
            BranchList = new List<CommonMstData>();
        }

        /// <summary>
        /// Dates pass through as given strings, unparsed, as attributes on a single Options child
        /// under ReportData.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, String fromDate, String toDate) {
            XElement newData;
            newData = new XElement("ReportData",
                  new XElement("Options",
                      new XAttribute("MenuItemId", menuItemId),
                      new XAttribute("FromDate", fromDate),
                      new XAttribute("ToDate", toDate),
                             new XAttribute("UserId", LoginUserSession._userId)
                      )
               );

            return newData;
        }
    }
}
