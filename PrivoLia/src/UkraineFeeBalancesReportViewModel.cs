/*
 * Builds a fee-balance report from XML. A filter element carries the menu item and date range.
 * Each child of a returned data element becomes one row: attributes are matched to same-named
 * properties by reflection, then formula columns are filled through VoucherDataHelper. SummaryData
 * then totals the rows into one summary object, which is the only item in the summary list set up
 * by the constructor. Rows must be built before they are passed to SummaryData.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace PrivoLia
{
    public class UkraineFeeBalancesReportViewModel
    {
        /// <summary>
        /// This is the same instance held in _summaryDataSource, and SummaryData changes it in
        /// place. Replacing this reference would leave the list pointing at the old object.
        /// </summary>
        public UkraineFeeBalancesReportData _summaryData;

        public List<UkraineFeeBalancesReportData> _reportDataSource;

        public List<UkraineFeeBalancesReportData> _summaryDataSource;

        private VoucherDataHelper voucherDataHelper;

        public UkraineFeeBalancesReportViewModel()
        {
            _summaryData = new UkraineFeeBalancesReportData();
            _reportDataSource = new List<UkraineFeeBalancesReportData>();
            _summaryDataSource = new List<UkraineFeeBalancesReportData>();
            // The summary row is added once, here. Later changes made by SummaryData show through
            // this list without adding the row again.
            _summaryDataSource.Add(_summaryData);
            voucherDataHelper = new VoucherDataHelper();
        }

        /// <summary>
        /// The dates are written exactly as passed, as attributes of a single Options child under a
        /// ReportData root.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement xele_ReportData = new XElement("ReportData"
                  , new XElement("Options",
                       new XAttribute("MenuItemId", menuItemId),
                       new XAttribute("FromDate", fromDate),
                       new XAttribute("ToDate", toDate)
                      )
                );

            return xele_ReportData;
        }

        public List<UkraineFeeBalancesReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<UkraineFeeBalancesReportData> dataList = new List<UkraineFeeBalancesReportData>();
            // Each direct child is one row. Base values are read before formulas are applied, so
            // formulas can use them.
            foreach (XElement xele in dataXEle.Elements())
            {
                UkraineFeeBalancesReportData data = GetReportData(xele);
                // Calculation of Formula Columns
                data = GetFormulaXeleData(data, formulaXEle);
                dataList.Add(data);
            }
            return dataList;
        }

        public UkraineFeeBalancesReportData GetReportData(XElement xele)
        {
            UkraineFeeBalancesReportData data = new UkraineFeeBalancesReportData();
            // Get Report Data
            PropertyInfo[] properties = data.GetType().GetProperties();
            List<XElement> xele_e = new List<XElement>();
            // Only Decimal, Int32 and String properties are set. Other property types, and
            // properties with no matching attribute, keep their defaults. Convert throws
            // FormatException on non-numeric text.
            foreach (PropertyInfo info in properties)
            {
                xele_e.Add(xele);
                if (xele.Attribute(info.Name) != null)  // Current
                {
                    string strType = info.PropertyType.Name.ToString();
                    if (strType.Equals("Decimal"))
                    {
                        data.GetType().GetProperty(info.Name).SetValue(data, Convert.ToDecimal(xele.Attribute(info.Name).Value), null);
                    }
                    else if (strType.Equals("Int32"))
                    {
                        data.GetType().GetProperty(info.Name).SetValue(data, Convert.ToInt32(xele.Attribute(info.Name).Value), null);
                    }
                    else if (strType.Equals("String"))
                    {
                        data.GetType().GetProperty(info.Name).SetValue(data, xele.Attribute(info.Name).Value, null);
                    }
                }
            }
            // Balance is always recalculated here, so it overrides any Balance attribute. For
            // example, FeeAmountInRs 5000 and ReceivedAmount 3200 give a Balance of 1800.
            data.Balance = data.FeeAmountInRs - data.ReceivedAmount;
            return data;
        }

        private UkraineFeeBalancesReportData GetFormulaXeleData(UkraineFeeBalancesReportData data, XElement formulaXEle)
        {
            if (formulaXEle != null)
            {
                // Formulas run in document order, so a formula can read a column filled by an
                // earlier one. ColumnName must name an existing string property, because the
                // result is assigned as a string.
                foreach (XElement formulaXele in formulaXEle.Elements())
                {
                    string columnName = formulaXele.Attribute("ColumnName").Value;
                    string strAssignedValue = voucherDataHelper.AssignFormulaValues(formulaXele, data, columnName);
                    data.GetType().GetProperty(columnName).SetValue(data, strAssignedValue, null);
                }
            }
            return data;
        }

        public void SummaryData(List<UkraineFeeBalancesReportData> list, XElement formulaXEle)
        {
            // Base Column Summary
            PropertyInfo[] properties = _summaryData.GetType().GetProperties();
            // Every Decimal property is summed across all rows, including the derived Balance. An
            // empty list gives 0 for each.
            foreach (PropertyInfo info in properties)
            {
                string strType = info.PropertyType.Name.ToString();
                if (strType.Equals("Decimal"))
                {
                    _summaryData.GetType().GetProperty(info.Name).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(info.Name).GetValue(x, null))), null);
                }

            }
            // Formula Column Summary
            if (formulaXEle != null)
            {
                foreach (XElement formulaXele in formulaXEle.Elements())
                {
                    string columnName = formulaXele.Attribute("ColumnName").Value;
                    string strColumnType = formulaXele.Attribute("ColumnType").Value;
                    // When the Total attribute is absent, iTotal stays 0 and the column is not
                    // totaled. Only the value 1 produces a total.
                    int iTotal = 0;
                    if (formulaXele.Attribute("Total") != null)
                    {
                        iTotal = Convert.ToInt32(formulaXele.Attribute("Total").Value);
                    }
                    // A flagged Amount, Qty or Rate column is summed after converting each row's
                    // string to decimal. The sum is formatted with this string and stored as text
                    // on the summary row. Rate gets an empty format, so its total uses the default
                    // decimal formatting.
                    string strdecimalFormat = DecimalFormat(strColumnType);
                    // Total Calculation
                    if (iTotal == 1)
                    {
                        // Amount and Qty,Rate Formula Calculation
                        if (strColumnType.Equals("Amount") || strColumnType.Equals("Qty") || strColumnType.Equals("Rate"))
                        {
                            // Sum of Amount Col..
                            decimal dTotalColumnAmount = list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(columnName).GetValue(x, null)));
                            // Decimal Format
                            string strDTotalColumnAmount = dTotalColumnAmount.ToString(strdecimalFormat);
                            // Assign value
                            _summaryData.GetType().GetProperty(columnName).SetValue(_summaryData, strDTotalColumnAmount, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The format depends on the logged-in user's decimal-place settings, which are read from
        /// LoginUserSession on each call. Any type other than Amount or Qty returns an empty
        /// string.
        /// </summary>
        private string DecimalFormat(string columnType)
        {
            string strdecimalFormat = string.Empty;
            if (columnType.Equals("Amount"))
            {
                strdecimalFormat = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._amountDecimalPlaces);
            }
            if (columnType.Equals("Qty"))
            {
                strdecimalFormat = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._qtyDecimalPlaces);
            }
            return strdecimalFormat;
        }
    }
}
