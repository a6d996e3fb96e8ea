/*
 * Builds the filter XML for an AutoCRM report request, turns each returned XML row into a
 * DynamicAutoCRMReportData by reflection, and totals the rows into one summary object. Row
 * conversion matches XML attribute names to property names and converts the text according to the
 * property's type name. Summing fills the shared _summaryData instance, which the constructor has
 * already placed in _summaryDataSource, so a view bound to that list sees the totals once
 * SummaryData runs.
 */
using TalleTor;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace PrivoLia
{
    public class DynamicAutoCRMReportViewModel
    {
        #region Members

        /// <summary>
        /// One summary instance for the life of the view model; SummaryData overwrites its numeric
        /// properties in place rather than replacing it.
        /// </summary>
        public DynamicAutoCRMReportData _summaryData;

        public List<DynamicAutoCRMReportData> _reportDataSource;
        public List<DynamicAutoCRMReportData> _summaryDataSource;
        #endregion
        public DynamicAutoCRMReportViewModel()
        {
            _summaryData = new DynamicAutoCRMReportData();
            _summaryDataSource = new List<DynamicAutoCRMReportData>();
            _reportDataSource = new List<DynamicAutoCRMReportData>();
            // The summary list holds exactly this shared instance, so it reflects later changes to
            // _summaryData.
            _summaryDataSource.Add(_summaryData);
        }
        public XElement GetReportFilterXElement(Int32 menuItemId, string fromDate, string toDate)
        {
            // JCBMenuItemId is always the AutoCRM enum value whatever menuItemId is passed, and
            // UserId is read from the login session at call time.
            XElement XfilterOptions = new XElement("ReportData"
               , new XElement("Options"
                   , new XAttribute("MenuItemId", menuItemId)
                   , new XAttribute("JCBMenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.AutoCRM))
                   , new XAttribute("FromDate", fromDate)
                   , new XAttribute("UserId", TalleTor.Constants.LoginUserSession._userId)
                   , new XAttribute("ToDate", toDate)
                   )
               );
            return XfilterOptions;
        }

        public List<DynamicAutoCRMReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<DynamicAutoCRMReportData> list = new List<DynamicAutoCRMReportData>();

            // One object per direct child element, in document order; a data element with no
            // children yields an empty list.
            foreach (XElement XEle in dataXEle.Elements())
            {
                DynamicAutoCRMReportData rptData = GetReportData(XEle);
               
                list.Add(rptData);
            }

            return list;
        }
        /// <summary>
        /// For each public property, reads the same-named attribute; a missing or empty attribute
        /// leaves the property at its default, and properties of any other type are skipped. For
        /// example, an Int32 property Qty with attribute Qty="5" gets 5, while non-numeric text
        /// makes Convert throw.
        /// </summary>
        public DynamicAutoCRMReportData GetReportData(XElement xele)
        {
            DynamicAutoCRMReportData rptData = new DynamicAutoCRMReportData();

            PropertyInfo[] properties = rptData.GetType().GetProperties();
            List<XElement> listXele = new List<XElement>();

            foreach (PropertyInfo info in properties)
            {
                listXele.Add(xele);
                if (xele.Attribute(info.Name) != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(info.Name).Value))
                    {

                        string propType = info.PropertyType.Name.ToString();

                        if (propType.Equals("Decimal"))
                        {
                            rptData.GetType().GetProperty(info.Name).SetValue(rptData, Convert.ToDecimal(xele.Attribute(info.Name).Value));
                        }
                        else if (propType.Equals("Int32"))
                        {
                            rptData.GetType().GetProperty(info.Name).SetValue(rptData, Convert.ToInt32(xele.Attribute(info.Name).Value));
                        }
                        else if (propType.Equals("CommonMstData"))
                        {
                            // Master-data properties are resolved through ListHelper using the
                            // attribute text as the lookup name.
                            rptData.GetType().GetProperty(info.Name).SetValue(rptData, new ListHelper().GetCommonMstDataByMstName(xele.Attribute(info.Name).Value));
                        }
                        else if (propType.Equals("PartyMstData"))
                        {
                            rptData.GetType().GetProperty(info.Name).SetValue(rptData, new ListHelper().GetPartyMstDataByPartyName(xele.Attribute(info.Name).Value));
                        }
                        else if (propType.Equals("ItemMstData"))
                        {
                            rptData.GetType().GetProperty(info.Name).SetValue(rptData, new ListHelper().GetItemMstDataByItemName(xele.Attribute(info.Name).Value));
                        }
                        else if (propType.Equals("String"))
                        {
                            rptData.GetType().GetProperty(info.Name).SetValue(rptData, xele.Attribute(info.Name).Value);
                        }

                    }
                }

            }

            return rptData;
        }
        /// <summary>
        /// Each Decimal or Int32 property of _summaryData becomes the sum of that property over the
        /// list, so rows with Amount 10.5 and 4.5 give 15.0; an empty list gives 0, and other
        /// property types keep their values.
        /// </summary>
        public void SummaryData(List<DynamicAutoCRMReportData> list, XElement formulaXEle)
        {
            PropertyInfo[] props = _summaryData.GetType().GetProperties();
            foreach (PropertyInfo info in props)
            {
                string propType = info.PropertyType.Name.ToString();
                if (propType.Equals("Decimal"))
                {
                    _summaryData.GetType().GetProperty(info.Name).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(info.Name).GetValue(x, null))));
                }
                else if (propType.Equals("Int32"))
                {
                    _summaryData.GetType().GetProperty(info.Name).SetValue(_summaryData, list.Sum(x => Convert.ToInt32(x.GetType().GetProperty(info.Name).GetValue(x, null))));
                }
            }
            // Runs after the sums, so the helper receives a summary whose numeric totals are
            // already set.
            new ListHelper().GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
    }
}
