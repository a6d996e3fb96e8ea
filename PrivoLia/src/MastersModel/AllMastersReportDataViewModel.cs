/*
 * Builds state and a request element for a masters report. The constructor sets up an empty list
 * of report rows and a one-item summary list, and loads the price-list master entries through
 * ListHelper. GetReportFilterXElement packages the logged-in user and the chosen menu item into
 * XML.
 */
namespace PrivoLia.MastersModel {
    using System.Collections.Generic;
    using TalleTor;
    using TalleTor.Constants;
    using TalleTor.DataModel;
    using TalleTor.Helpers;
    using System.Windows;
    using System.Xml.Linq;

    public class AllMastersReportDataViewModel {
        #region Fields
        public AllMastersReportData _summaryData;
        public List<AllMastersReportData> _reportDataSource;
        public List<AllMastersReportData> _summaryDataSource;

        public List<CommonMstData> PriceListList = new List<CommonMstData>();
        private VoucherDataHelper voucherDataHelper;
        private ListHelper lh;
        #endregion

        #region Constructor(s)
        public AllMastersReportDataViewModel() {
            lh = new ListHelper();
            _summaryData = new AllMastersReportData();
            _reportDataSource = new List<AllMastersReportData>();
            _summaryDataSource = new List<AllMastersReportData>();
            _summaryDataSource.Add(_summaryData);
            voucherDataHelper = new VoucherDataHelper();
            // PriceListList already holds an empty list from its initializer, and this replaces it
            // with the entries ListHelper returns for the price-list master type.
            PriceListList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.PriceListMst);
        }
        #endregion

        #region GetReportFilterXElement
        /// <summary>
        /// Produces &lt;ReportData&gt;&lt;Options UserId=… UserRoleId=…
        /// MenuItemId=…/&gt;&lt;/ReportData&gt;. The user id and role id are read from
        /// LoginUserSession when the method is called, so it reflects whoever is logged in at that
        /// time. All values sit on the Options child, not on the root.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId) {
            XElement xEle = new XElement("ReportData",
                new XElement("Options",
                new XAttribute("UserId", LoginUserSession._userId),
                new XAttribute("UserRoleId", LoginUserSession._userRoleId),
                new XAttribute("MenuItemId", menuItemId))
                );
            return xEle;
        }
        #endregion
    }
}
