/*
 * Holds the lists behind a products master report and builds the XML filter element that names the
 * current user and menu item. The constructor creates empty report lists, puts one summary row
 * into the summary list, and loads the price list and tax class choices through ListHelper.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;

namespace PrivoLia.MastersModel
{
    public class ProductsMasterReportDataViewModel
    {
        #region Lists
        public ProductsMasterReportData _summaryData;
        public List<ProductsMasterReportData> _reportDataSource;
        public List<ProductsMasterReportData> _summaryDataSource;
        public List<PartyMstData> BranchList;
        public List<CommonMstData> PriceListList = new List<CommonMstData>();
        public List<CommonMstData> TaxClassList = new List<CommonMstData>();
        #endregion

        #region Private Variables
        private VoucherDataHelper voucherDataHelper;
        private ListHelper lh;
        #endregion

        public ProductsMasterReportDataViewModel()
        {
            BranchList = new List<PartyMstData>();
            lh = new ListHelper();

            _summaryData = new ProductsMasterReportData();
            _reportDataSource = new List<ProductsMasterReportData>();
            _summaryDataSource = new List<ProductsMasterReportData>();

            // The summary list holds this same object, so values set later on _summaryData show up
            // in _summaryDataSource.
            _summaryDataSource.Add(_summaryData);

            voucherDataHelper = new VoucherDataHelper();
            // These calls replace the empty lists set by the field initializers.
            PriceListList = lh.GetCommonMstDataList(MstTypeId.Price_List);
            TaxClassList = lh.GetCommonMstDataList(MstTypeId.Tax_Class);
        }

        public XElement GetReportFilterXElement(int menuItemId)
        {
            // With menuItemId 7 this gives <ReportData><Options UserId=".." UserRoleId=".."
            // MenuItemId="7"/></ReportData>, and the user values are read from LoginUserSession at
            // call time.
            XElement xn = new XElement("ReportData",
                                            new XElement("Options",
                                                       new XAttribute("UserId", LoginUserSession._userId),
                                                       new XAttribute("UserRoleId", LoginUserSession._userRoleId),
                                                       new XAttribute("MenuItemId", menuItemId))
                                        );
            return xn;
        }
    }
}
