/*
 * Builds an XML report request, turns the returned XML rows into typed row objects, and keeps one
 * summary row of column totals. GetReportFilterXElement reads the selected branch from the shared
 * _summaryData object. GetReportDataList maps each returned data element onto a numbered row
 * through GetReportData, which fills properties by reflection. SummaryData then writes totals for
 * the columns that are flagged as totals into _summaryData, the sole item of _summaryDataSource.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using TalleTor.DataModel;
using TalleTor.Constants;
using TalleTor.Helpers;
using System.Reflection;

namespace PrivoLia.ReportsModel
{
    public class DayWiseStockMovementReportViewModel
    {
        /// <summary>
        /// The same object supplies the branch used by the filter and receives the totals computed
        /// in SummaryData.
        /// </summary>
        public DayWiseStockMovementReportData _summaryData;
        public List<DayWiseStockMovementReportData> _reportDataSource;
        public List<DayWiseStockMovementReportData> _summaryDataSource;
        public List<CommonMstData> PartyList;
        public List<CommonMstData> BranchList;
        ListHelper lh;
        TrailVersionHelper tvh;
        
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;

        public DayWiseStockMovementReportViewModel()
        {
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            _summaryData = new DayWiseStockMovementReportData();
            _reportDataSource = new List<DayWiseStockMovementReportData>();
            _summaryDataSource = new List<DayWiseStockMovementReportData>();
            // The list holds this exact instance, so totals written later into _summaryData show
            // up through _summaryDataSource; assigning a new object to _summaryData would break
            // that link.
            _summaryDataSource.Add(_summaryData);
            BranchList = new List<CommonMstData>();
        }

        public XElement GetReportFilterXElement(int menuItemId,string fromDate,string toDate)
        {
            // Produces <ReportData><Options MenuItemId FromDate BranchId ToDate/></ReportData>;
            // _summaryData.Branch must be set first, or reading Id throws NullReferenceException.
            XElement xEle = new XElement("ReportData",
                            new XElement("Options", 
                            new XAttribute("MenuItemId", menuItemId),
                            new XAttribute("FromDate", fromDate), 
                            new XAttribute("BranchId",_summaryData.Branch.Id),
                            new XAttribute("ToDate", toDate)));
            return xEle;
        }

        public List<DayWiseStockMovementReportData> GetReportDataList(XElement dataXEle,XElement formulaXEle)
        {
            List<DayWiseStockMovementReportData> LMODs = new List<DayWiseStockMovementReportData>();
            int i = 0;
            // Each direct child becomes one row, and RNo counts from 1 in document order, so the
            // third element gets RNo 3; an element with no children yields an empty list.
            foreach (XElement xele in dataXEle.Elements())
            {
                DayWiseStockMovementReportData mod = GetReportData(xele);
                i = i + 1;
                mod.RNo = i;
                LMODs.Add(mod);
            }
            return LMODs;
        }

        public DayWiseStockMovementReportData GetReportData(XElement xele)
        {
            DayWiseStockMovementReportData mod = new DayWiseStockMovementReportData();
            PropertyInfo[] pinfo = mod.GetType().GetProperties();
            List<XElement> attrList = new List<XElement>();
            // Each property is filled from the attribute with exactly its name; a missing or empty
            // attribute keeps the default, and a property type other than the five matched short
            // type names is left untouched.
            foreach (PropertyInfo p in pinfo)
            {

                attrList.Add(xele);
                if (xele.Attribute(p.Name) != null)
                {
                    if (!String.IsNullOrEmpty(xele.Attribute(p.Name).Value))
                    {
                        string propertyType = p.PropertyType.Name.ToString();
                        if (propertyType.Equals("Decimal"))
                        {
                            // Convert uses the invariant culture, so a value that does not parse
                            // there throws FormatException.
                            mod.GetType().GetProperty(p.Name).SetValue(mod, Convert.ToDecimal(xele.Attribute(p.Name).Value, System.Globalization.CultureInfo.InvariantCulture), null);
                        }
                        else if (propertyType.Equals("Int32"))
                        {
                            // Convert.ToInt32 parses with the current culture and throws
                            // FormatException for fractional text such as "1.5".
                            mod.GetType().GetProperty(p.Name).SetValue(mod, Convert.ToInt32(xele.Attribute(p.Name).Value), null);
                        }
                        else if (propertyType.Equals("CommonMstData"))
                        {
                            mod.GetType().GetProperty(p.Name).SetValue(mod, lh.GetCommonMstDataByMstName(xele.Attribute(p.Name).Value), null);
                        }
                        else if (propertyType.Equals("PartyMstData"))
                        {
                            mod.GetType().GetProperty(p.Name).SetValue(mod, lh.GetPartyMstDataByPartyName(xele.Attribute(p.Name).Value), null);
                        }
                        else if (propertyType.Equals("String"))
                        {
                            mod.GetType().GetProperty(p.Name).SetValue(mod, xele.Attribute(p.Name).Value, null);
                        }
                    }
                }
            }
            return mod;
        }

        public void SummaryData(List<DayWiseStockMovementReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                // Reads the grandchildren of bodyXEle, so column definitions must sit one level
                // below its direct children; a Total value that is not an integer throws
                // FormatException.
                foreach (XElement xEle in bodyXEle.Elements().Elements())
                {
                    if (xEle.Attribute("Total") != null)
                    {
                        int isTotal = Convert.ToInt32(xEle.Attribute("Total").Value);
                        if (isTotal == 1)
                        {
                            if (xEle.Attribute("Binding") != null)
                            {
                                string bindingField = xEle.Attribute("Binding").Value;
                                PropertyInfo pInfo = _summaryData.GetType().GetProperty(bindingField);
                                if (pInfo != null)
                                {
                                    // Each row's value goes through Convert.ToDecimal and the
                                    // values are summed: rows holding 5 and 7 give 12, and an
                                    // empty list gives 0. The bound property must accept a
                                    // decimal, or SetValue throws.
                                    _summaryData.GetType().GetProperty(bindingField).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(bindingField).GetValue(x, null))), null);
                                }
                            }
                        }
                    }
                }
            }
            // Runs even when bodyXEle is null, and always after the column totals have been
            // written.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
    }
}
