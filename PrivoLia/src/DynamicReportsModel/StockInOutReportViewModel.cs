/*
 * Builds the stock in/out report: the filter XML for a date range, one row per returned XML
 * element carrying quantities, rates and values, and a single summary row of totals. The summary
 * object is created once in the constructor and is the only item in _summaryDataSource. Both
 * SummaryData overloads write their totals into that same instance, so anything holding
 * _summaryDataSource sees the new figures without the list being rebuilt. The SummaryData
 * overloads take a row list such as the one GetReportDataList returns.
 */
using TalleTor.Helpers;
using TalleTor.FusilEnums;

using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Reflection;

namespace PrivoLia.DynamicReportsModel
{
    public class StockInOutReportViewModel
    {

        public StockInOutReportData _summaryData;
        public List<StockInOutReportData> _reportDataSource;
        public List<StockInOutReportData> _summaryDataSource;

        VoucherDataHelper voucherDataHelper;

        ListHelper lh;
        TrailVersionHelper tvh;
        public StockInOutReportViewModel()
        {
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            _summaryData = new StockInOutReportData();
            _reportDataSource = new List<StockInOutReportData>();
            _summaryDataSource = new List<StockInOutReportData>();
            // The summary row is added exactly once here; replacing _summaryData with a new object
            // later would leave this list holding the old one.
            _summaryDataSource.Add(_summaryData);
            voucherDataHelper = new VoucherDataHelper();
        }
        
