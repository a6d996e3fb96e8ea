/*
 * Holds the data behind an inventory report screen: the report rows, a one-item summary list, and
 * master lists of products, brands and categories that are turned into checkbox-combo selection
 * items. The GetComboCheckBox methods copy whatever the master lists hold at call time, so the
 * master lists must be filled first. GetReportFilterXElement packs the chosen menu item, date
 * range and session user into XML.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;

namespace PrivoLia
{
    public class SMInventoryReportViewModel
    {

        /// <summary>
        /// This is the same object as the single element of _summaryDataSource, so editing its
        /// properties changes that list too; assigning a new object here breaks that link.
        /// </summary>
        public SMInventoryReportData _summaryData;
        public List<SMInventoryReportData> _reportDataSource;
        public List<SMInventoryReportData> _summaryDataSource;
        public List<CommonMstData> ProductsList;
        public List<CommonMstData> BrandList;
        public List<CommonMstData> CategoryList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxProductList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxBrandList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxCategoryList;

        public SMInventoryReportViewModel()
        {
            _summaryData = new SMInventoryReportData();
            _reportDataSource = new List<SMInventoryReportData>();
            _summaryDataSource = new List<SMInventoryReportData>();
            ProductsList = new List<CommonMstData>();
            BrandList = new List<CommonMstData>();
            CategoryList = new List<CommonMstData>();
            ComboCheckBoxProductList = new List<ReportSelectionCommonMstData>();
            ComboCheckBoxBrandList = new List<ReportSelectionCommonMstData>();
            ComboCheckBoxCategoryList = new List<ReportSelectionCommonMstData>();
            // Wraps the summary row in a one-element list so it can be used wherever a list is
            // expected.
            _summaryDataSource.Add(_summaryData);
        }

        /// <summary>
        /// Produces ReportData containing one Options element whose attributes are the arguments,
        /// with the dates passed unchanged as strings. UserId is read from LoginUserSession each
        /// time this is called.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement xReportOptions =
new XElement("ReportData",
    new XElement("Options",
    new XAttribute("MenuItemId", menuItemId),
    new XAttribute("FromDate", fromDate),
    new XAttribute("ToDate", toDate),
    new XAttribute("UserId", LoginUserSession._userId)
    ));
            return xReportOptions;
        }
        
        /// <summary>
        /// Builds a new list on every call, with one item per product built from its Id and Name,
        /// in the same order. An empty ProductsList gives an empty list. The result is only
        /// returned, so ComboCheckBoxProductList stays unchanged unless the caller stores it.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxProductList()
        {
            List<ReportSelectionCommonMstData> rstLst = new List<ReportSelectionCommonMstData>();
            foreach (CommonMstData item in ProductsList)
            {
                ReportSelectionCommonMstData rstObj = new ReportSelectionCommonMstData(item.Id, item.Name);
                rstLst.Add(rstObj);
            }
            return rstLst;
        }
        /// <summary>
        /// Does the same as the product version, but reads from BrandList.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxBrandList()
        {
            List<ReportSelectionCommonMstData> rstLst = new List<ReportSelectionCommonMstData>();
            foreach (CommonMstData item in BrandList)
            {
                ReportSelectionCommonMstData rstObj = new ReportSelectionCommonMstData(item.Id, item.Name);
                rstLst.Add(rstObj);
            }
            return rstLst;
        }
        /// <summary>
        /// Does the same as the product version, but reads from CategoryList.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxCategoryList()
        {
            List<ReportSelectionCommonMstData> rstLst = new List<ReportSelectionCommonMstData>();
            foreach (CommonMstData item in CategoryList)
            {
                ReportSelectionCommonMstData rstObj = new ReportSelectionCommonMstData(item.Id, item.Name);
                rstLst.Add(rstObj);
            }
            return rstLst;
        }
    }
}
