using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using PrivoLia;
using TalleTor.Constants;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen
{
    /// <summary>
    /// The product master history report: the summary row (product and dates picked, and the
    /// totals), the inventory products to pick from and the filter the history procedure takes.
    /// </summary>
    public class ProductsMasterHistoryViewModel
    {
        public ProductsMasterHistoryData _summaryData;
        public List<ProductsMasterHistoryData> _summaryDataSource;
        public List<CommonMstData> ProductsListOnlyInventory;

        public ProductsMasterHistoryViewModel()
        {
            _summaryData = new ProductsMasterHistoryData();
            // The summary list holds the same row, so totals written to _summaryData show in it.
            _summaryDataSource = new List<ProductsMasterHistoryData> { _summaryData };
            ProductsListOnlyInventory = new ListHelper().GetTop50MastersFromDataBase(new List<int> { (int)TalleTor.LandevelEnums.MstTypeId.ProductGroup, (int)TalleTor.LandevelEnums.MstTypeId.Product }, TalleTor.LandevelEnums.MasterType.Inventory);
        }

        public XElement GetReportFilterXElement(long productId, string fromDate, string toDate)
        {
            return new XElement("ReportData",
                        new XElement("Options",
                            new XAttribute("ProductId", productId),
                            new XAttribute("FromDate", fromDate),
                            new XAttribute("ToDate", toDate),
                            new XAttribute("UserId", LoginUserSession._userId)));
        }

        /// <summary>
        /// Sums into the summary row the columns the layout marks Total="1" (by their Binding),
        /// then the formula columns.
        /// </summary>
        public void SummaryData(List<ProductsMasterHistoryData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                foreach (XElement xele in bodyXEle.Elements().Elements().Where(x => (string)x.Attribute("Total") == "1" && x.Attribute("Binding") != null))
                {
                    PropertyInfo info = typeof(ProductsMasterHistoryData).GetProperty(xele.Attribute("Binding").Value);
                    if (info != null && info.PropertyType == typeof(decimal))
                        info.SetValue(_summaryData, list.Sum(x => (decimal)info.GetValue(x, null)), null);
                }
            }
            new ListHelper().GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
    }
}
