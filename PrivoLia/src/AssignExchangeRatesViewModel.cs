/*
 * Builds the rows and a totals row for an exchange-rate report from XML. Generic rows are filled
 * by reflection, matching attribute names to property names, and SummaryData sums the decimal
 * properties into the summary object that _summaryDataSource holds, then passes it to ListHelper
 * with the formulas. The trial-version path reads fixed attributes from each currency element,
 * looks up the currency and rate-type names through ListHelper, and applies formula columns
 * through VoucherDataHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Reflection;
using TalleTor.Helpers;

namespace PrivoLia
{
    public class AssignExchangeRatesViewModel
    {
        /// <summary>
        /// This is the same instance placed in _summaryDataSource, so writes made by SummaryData
        /// show up through that list.
        /// </summary>
        public AssignExchangeRatesReportData _summaryData;
        public List<AssignExchangeRatesReportData> _reportDataSource;
        public List<AssignExchangeRatesReportData> _summaryDataSource;
        VoucherDataHelper voucherDataHelper;
        ListHelper lh;

        public AssignExchangeRatesViewModel()
        {
            _summaryData = new AssignExchangeRatesReportData();
            _summaryDataSource = new List<AssignExchangeRatesReportData>();
            _reportDataSource = new List<AssignExchangeRatesReportData>();
            // The summary list holds exactly this one object from construction on.
            _summaryDataSource.Add(_summaryData);
            voucherDataHelper = new VoucherDataHelper();
            lh = new ListHelper();
        }

        #region --Load Report--

        /// <summary>
        /// Produces &lt;ReportData&gt;&lt;Options MenuItemId FromDate
        /// ToDate/&gt;&lt;/ReportData&gt;, with the dates passed through as given.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            var xele = new XElement("ReportData",
                       new XElement("Options", new XAttribute("MenuItemId", menuItemId),
                           new XAttribute("FromDate", fromDate), new XAttribute("ToDate", toDate)));

            return xele;
        }

        /// <summary>
        /// formulaXEle is not read here; each direct child of dataXEle becomes one row, in document
        /// order.
        /// </summary>
        public List<AssignExchangeRatesReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            var list = new List<AssignExchangeRatesReportData>();
            foreach (var ele in dataXEle.Elements())
            {
                var data = GetReportData(ele);
                list.Add(data);
            }
            return list;
        }

        /// <summary>
        /// A property is set only when an attribute of the same name exists with a non-empty value
        /// and the property type is Decimal, Int32 or String; all other properties keep their
        /// defaults. Decimals parse with the invariant culture, so "1.5" reads as 1.5 on any
        /// locale, while Int32 uses the current culture.
        /// </summary>
        public AssignExchangeRatesReportData GetReportData(XElement xele)
        {
            var data = new AssignExchangeRatesReportData();
            PropertyInfo[] props = data.GetType().GetProperties();
            List<XElement> xeles = new List<XElement>();
            foreach (var p in props)
            {
                xeles.Add(xele);
                if (xele.Attribute(p.Name) != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(p.Name).Value))
                    {
                        var val = p.PropertyType.Name.ToString();
                        if (val.Equals("Decimal"))
                        {
                            data.GetType().GetProperty(p.Name).SetValue(data, Convert.ToDecimal(xele.Attribute(p.Name).Value, System.Globalization.CultureInfo.InvariantCulture), null);
                        }
                        else if (val.Equals("Int32"))
                        {
                            data.GetType().GetProperty(p.Name).SetValue(data, Convert.ToInt32(xele.Attribute(p.Name).Value), null);
                        }
                        else if (val.Equals("String"))
                        {
                            data.GetType().GetProperty(p.Name).SetValue(data, xele.Attribute(p.Name).Value, null);
                        }
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Each decimal property of the summary becomes the sum of that property over list, so an
        /// empty list yields 0. For example, rows with ExchangeRate 1.5 and 2.25 give a summary
        /// ExchangeRate of 3.75.
        /// </summary>
        public void SummaryData(List<AssignExchangeRatesReportData> list, XElement formulaXEle)
        {
            PropertyInfo[] props = _summaryData.GetType().GetProperties();
            PropertyInfo[] props1 = props;
            for (var i = 0; i < props1.Length; i++)
            {
                PropertyInfo p = props1[i];
                var val = p.PropertyType.Name.ToString();
                if (val.Equals("Decimal"))
                {
                    _summaryData.GetType().GetProperty(p.Name).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(p.Name).GetValue(x, null))), null);
                }
            }
            // Runs after the sums, so ListHelper receives the summary object with its totals
            // already set.
            new ListHelper().GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
        #endregion

        #region Trial version Methods
        /// <summary>
        /// voucherhNo and voucherDate are never assigned, so every row's VoucherNo ends up as a
        /// single space.
        /// </summary>
        public List<AssignExchangeRatesReportData> GetTrailVersionExchangeRatesReportDataListNew(List<XElement> currencyXEleList, XElement formulaXEle)
        {

            var voucherhNo = string.Empty;
            var voucherDate = string.Empty;
            var list = new List<AssignExchangeRatesReportData>();

            foreach (var currencyXEle in currencyXEleList)
            {
                // .Value throws NullReferenceException if an element lacks a TransId attribute.
                var bTransId = currencyXEle.Attribute("TransId").Value;
               
               var data = GetTrailVersionCurrencyReportsData(currencyXEle, formulaXEle);
                data = GetFormulaXeleData(data, formulaXEle);
                data.VoucherNo = voucherhNo + " " + voucherDate;
                list.Add(data);
            }

            return list;
        }

        public AssignExchangeRatesReportData GetTrailVersionCurrencyReportsData(XElement currencyDataXEle, XElement formualXEle)
        {
            var data = new AssignExchangeRatesReportData();

            // Each attribute read here must exist, or .Value throws. The date is parsed and
            // reformatted with the current culture's short date pattern.
            data.EffectiveFrom =Convert.ToDateTime( currencyDataXEle.Attribute("EffectiveFrom").Value).ToShortDateString();
            // The id is parsed as Int64 and only the Name of the looked-up record is kept.
            data.Currency = lh.GetCommonMstData(Convert.ToInt64(currencyDataXEle.Attribute("CurrencyId").Value)).Name;
            data.ExchangeRate = Convert.ToDecimal(currencyDataXEle.Attribute("ExchangeRate").Value);
            data.ExchangeRateType = lh.GetCommonMstData(Convert.ToInt64(currencyDataXEle.Attribute("ExchangeRateTypeId").Value)).Name;
            return data;
        }
        #region Trail Version
        /// <summary>
        /// A null formulaXEle returns data unchanged. Each formula element's ColumnName must match
        /// a property of the row, and the value it produces must fit that property's type, or
        /// SetValue throws.
        /// </summary>
        private AssignExchangeRatesReportData GetFormulaXeleData(AssignExchangeRatesReportData data, XElement formulaXEle)
        {
            if (formulaXEle != null)
            {
                foreach (var ele in formulaXEle.Elements())
                {
                    var colName = ele.Attribute("ColumnName").Value;
                    var val = voucherDataHelper.AssignFormulaValues(ele, data, colName);
                    data.GetType().GetProperty(colName).SetValue(data, val, null);
                }
            }
            return data;
        }
        #endregion
        #endregion
    }

}
