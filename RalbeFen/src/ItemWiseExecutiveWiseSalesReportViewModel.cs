using PrivoLia;
using TalleTor.Constants;
using System.Collections.Generic;
using System.Xml.Linq;

namespace RalbeFen
{
    /// <summary>
    /// The item-wise executive-wise reports and the fast moving products reports: the summary
    /// row with the period, the executives to choose from, and the report filters.
    /// </summary>
    public class ItemWiseExecutiveWiseSalesReportViewModel
    {
        public ItemWiseExecutiveWiseSalesReportData _summaryData;
        public List<ItemWiseExecutiveWiseSalesReportData> _summaryDataSource;
        public List<CommonMstData> ExecutiveList;

        public ItemWiseExecutiveWiseSalesReportViewModel()
        {
            _summaryData = new ItemWiseExecutiveWiseSalesReportData();
            _summaryDataSource = new List<ItemWiseExecutiveWiseSalesReportData>();
            _summaryDataSource.Add(_summaryData);
            ExecutiveList = new TalleTor.Helpers.ListHelper().GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.SalesExecutive);
        }

        public XElement GetReportFilterXElementForSalesExecutive()
        {
            return GetReportFilterXElement();
        }

        public XElement GetReportFilterXElementForPurchaseExecutive()
        {
            return GetReportFilterXElement();
        }

        private XElement GetReportFilterXElement()
        {
            return new XElement("ReportData",
                                new XElement("Options",
                                             new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                                             new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                                             new XAttribute("UserId", LoginUserSession._userId)));
        }
    }
}
