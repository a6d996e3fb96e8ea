/*
 * Builds the XML filter for a customer details report, turns report XML into
 * AutoCustomerDetailsData rows and totals those rows into one shared summary object. GetReportData
 * fills a new object by matching each public property name to an attribute of the same name and
 * converting the text by the property's type. GetReportDataList applies that to every child
 * element, and SummaryData then writes the totals of numeric properties into _summaryData. The
 * summary object is created once and is the sole entry of _summaryDataSource, so totals written
 * later show through that list.
 */
using TalleTor.Helpers;
using BrivaVio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Reflection;
using Newtonsoft.Json;
using System.Data;

namespace PrivoLia
{
    public class CustomerDetailsViewModel
    {
        public AutoCustomerDetailsData _summaryData;
        public List<AutoCustomerDetailsData> _reportDataSource;
        public List<AutoCustomerDetailsData> _summaryDataSource;
        private VoucherDataHelper voucherDataHelper;
        public CustomerDetailsViewModel()
        {
            _summaryData = new AutoCustomerDetailsData();
            _summaryDataSource = new List<AutoCustomerDetailsData>();
            _reportDataSource = new List<AutoCustomerDetailsData>();
            // Adding the same instance here means SummaryData's writes are visible through
            // _summaryDataSource without rebuilding the list.
            _summaryDataSource.Add(_summaryData);
            voucherDataHelper = new VoucherDataHelper();
        }

        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            // Example: menuItemId 5 with dates "a" and "b" gives <ReportData><Options
            // MenuItemId="5" FromDate="a" ToDate="b" /></ReportData>; the date strings are not
            // parsed or checked.
            XElement reportXEle = new XElement("ReportData",
                new XElement("Options",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("FromDate", fromDate),
                    new XAttribute("ToDate", toDate)
                )
            );
            return reportXEle;
        }

        public List<AutoCustomerDetailsData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<AutoCustomerDetailsData> list = new List<AutoCustomerDetailsData>();
            // Only direct children are read, one row each, kept in document order; an element with
            // no children gives an empty list.
            foreach (XElement xele in dataXEle.Elements())
            {
                AutoCustomerDetailsData data = GetReportData(xele);
                list.Add(data);
            }
            return list;
        }

        public AutoCustomerDetailsData GetReportData(XElement xele)
        {
            AutoCustomerDetailsData data = new AutoCustomerDetailsData();
            // Properties with no matching attribute, or with an empty attribute value, keep the
            // defaults of a new AutoCustomerDetailsData.
            PropertyInfo[] info = data.GetType().GetProperties();
            List<XElement> ltXele = new List<XElement>();

            foreach (PropertyInfo xinfo in info)
            {
                ltXele.Add(xele);

                if (xele.Attribute(xinfo.Name) != null)  //check that current element has the given attribute or not 
                {

                    if (!string.IsNullOrEmpty(xele.Attribute(xinfo.Name).Value))   // check that attribute value is not empty
                    {
                        // Types are compared by short name, so property types outside this chain,
                        // such as DateTime or bool, are never filled.
                        string type = xinfo.PropertyType.Name.ToString();

                        if (type.Equals("Decimal"))
                        {
                            // Convert.ToDecimal uses the current culture, and text that is not a
                            // number throws, which stops the whole list being built.
                            data.GetType().GetProperty(xinfo.Name).SetValue(data, Convert.ToDecimal(xele.Attribute(xinfo.Name).Value), null);
                        }
                        else if (type.Equals("Int32"))
                        {
                            data.GetType().GetProperty(xinfo.Name).SetValue(data, Convert.ToInt32(xele.Attribute(xinfo.Name).Value), null);
                        }
                        else if (type.Equals("CommonMstData"))
                        {
                            // Master data properties are filled by looking up the attribute text
                            // as a name through ListHelper.
                            data.GetType().GetProperty(xinfo.Name).SetValue(data, new ListHelper().GetCommonMstDataByMstName(xele.Attribute(xinfo.Name).Value), null);
                        }
                        else if (type.Equals("PartyMstData"))
                        {
                            data.GetType().GetProperty(xinfo.Name).SetValue(data, new ListHelper().GetPartyMstDataByPartyName(xele.Attribute(xinfo.Name).Value), null);
                        }
                        else if (type.Equals("ItemMstData"))
                        {
                            data.GetType().GetProperty(xinfo.Name).SetValue(data, new ListHelper().GetItemMstDataByItemName(xele.Attribute(xinfo.Name).Value), null);
                        }
                        else if (type.Equals("String"))
                        {
                            data.GetType().GetProperty(xinfo.Name).SetValue(data, xele.Attribute(xinfo.Name).Value, null);
                        }
                    }
                }
            }
            return data;
        }

        public void SummaryData(List<AutoCustomerDetailsData> list,XElement formulaXEle)
        {
            // Only Decimal and Int32 properties are totalled; every other property of _summaryData
            // keeps its earlier value.
            PropertyInfo[] info = _summaryData.GetType().GetProperties();

            foreach (PropertyInfo xinfo in info)
            {
                string type = xinfo.PropertyType.Name.ToString();

                if (type.Equals("Decimal"))
                {
                    // Example: rows with 10.5 and 4.5 in a property give 15 in the summary; an
                    // empty list gives 0.
                    this._summaryData.GetType().GetProperty(xinfo.Name).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(xinfo.Name).GetValue(x, null))), null);
                }
                else if (type.Equals("Int32"))
                {
                    // Enumerable.Sum over int is checked, so totals beyond Int32 range throw
                    // OverflowException.
                    this._summaryData.GetType().GetProperty(xinfo.Name).SetValue(_summaryData, list.Sum(x => Convert.ToInt32(x.GetType().GetProperty(xinfo.Name).GetValue(x, null))), null);
                }
            }

            // This runs after the plain totals are set, so ListHelper receives a summary object
            // that already holds them.
            new TalleTor.Helpers.ListHelper().GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }


    }
}
