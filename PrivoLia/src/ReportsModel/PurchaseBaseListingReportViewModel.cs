/*
 * Holds a purchase listing report's rows and one summary row, works out tax-exclusive gross, rate
 * and discount for each row, and builds the XML filter sent with a report request. The constructor
 * places the summary object in its own one-element list, so later changes to its fields show
 * through that list.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Security.Cryptography;
using System.Data.Common;
using System.Data.Sql;
using System.Data.SqlClient;
using TalleTor.Helpers;
using TalleTor.Constants;

namespace PrivoLia.ReportsModel
{
    #region Report Data ViewModels

    public class PurchaseBaseListingReportViewModel
    {
        ListHelper lh;
        TrailVersionHelper tvh;

        #region Data Definition

        public PurchaseBaseListingReportData _summaryData;
        public List<PurchaseBaseListingReportData> _reportDataSource;
        public List<PurchaseBaseListingReportData> _summaryDataSource;

        #endregion

        public PurchaseBaseListingReportViewModel()
        {
            lh = new ListHelper();
            tvh = new TrailVersionHelper();

            _summaryData = new PurchaseBaseListingReportData();

            _reportDataSource = new List<PurchaseBaseListingReportData>();

            _summaryDataSource = new List<PurchaseBaseListingReportData>();
            // The list holds the same object as _summaryData. If _summaryData is replaced with a
            // new object, the list keeps the old one.
            _summaryDataSource.Add(_summaryData);
        }

        #region Methods

        /// <summary>
        /// Changes data in place. Only an Inclusive value of exactly 1 strips tax; any other value
        /// copies Gross, Rate and Disc across unchanged.
        /// </summary>
        public void SetInclFields(PurchaseBaseListingReportData data)
        {
            if (data.Inclusive == 1)
            {
                // Inclusive lines with Qty zero or below take the plain rate.
                // Strips tax out of Gross: service tax, cess charged on service tax, VAT and
                // CST. E.g. Gross 112, STRate 12, other rates 0 gives 112*100/112 = 100.
                data.InclGross = data.Gross * 100 /
                    (100 + data.STRate +
                    ((data.STRate * (data.EdCessRate + data.SHEdCessRate)) / 100) +
                    data.VATRate + data.CSTRate);

                if (data.Qty > 0)
                    data.InclRate = data.InclGross / data.Qty;
                else
                    data.InclRate = data.Rate;

                // Scales the discount by the same ratio as gross. For example, Gross 112, Disc
                // 11.2 and InclGross 100 give InclDisc 10. The check keeps Gross out of the
                // divisor when it is zero.
                if (data.Gross > 0)
                    data.InclDisc = data.InclGross * data.Disc / data.Gross;
                else
                    data.InclDisc = data.Disc;
            }
            else
            {
                data.InclGross = data.Gross;
                data.InclRate = data.Rate;
                data.InclDisc = data.Disc;
            }
        }

        #endregion

       
        //Methods to filter Report Data
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            // Produces ReportData/Options with four attributes. The dates are passed through
            // unparsed, and UserId is read from the login session at the time of the call.
            XElement reportOptionsElement = new XElement("ReportData", new XElement("Options",
                new XAttribute("MenuItemId", menuItemId),
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate),
                new XAttribute("UserId", LoginUserSession._userId)
                ));
            return (reportOptionsElement);
        }
    }
    #endregion
}
