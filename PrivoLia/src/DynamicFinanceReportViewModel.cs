/*
 * Builds the report filter XML and fills one shared summary row with column totals. The
 * constructor puts _summaryData into _summaryDataSource as that list's single element. SummaryData
 * then sums list columns into that row by reflection, using column names read from body XML. It
 * finishes by handing the row to ListHelper for formula-based values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;

using TalleTor.Helpers;
using TalleTor.Constants;
using Newtonsoft.Json;

namespace PrivoLia
{
    public class DynamicFinanceReportViewModel
    {
        #region Public Props

        public DynamicFinanceReportData _summaryData;
        public List<DynamicFinanceReportData> _reportDataSource;
        public List<DynamicFinanceReportData> _summaryDataSource;

        #endregion

        #region Private Props

        ListHelper lh = null;

        #endregion

        public DynamicFinanceReportViewModel()
        {
            lh = new ListHelper();
            _summaryData = new DynamicFinanceReportData();
            _reportDataSource = new List<DynamicFinanceReportData>();
            _summaryDataSource = new List<DynamicFinanceReportData>();
            // Adding the same instance links the two, so totals written into _summaryData later
            // show up in _summaryDataSource without rebuilding it.
            _summaryDataSource.Add(_summaryData);
        }

        #region Public Funcs

        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            // The user id comes from the login session rather than a parameter, and both dates
            // pass through as strings unchanged.
            var reportDataXEle = new XElement("ReportData",
                                    new XElement("Options",
                                        new XAttribute("MenuItemId", menuItemId),
                                        new XAttribute("FromDate", fromDate),
                                        new XAttribute("ToDate", toDate),
                                        new XAttribute("UserId", LoginUserSession._userId)
                                    )
                                 );
            return reportDataXEle;
        }

        public void SummaryData(List<DynamicFinanceReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                // Only grandchildren of bodyXEle are read, so direct children and deeper nodes are
                // ignored.
                foreach (var da in bodyXEle.Elements().Elements())
                {
                    if (da.Attribute("Total") != null)
                    {
                        int isTotal = Convert.ToInt32(da.Attribute("Total").Value);
                        if (isTotal == 1)
                        {
                            if (da.Attribute("Binding") != null)
                            {
                                string aa = da.Attribute("Binding").Value;
                                // The Binding value names the property both read from each row and
                                // written on the summary, so two rows with Amount 10 and 15 set
                                // Amount to 25, and an empty list gives 0.
                                _summaryData.GetType().GetProperty(aa).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(aa).GetValue(x, null))), null);
                            }
                        }
                    }
                }
            }
            // This runs even when bodyXEle is null, and the helper receives _summaryData with any
            // totals above already set.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        #endregion        
    }

}
