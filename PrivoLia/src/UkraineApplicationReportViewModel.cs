/*
 * Turns XML into report rows. Each child element's attributes are copied onto the same-named
 * properties of a new report-data object, and the row gets a status from its menu item id. Formula
 * columns are then filled in through a voucher helper. GetReportFilterXElement builds the request
 * element for the date filter. SummaryData then writes totals into one shared summary object,
 * which is also the only item of a summary list; it should be given the list that
 * GetReportDataList returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace PrivoLia
{
    public class UkraineApplicationReportViewModel
    {

        #region[Instance_Variables]

        /// <summary>
        /// Same object as the only element of _summaryDataSource, so anything SummaryData writes
        /// here also shows through that list.
        /// </summary>
        public UkraineApplicationReportData _summaryData;

        public List<UkraineApplicationReportData> _reportDataSource;

        public List<UkraineApplicationReportData> _summaryDataSource;

        TalleTor.Helpers.VoucherDataHelper voucherDataHelper;

        #endregion

        public UkraineApplicationReportViewModel()
        {
            _summaryData = new UkraineApplicationReportData();

            _reportDataSource = new List<UkraineApplicationReportData>();

            _summaryDataSource = new List<UkraineApplicationReportData>();

            // The list holds a reference, not a copy, so later changes to _summaryData need no
            // re-adding.
            _summaryDataSource.Add(_summaryData);

            voucherDataHelper = new TalleTor.Helpers.VoucherDataHelper();
        }

        public XElement GetReportFilterXElement(int menuItemId,string fromDate,string toDate)
        {
            // Produces ReportData containing one Options element with MenuItemId, FromDate and
            // ToDate attributes; the dates are passed on as the given strings.
            XElement xele = new XElement("ReportData",
                              new XElement("Options",
                                    new XAttribute("MenuItemId", menuItemId),
                                    new XAttribute("FromDate", fromDate),
                                    new XAttribute("ToDate", toDate)));
            return xele;
        }

        public List<UkraineApplicationReportData> GetReportDataList(XElement dataXEle,XElement formulaXEle)
        {
            List<UkraineApplicationReportData> list = new List<UkraineApplicationReportData>();

            // Every child element becomes one row, and the rows keep document order.
            foreach(XElement xele in dataXEle.Elements())
            {
                UkraineApplicationReportData data = GetReportData(xele);

                // A row without a MenuItemId attribute keeps whatever Status the attribute copy
                // gave it.
                if (xele.Attribute("MenuItemId") != null)
                {
                    if (Convert.ToInt32(xele.Attribute("MenuItemId").Value).Equals(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.UkraineApplicationForm)))
                    {
                        data.Status = "Admitted";
                    }
                    else
                    {
                        data.Status = "Admission Pending";
                    }
                   
                }

                

                // Runs after Status is set, so the formula helper sees both the copied attributes
                // and the status.
                data = GetFormulaXeleData(data,formulaXEle);

                list.Add(data);
            }

            return list;
        }


        public UkraineApplicationReportData GetReportData(XElement xele)
        {
            UkraineApplicationReportData data = new UkraineApplicationReportData();

            // A property is set only when an attribute with exactly its name exists, and only for
            // Decimal, Int32 and String types. Numeric text that cannot be converted throws
            // instead of being skipped.
            PropertyInfo[] Info = data.GetType().GetProperties();

            foreach (PropertyInfo info in Info)
            {
                if (xele.Attribute(info.Name) != null)
                {
                    string type = info.PropertyType.Name.ToString();

                    if (type.Equals("Decimal"))
                    {
                        data.GetType().GetProperty(info.Name).SetValue(data, Convert.ToDecimal(xele.Attribute(info.Name).Value), null);
                    }
                    else if (type.Equals("Int32"))
                    {
                        data.GetType().GetProperty(info.Name).SetValue(data, Convert.ToInt32(xele.Attribute(info.Name).Value), null);
                    }
                    else if (type.Equals("String"))
                    {
                        data.GetType().GetProperty(info.Name).SetValue(data, xele.Attribute(info.Name).Value, null);
                    }
                }
                
            }

            return data;
        }

        private UkraineApplicationReportData GetFormulaXeleData(UkraineApplicationReportData data, XElement formulaXEle)
        {
            if (formulaXEle != null)
            {
                foreach (XElement xele in formulaXEle.Elements())
                {
                    // Each formula element must carry a ColumnName that names a property of the
                    // data class.
                    string columnName = xele.Attribute("ColumnName").Value;

                    string valu = voucherDataHelper.AssignFormulaValues(xele, data, columnName);

                    // The helper's string result is stored as it is, so the target property has to
                    // be of type string.
                    data.GetType().GetProperty(columnName).SetValue(data, valu, null);
                }
            }
            return data;
        }

        public void SummaryData(List<UkraineApplicationReportData> list, XElement formulaXEle)
        {
            // Adds up every decimal property across all rows, so an empty list leaves each of them
            // at zero.
            PropertyInfo[] Info = _summaryData.GetType().GetProperties();

            foreach (PropertyInfo info in Info)
            {
                string type = info.PropertyType.Name.ToString();

                if (type.Equals("Decimal"))
                {
                    _summaryData.GetType().GetProperty(info.Name).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal( x.GetType().GetProperty(info.Name).GetValue(x,null))),null);
                }
            }

            if (formulaXEle != null)
            {
                foreach (XElement xele in formulaXEle.Elements())
                {
                    string columnName = xele.Attribute("ColumnName").Value;

                    string columnType = xele.Attribute("ColumnType").Value;

                    // Without a Total attribute the value stays 0, so only columns marked
                    // Total="1" are totalled.
                    int total = 0;

                    if (xele.Attribute("Total") != null)
                    {
                        total = Convert.ToInt32(xele.Attribute("Total").Value);
                    }

                    string format = DecimalFormat(columnType);

                    if (total == 1)
                    {
                        if (columnType.Equals("Amount") || columnType.Equals("Qty") || columnType.Equals("Rate"))
                        {
                            // Formula values are strings, so each one is parsed back to decimal.
                            // For example, "1.50" and "2.25" sum to 3.75 before formatting.
                            decimal val = list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(columnName).GetValue(x, null)));

                            // Rate columns get an empty format from DecimalFormat, so 3.75m prints
                            // in the general format as "3.75".
                            string value = val.ToString(format);

                            _summaryData.GetType().GetProperty(columnName).SetValue(_summaryData, value, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the format from the session's decimal places for Amount or Qty. Any other column
        /// type gets an empty string.
        /// </summary>
        private string DecimalFormat(string columnType)
        {
            string format = string.Empty;

            if (columnType.Equals("Amount"))
            {
                format = new TalleTor.Helpers.VoucherDataHelper().GetUserPreferedNumericFormatString(TalleTor.Constants.LoginUserSession._amountDecimalPlaces);
            }

            if (columnType.Equals("Qty"))
            {
                format = new TalleTor.Helpers.VoucherDataHelper().GetUserPreferedNumericFormatString(TalleTor.Constants.LoginUserSession._qtyDecimalPlaces);
            }
            return format;
        }


    }
}