        /// <summary>
        /// Puts the menu item id and the two date strings into attributes of ReportData/Options;
        /// the dates are passed through as given, with no parsing.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement reportDataXEle = new XElement("ReportData",
               new XElement("Options",
              new XAttribute("MenuItemId", menuItemId),
              new XAttribute("FromDate", fromDate),
              new XAttribute("ToDate", toDate)));
            return reportDataXEle;
        }

        /// <summary>
        /// Rows are numbered 1, 2, 3 and onward in the order of dataXEle's child elements, and that
        /// number is stored in RNo.
        /// </summary>
        public List<StockInOutReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            int rNo = 0;
            List<StockInOutReportData> list = new List<StockInOutReportData>();
            foreach (XElement xEle in dataXEle.Elements())
            {
                rNo++;
                StockInOutReportData model = GetReportData(xEle);
                model.RNo = rNo;
                list.Add(model);
            }

            return list;
        }

        /// <summary>
        /// Product, Branch, Location, StorageBin and every quantity and value attribute are read
        /// without a null check, so a missing one throws. The descriptive attributes guarded by
        /// null checks stay unset when absent.
        /// </summary>
        public StockInOutReportData GetReportData(XElement xele)
        {
            StockInOutReportData stockInOutReportData = new StockInOutReportData();

            stockInOutReportData.Product = xele.Attribute("Product").Value;
            if (xele.Attribute("ProductAlias")!=null)
            stockInOutReportData.ProductAlias = xele.Attribute("ProductAlias").Value;
            if (xele.Attribute("ProductHSN")!=null)
            stockInOutReportData.ProductHSN = xele.Attribute("ProductHSN").Value;
            stockInOutReportData.Branch = xele.Attribute("Branch").Value;
            stockInOutReportData.Location = xele.Attribute("Location").Value;
            stockInOutReportData.StorageBin = xele.Attribute("StorageBin").Value;
            if (xele.Attribute("ProductGroup")!=null)
            stockInOutReportData.ProductGroup = xele.Attribute("ProductGroup").Value;
            decimal OpeInputQty = Convert.ToDecimal(xele.Attribute("OpeInputQty").Value);
            decimal OpeInputValue = Convert.ToDecimal(xele.Attribute("OpeInputValue").Value);
            decimal OpeningBalance = Convert.ToDecimal(xele.Attribute("OpeningBalance").Value);
            decimal InputQty = Convert.ToDecimal(xele.Attribute("InputQty").Value);
            decimal InputValue = Convert.ToDecimal(xele.Attribute("InputValue").Value);
            decimal OutputQty = Convert.ToDecimal(xele.Attribute("OutputQty").Value);
            decimal OutputValue = Convert.ToDecimal(xele.Attribute("OutputValue").Value);
            decimal TransferInQty = Convert.ToDecimal(xele.Attribute("TransferInQty").Value);
            decimal TransferInValue = Convert.ToDecimal(xele.Attribute("TransferInValue").Value);
            decimal ClosInputValue = Convert.ToDecimal(xele.Attribute("ClosInputValue").Value);
            decimal ClosInputQty = Convert.ToDecimal(xele.Attribute("ClosInputQty").Value);
            decimal ClosingBalance = Convert.ToDecimal(xele.Attribute("ClosingBalance").Value);

            if (xele.Attribute("ProductBrand")!=null)
            stockInOutReportData.ProductBrand = xele.Attribute("ProductBrand").Value;
            if (xele.Attribute("ProductCategory")!=null)
            stockInOutReportData.ProductCategory = xele.Attribute("ProductCategory").Value;
            if (xele.Attribute("ProductSubCategory")!=null)
            stockInOutReportData.ProductSubCategory = xele.Attribute("ProductSubCategory").Value;
            if (xele.Attribute("ProductType")!=null)
            stockInOutReportData.ProductType = xele.Attribute("ProductType").Value;
            if (xele.Attribute("ProductSubType")!=null)
            stockInOutReportData.ProductSubType = xele.Attribute("ProductSubType").Value;
            if (xele.Attribute("ProductStyle")!=null)
            stockInOutReportData.ProductStyle = xele.Attribute("ProductStyle").Value;
            if (xele.Attribute("ProductVariant")!=null)
            stockInOutReportData.ProductVariant = xele.Attribute("ProductVariant").Value;
            if (xele.Attribute("Code")!=null)
            stockInOutReportData.Code = xele.Attribute("Code").Value;
            if (xele.Attribute("Description")!=null)
            stockInOutReportData.Description = xele.Attribute("Description").Value;

            // The opening rate comes from the opening input figures, not from OpeningBalance. For
            // example, OpeInputValue 1000 over OpeInputQty 50 gives a rate of 20, and an
            // OpeningBalance of 30 then gives an OpeningValue of 600. When OpeInputQty is 0, no
            // division happens and the rate is left unset.
            stockInOutReportData.OpeningQty = OpeningBalance;
            if (OpeInputQty != 0)
            {
                stockInOutReportData.OpeningRate = OpeInputValue / OpeInputQty;
            }
            stockInOutReportData.OpeningValue = stockInOutReportData.OpeningRate * OpeningBalance;

            // Input, transfer-in and output rates are value divided by quantity, guarded against a
            // zero quantity. Their stored values are the raw XML values, not rate times quantity
            // as for the opening and closing lines.
            stockInOutReportData.InputQty = InputQty;
            if (InputQty != 0)
            {
                stockInOutReportData.InputRate = InputValue / InputQty;
            }
            stockInOutReportData.InputValue = InputValue;

            stockInOutReportData.TransferInQty = TransferInQty;
            if (TransferInQty != 0)
            {
                stockInOutReportData.TransferInRate = TransferInValue / TransferInQty;
            }
            stockInOutReportData.TransferInValue = TransferInValue;

            stockInOutReportData.OutputQty = OutputQty;
            if (OutputQty != 0)
            {
                stockInOutReportData.OutputRate = OutputValue / OutputQty;
            }
            stockInOutReportData.OutputValue = OutputValue;

            stockInOutReportData.ClosingQty = ClosingBalance;
            // The closing rate is the absolute value of ClosInputValue / ClosInputQty, so it is
            // never negative. For example, -800 / 40 gives a rate of 20, and a ClosingBalance of
            // 25 then gives a ClosingValue of 500.
            if (ClosInputQty != 0)
            {
                stockInOutReportData.ClosingRate = Math.Abs(ClosInputValue / ClosInputQty);

            }
            stockInOutReportData.ClosingValue = stockInOutReportData.ClosingRate * stockInOutReportData.ClosingQty;


            return stockInOutReportData;
        }

        /// <summary>
        /// Sums the opening, input, output and closing quantity and value columns over all rows; an
        /// empty list sets each of these totals to 0.
        /// </summary>
        public void SummaryData(List<StockInOutReportData> list)
        {
            _summaryData.OpeningQty = list.Sum(x => x.OpeningQty);
            _summaryData.OpeningValue = list.Sum(x => x.OpeningValue);
            _summaryData.InputQty = list.Sum(x => x.InputQty);
            _summaryData.InputValue = list.Sum(x => x.InputValue);
            _summaryData.OutputQty = list.Sum(x => x.OutputQty);
            _summaryData.OutputValue = list.Sum(x => x.OutputValue);
            _summaryData.ClosingQty = list.Sum(x => x.ClosingQty);
            _summaryData.ClosingValue = list.Sum(x => x.ClosingValue);
        }

        /// <summary>
        /// Totals only the columns the layout marks. These are bodyXEle's grandchild elements whose
        /// Total attribute equals YesNo.Yes and whose Binding attribute is present.
        /// </summary>
        public void SummaryData(List<StockInOutReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                foreach (XElement xele1 in bodyXEle.Elements().Elements())
                {
                    if (xele1.Attribute("Total") != null)
                    {
                        int isTotal = Convert.ToInt32(xele1.Attribute("Total").Value);
                        if (isTotal == (int)YesNo.Yes)
                        {
                            if (xele1.Attribute("Binding") != null)
                            {
                                string bindingPath = xele1.Attribute("Binding").Value;
                                // Binding is treated as a public property name on the summary
                                // type, and a name matching no property is skipped. Each row's
                                // value for that property is converted to decimal and summed, so a
                                // value that cannot be converted throws.
                                PropertyInfo pi = _summaryData.GetType().GetProperty(bindingPath);
                                if (pi != null)
                                {
                                    _summaryData.GetType().GetProperty(bindingPath).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(bindingPath).GetValue(x, null))), null);
                                }


                            }
                        }
                    }
                }
            }

            // Runs after the bound totals are written, and also when bodyXEle is null, receiving
            // the same shared _summaryData instance together with the rows and formulaXEle.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

    }
}
