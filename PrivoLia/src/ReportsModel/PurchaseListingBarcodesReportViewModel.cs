/*
 * Prepares a purchase barcode listing report: it builds the filter XML sent with the report
 * request, turns numeric barcode type codes into display text, and totals marked columns into one
 * summary row. That summary row is created once in the constructor and placed as the only item of
 * _summaryDataSource, so when SummaryData later fills it through reflection, the totals show
 * through that list without being added again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using System.Data;
using System.Data.SqlClient;
using Newtonsoft.Json;
using TalleTor;
using System.Reflection;

namespace PrivoLia.ReportsModel
{
    public class PurchaseListingBarcodesReportViewModel
    {

        #region Decleration

        /// <summary>
        /// Single summary row shared with _summaryDataSource; SummaryData overwrites its properties
        /// in place.
        /// </summary>
        public PurchaseListingBarcodesReportData _summaryData;

        public List<PurchaseListingBarcodesReportData> _reportDataSource;
        public List<PurchaseListingBarcodesReportData> _summaryDataSource;

        public List<CommonMstData> BranchList;

        ListHelper lh;
        TrailVersionHelper tvh;

        #endregion

        #region Constructor
        public PurchaseListingBarcodesReportViewModel()
        {
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            _summaryData = new PurchaseListingBarcodesReportData();
            _reportDataSource = new List<PurchaseListingBarcodesReportData>();
            _summaryDataSource = new List<PurchaseListingBarcodesReportData>();
            // The same instance is added rather than a copy, so later property writes on
            // _summaryData show through this list.
            _summaryDataSource.Add(_summaryData);
            BranchList = new List<CommonMstData>();
        }
        #endregion
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            // Gives <ReportData><Options MenuItemId FromDate ToDate UserId/></ReportData>; the
            // dates are stored exactly as the strings passed in, and the user id comes from the
            // current login session.
            XElement _reportFilterXEle = new XElement("ReportData", new XElement("Options",
                                            new XAttribute("MenuItemId", menuItemId),
                                            new XAttribute("FromDate", fromDate),
                                            new XAttribute("ToDate", toDate),
                                            new XAttribute("UserId", LoginUserSession._userId)
                                    ));
            return _reportFilterXEle;
        }

        public void GetBarcodeType(PurchaseListingBarcodesReportData data)
        {
            // Rewrites the code in place with its enum description; "0" becomes empty, and any
            // code not listed here, such as "7", is left unchanged.
            switch (data.BarcodeType)
            {
                case "0":
                    data.BarcodeType = string.Empty;
                    break;
                case "1":
                    data.BarcodeType = LoginUserSession.GetEnumDescription(PrivoLia.BarcodeTypeId.A);
                    break;
                case "2":
                    data.BarcodeType = LoginUserSession.GetEnumDescription(PrivoLia.BarcodeTypeId.B);
                    break;
                case "3":
                    data.BarcodeType = LoginUserSession.GetEnumDescription(PrivoLia.BarcodeTypeId.C);
                    break;
                case "4":
                    data.BarcodeType = LoginUserSession.GetEnumDescription(PrivoLia.BarcodeTypeId.D);
                    break;
                case "5":
                    data.BarcodeType = LoginUserSession.GetEnumDescription(PrivoLia.BarcodeTypeId.E);
                    break;
                case "6":
                    data.BarcodeType = LoginUserSession.GetEnumDescription(PrivoLia.BarcodeTypeId.F);
                    break;
                case "9":
                    data.BarcodeType = LoginUserSession.GetEnumDescription(PrivoLia.BarcodeTypeId.I);
                    break;
                case "13":
                    data.BarcodeType = LoginUserSession.GetEnumDescription(PrivoLia.BarcodeTypeId.M);
                    break;
            }
        }

        public void SummaryData(List<PurchaseListingBarcodesReportData> list,XElement bodyXEle,XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                // Walks grandchildren of the body element, i.e. the column elements nested two
                // levels below it.
                foreach (XElement XEle in bodyXEle.Elements().Elements())
                {
                    if (XEle.Attribute("Total") != null)
                    {
                        // Only columns with Total="1" are summed; a non-numeric Total value makes
                        // Convert.ToInt32 throw.
                        int Total = Convert.ToInt32(XEle.Attribute("Total").Value);

                        if (Total == 1)
                        {
                            if (XEle.Attribute("Binding") != null)
                            {
                                string BindingName = XEle.Attribute("Binding").Value;

                                // Bindings naming no property on the summary type are skipped
                                // silently.
                                var prop = _summaryData.GetType().GetProperty(BindingName);

                                if (prop != null)
                                {
                                    // Reads the bound property from every row by reflection and
                                    // writes the decimal sum into the summary row; e.g. rows with
                                    // 2 and 3 give 5, an empty list gives 0, and a null value
                                    // counts as 0.
                                    _summaryData.GetType().GetProperty(BindingName).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(BindingName).GetValue(x, null))), null);
                                }

                            }
                        }
                    }
                }
            }
            // Runs even when bodyXEle is null, handing the rows, formula element and the same
            // summary row to the list helper.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
    }
}
