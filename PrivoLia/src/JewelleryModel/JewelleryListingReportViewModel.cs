/*
 * Holds the data lists for a jewellery listing report and builds the XML filter elements that
 * carry report parameters. The constructor creates one summary object and makes it the only entry
 * in the summary list. Each builder stamps the current session user id as a UserId attribute, read
 * when the method is called. The three builders produce different XML shapes.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia.JewelleryModel
{
    public class JewelleryListingReportViewModel
    {
        /// <summary>
        /// After construction this same instance is the single item in _summaryDataSource, so edits
        /// to its members show through the list. Assigning a new object to this field does not
        /// update the list.
        /// </summary>
        public JewelleryListingReportData _summaryData;

        #region Constructor
        public JewelleryListingReportViewModel()
        {
            _summaryData = new JewelleryListingReportData();

            _reportDataSource = new List<JewelleryListingReportData>();
            _summaryDataSource = new List<JewelleryListingReportData>();

            _summaryDataSource.Add(_summaryData);
        }
        #endregion Constructor

        #region Public Methods
        /// <summary>
        /// Returns ReportData with FromDate, ToDate and UserId attributes and one Options child
        /// holding MenuItemId. For example, menuItemId 5 gives Options MenuItemId="5". The dates
        /// are copied in as given strings with no parsing, and a null date makes the XAttribute
        /// constructor throw.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, String fromDate, String toDate)
        {
            XElement reportFilterXe = new XElement("ReportData",
                                                 new XAttribute("FromDate", fromDate),
                                                 new XAttribute("ToDate", toDate),
                                                 new XAttribute("UserId", TalleTor.Constants.LoginUserSession._userId)
                                                );
            XElement optionsXe = new XElement("Options",
                                               new XAttribute("MenuItemId", menuItemId)
                                              );
            reportFilterXe.Add(optionsXe);
            return reportFilterXe;
        }

        /// <summary>
        /// Builds one flat element with all four attributes on the root and no children.
        /// </summary>
        public XElement GetStoneDeatilsDataXElement(int menuItemId, Int64 transId, int rNo)
        {
            XElement reportFilterXe = new XElement("StonetData",
                                                 new XAttribute("MenuItemId", menuItemId),
                                                 new XAttribute("TransId", transId),
                                                 new XAttribute("RNo", rNo),
                                                 new XAttribute("UserId", TalleTor.Constants.LoginUserSession._userId)
                                                );
            return reportFilterXe;
        }

        public XElement GetPendingReportFilterXElement(String fromDate, String toDate, int pendingTypeId)
        {
            // The returned root is the VoucherData wrapper, and every attribute sits on its
            // PendingVouchersData child, unlike the other two builders.
            XElement PendingVouchersData = new XElement("VoucherData",
                                                        new XElement("PendingVouchersData",
                                                                     new XAttribute("FromDate", fromDate),
                                                                     new XAttribute("ToDate", toDate),
                                                                     new XAttribute("PendingTypeId", pendingTypeId),
                                                                     new XAttribute("UserId", TalleTor.Constants.LoginUserSession._userId)
                                                                     )
                                                        );
            return PendingVouchersData;
        }
        #endregion Public Methods

        /// <summary>
        /// Starts empty, and nothing here fills it.
        /// </summary>
        public List<JewelleryListingReportData> _reportDataSource;
        public List<JewelleryListingReportData> _summaryDataSource;
    }

}
