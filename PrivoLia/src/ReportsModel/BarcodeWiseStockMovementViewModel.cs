/*
 * Builds the XML filters for a barcode-wise stock movement report, turns the returned rows into
 * BarcodeWiseStockMovement objects, and totals selected columns into one summary row. The summary
 * row is created once in the constructor and is also the only item of _summaryDataSource, so
 * totals written by SummaryData appear through that list. GetReportDataList produces the kind of
 * list that SummaryData totals, and its dates and user id also feed the filter that covers both
 * report views.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml.Linq;
using BrivaVio;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor;
using TalleTor.LandevelEnums;

namespace PrivoLia.ReportsModel
{
    public class BarcodeWiseStockMovementViewModel
    {
        /// <summary>
        /// This summary row is shared by two methods. GetReportFilterXElementForAllMenuItemIds
        /// reads its formatted FromDate and ToDate, and SummaryData writes the column totals into
        /// it.
        /// </summary>
        public BarcodeWiseStockMovement _summaryData;
        public List<BarcodeWiseStockMovement>  _reportDataSource;
        public List<BarcodeWiseStockMovement> _summaryDataSource;

        ListHelper lh;
        TrailVersionHelper tvh;
       
        public BarcodeWiseStockMovementViewModel()
        {
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            _summaryData = new BarcodeWiseStockMovement();
            _reportDataSource = new List<BarcodeWiseStockMovement>();
            _summaryDataSource = new List<BarcodeWiseStockMovement>();
            _summaryDataSource.Add(_summaryData);
        }


        /// <summary>
        /// Produces ReportData/Options with MenuItemId, FromDate and ToDate copied as given. The
        /// date strings are passed through without any check of their format.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement li_XReportDataGetReportFilterXElement = new XElement("ReportData",
             new XElement("Options",
             new XAttribute("MenuItemId", menuItemId),
             new XAttribute("FromDate", fromDate),
             new XAttribute("ToDate", toDate)
             ));

            return li_XReportDataGetReportFilterXElement;
        }


        /// <summary>
        /// Dates come from _summaryData and the user id from LoginUserSession. The two OptionsData
        /// children request the item-code-wise view and the batch-wise view in one filter.
        /// </summary>
        public XElement GetReportFilterXElementForAllMenuItemIds()
        {
            XElement li_XReportDataGetReportFilterXElement = new XElement("ReportData",
             new XElement("Options",
             new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
             new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
             new XAttribute("UserId", LoginUserSession._userId)
             ));

            li_XReportDataGetReportFilterXElement.Add(new XElement("OptionsData",
            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.BarcodeWiseStockMovementItemCodeWise))
            ));

            li_XReportDataGetReportFilterXElement.Add(new XElement("OptionsData",
            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.BarcodeWiseStockMovementBatchWise))
            ));

            return li_XReportDataGetReportFilterXElement;
        }
        

        public void SummaryData(List<BarcodeWiseStockMovement> list, XElement bodyXEle, XElement formulaXEle)
        {


            if (bodyXEle != null)
            {
                // Visits the grandchildren of bodyXEle, meaning the column definitions nested one
                // level under its direct children.
                foreach (XElement item in bodyXEle.Elements().Elements())
                {
                    if (item.Attribute("Total") != null)
                    {
                        int total = Convert.ToInt32(item.Attribute("Total").Value);


                        // Only columns marked Total="1" are summed. A Total value that is not an
                        // integer makes Convert.ToInt32 throw FormatException.
                        if (total == 1)
                        {
                            if (item.Attribute("Binding") != null)
                            {
                                string ls_Binding = item.Attribute("Binding").Value;

                                System.Reflection.PropertyInfo liPropertyInfo = _summaryData.GetType().GetProperty(ls_Binding);

                                // Bindings that name no property on the summary type are skipped.
                                // For a Binding of Net over rows with Net 10.5 and 4.5, the
                                // summary's Net becomes 15; an empty list gives 0. SetValue
                                // receives a decimal, so the bound property must accept a decimal.
                                if (liPropertyInfo != null)
                                {
                                    _summaryData.GetType().GetProperty(ls_Binding).SetValue(
                                        _summaryData,
                                        list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(ls_Binding).GetValue(x, null))),
                                        null
                                     );
                                }
                            }
                        }
                    }
                }
            }
            // The formula columns are applied after the plain totals, and this step runs even when
            // bodyXEle is null.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);

        }

        /// <summary>
        /// Creates one object per direct child of dataXEle, in document order. A null dataXEle
        /// throws NullReferenceException.
        /// </summary>
        public List<BarcodeWiseStockMovement> GetReportDataList(XElement dataXEle)
        {
            int sno = 0;
            List<BarcodeWiseStockMovement> lst = new List<BarcodeWiseStockMovement>();

            foreach (XElement xele in dataXEle.Elements())
            {
                sno++;
                BarcodeWiseStockMovement rr = GetReportData(xele);
                lst.Add(rr);
            }
            return lst;
        }

        public BarcodeWiseStockMovement GetReportData(XElement xele)
        {
            BarcodeWiseStockMovement YourBusinessSummary = new BarcodeWiseStockMovement();

            // An absent attribute leaves its property at the default value. Net is parsed with
            // Convert.ToDecimal, which uses the current culture and throws FormatException on
            // non-numeric text.
            if (xele.Attribute("Product") != null)
            {
                YourBusinessSummary.Product = xele.Attribute("Product").Value;
            }
            if (xele.Attribute("Net") != null)
            {
                YourBusinessSummary.Net = Convert.ToDecimal(xele.Attribute("Net").Value);
            }

            decimal inputQty = 0, inputVal = 0;

            if (xele.Attribute("InputQty") != null)
                inputQty = Convert.ToDecimal(xele.Attribute("InputQty").Value);


            if (xele.Attribute("InputValue") != null)
                inputVal = Convert.ToDecimal(xele.Attribute("InputValue").Value);

            return YourBusinessSummary;
        }
    }
}
