/*
 * Holds the data behind a luggage bookings report and builds XML filter elements for requesting
 * it. The constructor creates one summary record and makes it the only item of the summary list,
 * so both fields refer to the same object. Each filter builder reads the user id from the static
 * login session; one takes dates as strings, the other reads formatted dates from the summary
 * record.
 */
namespace PrivoLia.LuggageModel
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;
    using TalleTor.Constants;
    using TalleTor.LandevelEnums;
    using TalleTor.Helpers;


    #endregion

    public class LuggageBookingsReportViewModel
    {

        #region Class data members
        public LuggageBookingsReportData _summaryData;
        public List<LuggageBookingsReportData> _reportDataSource;
        public List<LuggageBookingsReportData> _summaryDataSource;
        private VoucherDataHelper voucherDataHelper;
        private ListHelper lh;
        private TrailVersionHelper tvh;

        #endregion

        public LuggageBookingsReportViewModel()
        {
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            _summaryData = new LuggageBookingsReportData();
            _reportDataSource = new List<LuggageBookingsReportData>();
            _summaryDataSource = new List<LuggageBookingsReportData>();
            // The list holds the same instance as _summaryData, so assigning a new object to
            // _summaryData later would not update the list.
            _summaryDataSource.Add(_summaryData);
            voucherDataHelper = new VoucherDataHelper();
        }

        #region Reports

        /// <summary>
        /// Gets the report filter XElement.
        /// </summary>
        public XElement GetReportFilterXElement(Int32 menuItemId, String fromDate, String toDate)
        {
            // The dates are written exactly as passed, without parsing, and all attributes sit on
            // a nested Options element.
            var xEle = new XElement("ReportData",
                            new XElement("Options",
                                new XAttribute("MenuItemId", menuItemId),
                                new XAttribute("FromDate", fromDate),
                                new XAttribute("ToDate", toDate),
                                new XAttribute("UserId", LoginUserSession._userId))
                            );
            return xEle;
        }

        public XElement GetReportFilterXElement()
        {
            // Unlike the overload, the attributes sit on the ReportData root itself, and a second
            // menu item id goes into a separate OptionsData child.
            var xEle = new XElement("ReportData",
                            new XAttribute("MenuItemId",Convert.ToInt32(MenuItemId._9211)),
                            new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                            new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                            new XAttribute("UserId", LoginUserSession._userId));
            xEle.Add(new XElement("OptionsData",
               new XAttribute("MenuItemId",Convert.ToInt32(MenuItemId._9213))
                ));
            return xEle;
        }
        #endregion

    }
}
