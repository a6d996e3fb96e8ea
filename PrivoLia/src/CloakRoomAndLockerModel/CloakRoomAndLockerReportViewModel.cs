/*
 * Keeps the state for a cloak room and locker report: a summary record and the list sources for
 * report and summary rows. It builds the XML filter elements that carry the menu id, date range
 * and logged-in user id, taking them either from explicit arguments or from the summary record's
 * dates.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia.CloakRoomAndLockerModel
{
    public class CloakRoomAndLockerReportViewModel
    {
        private VoucherDataHelper voucherDataHelper;
        private ListHelper lh;
        private TrailVersionHelper tvh;

        public CRAndLRReportData _summaryData;
        public List<CRAndLRReportData> _reportDataSource;
        public List<CRAndLRReportData> _summaryDataSource;

        public CloakRoomAndLockerReportViewModel()
        {
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            _summaryData = new CRAndLRReportData();
            _reportDataSource = new List<CRAndLRReportData>();
            _summaryDataSource = new List<CRAndLRReportData>();
            // The summary list starts with _summaryData as its only entry.
            _summaryDataSource.Add(_summaryData);
            voucherDataHelper = new VoucherDataHelper();
        }

        #region Getting XElement Functionality
        /// <summary>
        /// The dates go in exactly as the caller formatted them, nested under an Options child
        /// element.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement xe = new XElement("ReportData",
                new XElement("Options",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("FromDate", fromDate),
                    new XAttribute("ToDate", toDate),
                    new XAttribute("UserId", LoginUserSession._userId)
            ));
            return xe;
        }

        /// <summary>
        /// Reads the date range from _summaryData, so its dates must be set first. The
        /// CloakRoomBooking id and the dates go on the root element, and the CloakRoom id goes on
        /// an OptionsData child element.
        /// </summary>
        public XElement GetReportFilterXElement()
        {
            XElement xe = new XElement("ReportData",
                new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.CloakRoomBooking)),
                new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                new XAttribute("UserId", LoginUserSession._userId)
            );

            xe.Add(new XElement("OptionsData",
                new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.CloakRoom))));

            return xe;
        }
        #endregion
    }
}
