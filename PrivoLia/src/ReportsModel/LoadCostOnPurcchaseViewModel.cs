/*
 * Builds the request XML for a load-cost-on-purchase report, turns the returned row elements into
 * typed row objects, and totals selected columns into one summary row. GetReportFilterXElement
 * produces the filter sent out. GetReportDataList maps each result element through GetReportData
 * and numbers the rows. SummaryData then writes column sums onto _summaryData. That object is the
 * single element of _summaryDataSource, so anything bound to that list sees the totals without the
 * list being replaced.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using TalleTor.LandevelEnums;




namespace PrivoLia.ReportsModel
{
    public class LoadCostOnPurcchaseViewModel
    {
        /// <summary>
        /// The same instance is held in _summaryDataSource, so values SummaryData sets here show
        /// through that list.
        /// </summary>
        public LoadCostOnPurcchaseData _summaryData;
        public List<LoadCostOnPurcchaseData> _reportDataSource;
        public List<LoadCostOnPurcchaseData> _summaryDataSource;
        public List<PartyMstData> PartyList;
        public List<PartyMstData> BranchList;
        ListHelper lh;
        TrailVersionHelper tvh;
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;

        public LoadCostOnPurcchaseViewModel()
        {
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            _summaryData = new LoadCostOnPurcchaseData();
            _reportDataSource = new List<LoadCostOnPurcchaseData>();
            _summaryDataSource = new List<LoadCostOnPurcchaseData>();
            // The instance itself is added rather than a new object, which is what makes later
            // SetValue calls on _summaryData visible via _summaryDataSource.
            _summaryDataSource.Add(_summaryData);
            BranchList = new List<PartyMstData>();
            BranchList = lh.GetTop50PartyMstDataList((int)MstTypeId.BranchType_Java);

        }

        /// <summary>
        /// Produces a ReportData root with one Options child whose attributes are the menu id, the
        /// two date strings copied as given, and the session user id, so the caller decides the
        /// date format.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement xele = new XElement("ReportData",
                new XElement("Options",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("FromDate", fromDate),
                    new XAttribute("ToDate", toDate),
                    new XAttribute("UserId", LoginUserSession._userId)
                )
            );

            return xele;
        }

        /// <summary>
        /// Each direct child of dataXEle becomes one row in document order, and RNo is a 1-based
        /// running count, so three children get RNo 1, 2 and 3.
        /// </summary>
        public List<LoadCostOnPurcchaseData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<LoadCostOnPurcchaseData> arrList = new List<LoadCostOnPurcchaseData>();
            int RowNo = 0;
            foreach (XElement Rowxele in dataXEle.Elements())
            {

                LoadCostOnPurcchaseData rptData = GetReportData(Rowxele);
                RowNo = RowNo + 1;
                rptData.RNo = RowNo;
                arrList.Add(rptData);
            }

            return arrList;
        }


        /// <summary>
        /// Column definitions are read one level down, as grandchildren of bodyXEle. Each one with
        /// Total="1" and a Binding naming a property of _summaryData has that property set to the
        /// sum of the same property over every row. For example, Binding="Amount" over rows of 10.5
        /// and 4.5 gives 15, and an empty list gives 0.
        /// </summary>
        public void SummaryData(List<LoadCostOnPurcchaseData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                foreach (XElement xe in bodyXEle.Elements().Elements())
                {
                    if (xe.Attribute("Total") != null)
                    {
                        // A non-numeric Total value makes Convert.ToInt32 throw FormatException;
                        // any number other than 1 leaves the column unsummed.
                        int total = Convert.ToInt32(xe.Attribute("Total").Value);
                        if (total == 1)
                        {
                            if (xe.Attribute("Binding") != null)
                            {
                                string prop = xe.Attribute("Binding").Value;
                                // Lookup is by exact, case-sensitive property name, and a Binding
                                // with no matching property is skipped instead of throwing.
                                PropertyInfo prop1 = _summaryData.GetType().GetProperty(prop);
                                if (prop1 != null)
                                {
                                    // Each row value passes through Convert.ToDecimal, so null
                                    // counts as 0 and an unparsable string throws. The target
                                    // property must accept a boxed decimal, or SetValue throws
                                    // ArgumentException.
                                    _summaryData.GetType().GetProperty(prop).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(prop).GetValue(x, null))), null);
                                }
                            }
                        }
                    }
                }
            }

            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);

        }


        /// <summary>
        /// Fills a new row by matching attribute names to the public property names of
        /// LoadCostOnPurcchaseData. A property with a missing or empty attribute keeps its default
        /// value.
        /// </summary>
        public LoadCostOnPurcchaseData GetReportData(XElement xele)
        {
            LoadCostOnPurcchaseData rptData = new LoadCostOnPurcchaseData();
            PropertyInfo[] lstProperties = rptData.GetType().GetProperties();
            List<XElement> xels = new List<XElement>();
            foreach (PropertyInfo p in lstProperties)
            {
                xels.Add(xele);
                if (xele.Attribute(p.Name) != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(p.Name).Value))
                    {
                        // Dispatch is on the short type name, so any other type, including a
                        // nullable decimal whose name is "Nullable`1", is left unset.
                        string val = p.PropertyType.Name.ToString();
                        if (val.Equals("Decimal"))
                        {
                            // Invariant culture makes "1234.50" parse with a point as the decimal
                            // separator on any machine locale; the Int32 branch below uses the
                            // current culture instead.
                            rptData.GetType().GetProperty(p.Name).SetValue(rptData, Convert.ToDecimal(xele.Attribute(p.Name).Value, System.Globalization.CultureInfo.InvariantCulture), null);
                        }
                        else if (val.Equals("Int32"))
                        {
                            rptData.GetType().GetProperty(p.Name).SetValue(rptData, Convert.ToInt32(xele.Attribute(p.Name).Value), null);
                        }
                        else if (val.Equals("CommonMstData"))
                        {
                            // For the three master-data types, the attribute text is passed to the
                            // matching ListHelper lookup and whatever it returns is stored as is.
                            rptData.GetType().GetProperty(p.Name).SetValue(rptData, lh.GetCommonMstDataByMstName(xele.Attribute(p.Name).Value), null);
                        }
                        else if (val.Equals("PartyMstData"))
                        {
                            rptData.GetType().GetProperty(p.Name).SetValue(rptData, lh.GetPartyMstDataByPartyName(xele.Attribute(p.Name).Value), null);
                        }
                        else if (val.Equals("ItemMstData"))
                        {
                            rptData.GetType().GetProperty(p.Name).SetValue(rptData, lh.GetItemMstDataByItemName(xele.Attribute(p.Name).Value), null);
                        }
                        else if (val.Equals("String"))
                        {
                            rptData.GetType().GetProperty(p.Name).SetValue(rptData, xele.Attribute(p.Name).Value, null);
                        }

                    }
                }


            }

            return rptData;

        }

 
    }
}
