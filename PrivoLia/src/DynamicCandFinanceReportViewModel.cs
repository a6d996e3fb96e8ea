/*
 * Turns report XML into DynamicCandFinanceReportData rows and totals them. GetReportFilterXElement
 * builds the request filter. GetReportDataList maps each child element of a data element to one
 * row by matching attribute names to property names. SummaryData then writes per-column totals
 * into _summaryData and passes it on to ListHelper. _summaryData is the only element of
 * _summaryDataSource, so totals written in place show through that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace PrivoLia
{
    public class DynamicCandFinanceReportViewModel
    {
        public DynamicCandFinanceReportData _summaryData;
        public List<DynamicCandFinanceReportData> _reportDataSource, _summaryDataSource;

        public DynamicCandFinanceReportViewModel()
        {
            _summaryData = new DynamicCandFinanceReportData();
            _reportDataSource = new List<DynamicCandFinanceReportData>();
            _summaryDataSource = new List<DynamicCandFinanceReportData>();
            _summaryDataSource.Add(_summaryData);
        }

        /// <summary>
        /// Produces a ReportData element with one Options child. Its attributes carry the caller's
        /// menu item id, the integer values of two MenuItemId members, and the two date strings
        /// copied unchanged.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement _xEle = new XElement("ReportData",
                new XElement("Options",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("FiMenuItemId", Convert.ToInt32(MenuItemId.FinanceReceipts)),
                    new XAttribute("AgsMenuItemId", Convert.ToInt32(MenuItemId.AgrementsStatus)),
                    new XAttribute("FromDate", fromDate),
                    new XAttribute("ToDate", toDate)
                )
            );

            return _xEle;
        }

        public List<DynamicCandFinanceReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<DynamicCandFinanceReportData> _dataSource = new List<DynamicCandFinanceReportData>();

            DynamicCandFinanceReportData _ecd;

            foreach (XElement _xEle in dataXEle.Elements())
            {
                _ecd = GetReportData(_xEle);
                _dataSource.Add(_ecd);
            }
            return _dataSource;
        }

        /// <summary>
        /// Sets each public property whose name matches an attribute of xele, converting by
        /// property type: Decimal and Int32 go through Convert, and String is copied as is. A
        /// property of any other type, or one with no matching attribute, keeps its default. For
        /// example, an Int32 property given "7" becomes 7, while text that Convert cannot parse
        /// throws FormatException.
        /// </summary>
        public DynamicCandFinanceReportData GetReportData(XElement xele)
        {
            DynamicCandFinanceReportData _ecd = new DynamicCandFinanceReportData();

            PropertyInfo[] info = _ecd.GetType().GetProperties();
            List<XElement> _ListXele = new List<XElement>();
            foreach (var _View in info)
            {
                _ListXele.Add(xele);

                if (xele.Attribute(_View.Name) != null)
                {
                    string _type = _View.PropertyType.Name.ToString();

                    if (_type.Equals("Decimal"))
                    {
                        _ecd.GetType().GetProperty(_View.Name).SetValue(_ecd, Convert.ToDecimal(xele.Attribute(_View.Name).Value), null);
                    }
                    else if (_type.Equals("Int32"))
                    {
                        _ecd.GetType().GetProperty(_View.Name).SetValue(_ecd, Convert.ToInt32(xele.Attribute(_View.Name).Value), null);
                    }
                    else if (_type.Equals("String"))
                    {
                        _ecd.GetType().GetProperty(_View.Name).SetValue(_ecd, xele.Attribute(_View.Name).Value, null);
                    }
                }

            }
            return _ecd;
        }

        /// <summary>
        /// Overwrites every decimal property of _summaryData with its sum over list. For example,
        /// rows holding 10 and 2.5 give 12.5, and an empty list gives 0. Properties of other types
        /// keep whatever they held before. ListHelper runs after the sums are stored, so it
        /// receives _summaryData already holding them.
        /// </summary>
        public void SummaryData(List<DynamicCandFinanceReportData> list, XElement formulaXEle)
        {
            PropertyInfo[] _infoView = _summaryData.GetType().GetProperties();
            string _type;
            foreach (var info in _infoView)
            {
                _type = info.PropertyType.Name.ToString();
                if (_type.Equals("Decimal"))
                {
                    _summaryData.GetType().GetProperty(info.Name).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(info.Name).GetValue(x, null))), null);
                }

            }
            new ListHelper().GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

    }
}
