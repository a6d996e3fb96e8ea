/*
 * Builds the XML filter for a retail sales invoice report, then turns the returned XML rows into
 * report rows in one of three layouts: by branch, by product group or by product. The layout comes
 * from flags on the shared summary object, checked in branch, group, product order, so the first
 * true flag wins. If no flag is set, the result is an empty list. SummaryData then totals the
 * numeric columns of a list into that same summary object and passes the list, the formula element
 * and the summary to ListHelper. The summary object is also the only item of a separate list, so
 * anything bound to that list sees the totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalleTor.Constants;
using System.Xml.Linq;
using TalleTor.Helpers;
namespace PrivoLia
{
    public class RetailSalesInvoiceReportViewModelNew
    {
        public List<RetailSalesInvoiceReportDataNew> retailSalesInvoiceReportDataNewList;
        /// <summary>
        /// Holds both the layout flags read when rows are parsed and the totals written by
        /// SummaryData; assigning a new instance would detach it from _summaryDataSource.
        /// </summary>
        public RetailSalesInvoiceReportDataNew _summaryData;
        public List<RetailSalesInvoiceReportDataNew> _summaryDataSource;
        VoucherDataHelper voucherDataHelper;
        /// <summary>
        /// Each entry adds one BranchData element to the filter built by GetReportFilterXElement.
        /// </summary>
        public List<PartyMstData> BranchList;
        public RetailSalesInvoiceReportViewModelNew()
        {
            retailSalesInvoiceReportDataNewList = new List<RetailSalesInvoiceReportDataNew>();
            _summaryData = new RetailSalesInvoiceReportDataNew();
            _summaryDataSource = new List<RetailSalesInvoiceReportDataNew>();
            // The same instance is added, not a copy, so totals later written to _summaryData show
            // through this one-item list.
            _summaryDataSource.Add(_summaryData);
            voucherDataHelper = new VoucherDataHelper();
            BranchList = new List<PartyMstData>();
        }
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            // The dates are written as the given strings, unchanged; for example, menuItemId 5
            // yields a ReportData root with one Options child carrying MenuItemId="5", FromDate
            // and ToDate.
            XElement reportDataXEle = new XElement("ReportData", new XElement("Options", new XAttribute("MenuItemId", menuItemId), new XAttribute("FromDate", fromDate), new XAttribute("ToDate", toDate)));
            foreach (PartyMstData branchData in this.BranchList)
            {
                // BranchData elements become siblings of Options under ReportData; an empty
                // BranchList leaves only the Options element.
                XElement branchXEle = new XElement("BranchData", new XAttribute("BranchId", branchData.BaseData.Id));
                reportDataXEle.Add(branchXEle);
            }
            return reportDataXEle;
        }

        /// <summary>
        /// Each direct child element of dataXEle becomes one report row, in document order;
        /// formulaXEle is handed on to the per-layout parser.
        /// </summary>
        public List<RetailSalesInvoiceReportDataNew> GetRetailSalesCollectionDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<RetailSalesInvoiceReportDataNew> collectionDataList = new List<RetailSalesInvoiceReportDataNew>();
            if (_summaryData.BranchWiseChecked == true)
            {
                foreach (XElement reportDataXEle in dataXEle.Elements())
                {
                    RetailSalesInvoiceReportDataNew collectionData = GetRetailSalesCollectionDataForBranchWise(reportDataXEle, formulaXEle);
                    collectionDataList.Add(collectionData);
                }
            }
            else if (_summaryData.GroupWiseChecked == true)
            {
                foreach (XElement reportDataXEle in dataXEle.Elements())
                {
                    RetailSalesInvoiceReportDataNew collectionData = GetRetailSalesCollectionDataForGroupWise(reportDataXEle, formulaXEle);
                    collectionDataList.Add(collectionData);
                }
            }
            else if (_summaryData.ProductWiseChecked == true)
            {
                foreach (XElement reportDataXEle in dataXEle.Elements())
                {
                    RetailSalesInvoiceReportDataNew collectionData = GetRetailSalesCollectionDataForProductWise(reportDataXEle, formulaXEle);
                    collectionDataList.Add(collectionData);
                }
            }
            // The stored list is replaced on every call, even when the result is empty.
            retailSalesInvoiceReportDataNewList = collectionDataList;
            return collectionDataList;
        }

        private RetailSalesInvoiceReportDataNew GetRetailSalesCollectionDataForBranchWise(XElement reportDataXEle, XElement formulaXEle)
        {
            var _collectionData = new RetailSalesInvoiceReportDataNew();
            // A missing attribute makes .Value throw a NullReferenceException, and
            // Convert.ToDecimal parses with the current culture, throwing FormatException on
            // non-numeric text.
            _collectionData.Branch = reportDataXEle.Attribute("Branch").Value;
            _collectionData.Gross = Convert.ToDecimal(reportDataXEle.Attribute("Gross").Value);
            _collectionData.Discount = Convert.ToDecimal(reportDataXEle.Attribute("Disc").Value);
            _collectionData.Exchange = Convert.ToDecimal(reportDataXEle.Attribute("Exchange").Value);
            _collectionData.Loyality = Convert.ToDecimal(reportDataXEle.Attribute("Loyality").Value);
            _collectionData.Net = Convert.ToDecimal(reportDataXEle.Attribute("Net").Value);
            _collectionData.Cash = Convert.ToDecimal(reportDataXEle.Attribute("Cash").Value);
            _collectionData.Card = Convert.ToDecimal(reportDataXEle.Attribute("Card").Value);
            _collectionData.Exchange = Convert.ToDecimal(reportDataXEle.Attribute("Exchange").Value);

            return _collectionData;

        }
        private RetailSalesInvoiceReportDataNew GetRetailSalesCollectionDataForGroupWise(XElement reportDataXEle, XElement formulaXEle)
        {
            var _collectionData = new RetailSalesInvoiceReportDataNew();
            _collectionData.Branch = reportDataXEle.Attribute("Branch").Value;
            _collectionData.ProductGroup = reportDataXEle.Attribute("ProductGroup").Value;
            _collectionData.SalesQty = Convert.ToDecimal(reportDataXEle.Attribute("SalesQty").Value);
            _collectionData.NetQty = Convert.ToDecimal(reportDataXEle.Attribute("NetQty").Value);
            _collectionData.Discount = Convert.ToDecimal(reportDataXEle.Attribute("Disc").Value);
            _collectionData.SalesRate = Convert.ToDecimal(reportDataXEle.Attribute("SalesRate").Value);
            _collectionData.Exchange = Convert.ToDecimal(reportDataXEle.Attribute("Exchange").Value);
            _collectionData.Net = Convert.ToDecimal(reportDataXEle.Attribute("Net").Value);
            return _collectionData;

        }
        private RetailSalesInvoiceReportDataNew GetRetailSalesCollectionDataForProductWise(XElement reportDataXEle, XElement formulaXEle)
        {
            var _collectionData = new RetailSalesInvoiceReportDataNew();
            _collectionData.ProductGroup = reportDataXEle.Attribute("ProductGroup").Value;
            _collectionData.Product = reportDataXEle.Attribute("Product").Value;
            // ProductHSN is optional here; when absent, the field keeps its default value.
            if (reportDataXEle.Attribute("ProductHSN") != null)
                _collectionData.ProductHSN = reportDataXEle.Attribute("ProductHSN").Value;
            _collectionData.NetQty = Convert.ToDecimal(reportDataXEle.Attribute("NetQty").Value);
            _collectionData.Discount = Convert.ToDecimal(reportDataXEle.Attribute("Disc").Value);
            _collectionData.SalesRate = Convert.ToDecimal(reportDataXEle.Attribute("SalesRate").Value);
            // In the product layout, Exchange is filled from the ReturnRate attribute, so the
            // Exchange column and its total carry that value.
            _collectionData.Exchange = Convert.ToDecimal(reportDataXEle.Attribute("ReturnRate").Value);
            _collectionData.Net = Convert.ToDecimal(reportDataXEle.Attribute("Net").Value);
            return _collectionData;

        }
     
        /// <summary>
        /// Sums every column over all rows, whatever the layout, so a column a layout doesn't fill
        /// adds its default value. An empty list gives zero for each total. Call it after
        /// GetRetailSalesCollectionDataList so the layout flags and rows match.
        /// </summary>
        public void SummaryData(List<RetailSalesInvoiceReportDataNew> list, XElement formulaXEle)
        {
            _summaryData.Cash = list.Sum(x => x.Cash);
            _summaryData.Card = list.Sum(x => x.Card);
            _summaryData.SalesRate = list.Sum(x => x.SalesRate);
            _summaryData.Exchange = list.Sum(x => x.Exchange);
            _summaryData.SalesQty = list.Sum(x => x.SalesQty);
            _summaryData.NetQty = list.Sum(x => x.NetQty);
            _summaryData.Net = list.Sum(x => x.Net);
            _summaryData.Gross = list.Sum(x => x.Gross);
            _summaryData.Discount = list.Sum(x => x.Discount);
            _summaryData.Loyality = list.Sum(x => x.Loyality);
            // Runs after the totals are set, so ListHelper sees the summed values already in
            // _summaryData.
            new ListHelper().GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
    }
}
