/*
 * Builds XML filter documents for sales listing report queries, turns returned XML rows into
 * SalesListingReportData objects by reflection, and totals those rows into one summary object.
 * _summaryData is the shared state: three of the filter builders read its dates or selected
 * branch, and SummaryData and UpdateSummaryData write column totals back into it. Data goes out as
 * a filter XElement and comes back as rows via GetReportDataList, and SetInclFields can derive
 * tax-inclusive values per row. After summing, both summary methods hand the rows to
 * ListHelper.GetSummaryDataForFormulaXEle, which fills in formula-driven summary values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using TalleTor;
using TalleTor.Constants;
using System.Windows.Documents;
using System.Windows.Controls;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;

namespace PrivoLia.ReportsModel
{
    public class SalesListingReportViewModel
    {
        /// <summary>
        /// Holds both the user's filter choices (dates, branch) and the computed totals, so filter
        /// building and summarising work on the same instance.
        /// </summary>
        public SalesListingReportData _summaryData;
        public List<SalesListingReportData> _reportDataSource;
        /// <summary>
        /// Contains only _summaryData, giving views a one-row list for the totals; assigning a new
        /// object to _summaryData later would leave this list holding the old one.
        /// </summary>
        public List<SalesListingReportData> _summaryDataSource;
        VoucherDataHelper voucherDataHelper;
        public List<PartyMstData> PartyList;
        public List<PartyMstData> BranchList;
        ListHelper lh;
        TrailVersionHelper tvh;
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;
        public List<string> FromTimeList;
        public List<string> ToTimeList;
        public List<string> FromMinutesList;
        public List<string> ToMinutesList;
        public SalesListingReportViewModel()
        {
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            _summaryData = new SalesListingReportData();
            _reportDataSource = new List<SalesListingReportData>();
            _summaryDataSource = new List<SalesListingReportData>();
            _summaryDataSource.Add(_summaryData);
            voucherDataHelper = new VoucherDataHelper();
            BranchList = new List<PartyMstData>();
            FromTimeList = new List<string>();
            ToTimeList = new List<string>();
            // Replaces the empty list created above; this list supplies the branch ids sent when
            // no single branch is selected in GetReportFilterXElementForSales.
            BranchList = lh.GetTop50PartyMstDataList(Convert.ToInt32(MstTypeId.Branch));
            FromMinutesList = new List<string>();
            ToMinutesList = new List<string>();
        }

        public List<string> GetTransactionList()
        {
            List<string> TransactionList = new List<string>();
            TransactionList.Add("POS");
            TransactionList.Add("Sales Invoices");
            return TransactionList;
        }
        /// <summary>
        /// Returns the 24 hour values "0" to "23" without zero padding, unlike GetMinutesList.
        /// </summary>
        public List<string> GetTimeList()
        {
            List<string> query = new List<string>();
            for (int i = 0; i < 24; i++)
            {
                query.Add(i.ToString());
            }

            return query;
        }
        public List<string> GetMinutesList()
        {
            List<string> query = new List<string>();

            for (int i = 0; i < 60; i++)
            {
                // Pads single digits so every entry has two characters, for example 5 becomes "05"
                // while 42 stays "42"; the list has 60 entries.
                if (i.ToString().Length == 1)
                    query.Add("0" + i.ToString());
                else
                    query.Add(i.ToString());
            }

            return query;
        }
        /// <summary>
        /// Produces &lt;ReportData&gt;&lt;Options MenuItemId FromDate ToDate
        /// UserId/&gt;&lt;/ReportData&gt;, with the dates written exactly as passed in.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId,string fromDate,string toDate)
        {
            XElement xEle = new XElement("ReportData", new XElement("Options",
                               new XAttribute("MenuItemId", menuItemId),
                               new XAttribute("FromDate", fromDate),
                               new XAttribute("ToDate", toDate),
                               new XAttribute("UserId", LoginUserSession._userId)));

            return xEle;
        }

        /// <summary>
        /// Takes the dates from _summaryData's FromDateAsyyyyMMdd and ToDateAsyyyyMMdd, then adds
        /// two OptionsData siblings after Options so the query covers both the SalesInvoice and
        /// MaterialReceipt menu items.
        /// </summary>
        public XElement GetReportFilterXElementForMultipleIds()
        {
            XElement xEle = new XElement("ReportData", new XElement("Options",
                               new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                               new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                               new XAttribute("UserId", LoginUserSession._userId)));
            xEle.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesInvoice))));
            xEle.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.MaterialReceipt))));
            return xEle;
        }
        /// <summary>
        /// Same shape as GetReportFilterXElementForMultipleIds, but the two OptionsData entries
        /// carry the PurchaseInvoice and MaterialIssue menu item ids.
        /// </summary>
        public XElement GetReportFilterXElementForSalesReturnsBook()
        {
            XElement xEle = new XElement("ReportData", new XElement("Options",
                               new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                               new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                               new XAttribute("UserId", LoginUserSession._userId)));
            xEle.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseInvoice))));
            xEle.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.MaterialIssue))));
            return xEle;
        }

        /// <summary>
        /// Unlike GetReportFilterXElement, the dates sit on the root element and the menu item id
        /// on a separate Options child.
        /// </summary>
        public XElement GetReportFilterXElementForSales(int menuItemId,string fromDate,string toDate)
        {
            XElement xEle = new XElement("ReportData", new XAttribute("FromDate", fromDate),
                               new XAttribute("ToDate", toDate));
            xEle.Add(new XElement("Options", new XAttribute("MenuItemId", menuItemId)));
            // Reads _summaryData.HBranch.BaseData.Id, so HBranch and its BaseData must be set. An
            // id above zero sends one BranchData element; otherwise one element per BranchList
            // entry is sent, and an empty BranchList sends none.
            if (_summaryData.HBranch.BaseData.Id > 0)
            {
                XElement Branch = new XElement("BranchData", new XAttribute("BranchId", _summaryData.HBranch.BaseData.Id));
                xEle.Add(Branch);
            }
            else
            {
                foreach (PartyMstData item in BranchList)
                {
                    XElement Branch = new XElement("BranchData", new XAttribute("BranchId", item.BaseData.Id));
                    xEle.Add(Branch);
                }
            }
            return xEle;
        }

        /// <summary>
        /// Scans the grandchildren of bodyXEle as column definitions and totals only those with
        /// Total="1" and a Binding naming a property of the summary object. A Total value that is
        /// not an integer makes Convert.ToInt32 throw. The formula step runs even when bodyXEle is
        /// null.
        /// </summary>
        public void SummaryData(List<SalesListingReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                foreach (XElement item in bodyXEle.Elements().Elements())
                {
                    if (item.Attribute("Total") != null)
                    {
                        int total = Convert.ToInt32(item.Attribute("Total").Value);
                        if (total == 1)
                        {
                            if (item.Attribute("Binding") != null)
                            {
                                string prop = item.Attribute("Binding").Value;
                                PropertyInfo p = _summaryData.GetType().GetProperty(prop);
                                if (p != null)
                                {
                                    // Each row's value goes through Convert.ToDecimal, so a null
                                    // value counts as 0 and an empty list gives 0. For example,
                                    // rows with Gross 100 and 250.5 set the summary Gross to
                                    // 350.5.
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
        /// Derives InclGross, InclRate and InclDisc for one row in place.
        /// </summary>
        public void SetInclFields(SalesListingReportData data)
        {
            // Inclusive lines with zero or negative quantity take the plain rate.
            // Every non-inclusive line copies the plain values across unchanged.
            if (data.Inclusive == 1)
            {
                // Strips the taxes out of Gross, with the cess rates applied as a percentage of
                // STRate. For example, Gross 118 with VATRate 18 and the other rates 0 gives
                // 118*100/118 = 100; STRate 10 with EdCessRate 2 and SHEdCessRate 1 adds 10 + 0.3
                // to the divisor.
                data.InclGross = (data.Gross * 100) / (100 + data.STRate + ((data.STRate * (data.EdCessRate + data.SHEdCessRate)) / 100) + data.VATRate + data.CSTRate);

                if (data.Qty > 0)
                {
                    // For example, InclGross 100 over Qty 4 gives an InclRate of 25.
                    data.InclRate = data.InclGross / data.Qty;
                }
                else
                {
                    data.InclRate = data.Rate;
                }

                if (data.Gross > 0)
                {
                    // Scales the discount by the same ratio as the gross, for example Disc 11.8
                    // with Gross 118 and InclGross 100 gives 10. A zero gross keeps the plain
                    // discount and avoids dividing by zero.
                    data.InclDisc = (data.InclGross * data.Disc) / data.Gross;
                }
                else
                {
                    data.InclDisc = data.Disc;
                }
            }
            else
            {
                data.InclGross = data.Gross;
                data.InclRate = data.Rate;
                data.InclDisc = data.Disc;

            }
        }

        /// <summary>
        /// Unlike SummaryData, this needs no column XML: every property whose type name is exactly
        /// "Decimal" gets the sum over the list, so rate properties are summed as well, and
        /// nullable decimals and other types keep their values.
        /// </summary>
        public void UpdateSummaryData(List<SalesListingReportData> list, XElement formulaXEle)
        {
            PropertyInfo[] props = _summaryData.GetType().GetProperties();

            foreach (PropertyInfo prop in props)
            {
                string name = prop.PropertyType.Name.ToString();
                if (name.Equals("Decimal"))
                {
                    _summaryData.GetType().GetProperty(prop.Name).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(prop.Name).GetValue(x, null))), null);
                }
            }
            // This local ListHelper hides the lh field; only this new instance is used for the
            // formula step.
            ListHelper lh = new ListHelper();
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        /// <summary>
        /// Makes one row per direct child of dataXEle, in document order; no children gives an
        /// empty list.
        /// </summary>
        public List<SalesListingReportData> GetReportDataList(XElement dataXEle)
        {
            List < SalesListingReportData > pList = new List<SalesListingReportData>();

            foreach (XElement xEle in dataXEle.Elements())
            {
                SalesListingReportData salesListingReportData = GetReportData(xEle);
                pList.Add(salesListingReportData);
            }

            return pList;
        }

        /// <summary>
        /// Matches attributes to properties by exact name. Missing or empty attributes leave the
        /// property at its default, and properties of types not listed below are skipped.
        /// Master-data properties are resolved by looking up the attribute text as a name through
        /// ListHelper.
        /// </summary>
        public SalesListingReportData GetReportData(XElement xele)
        {
            SalesListingReportData SReport = new SalesListingReportData();
            PropertyInfo[] props = SReport.GetType().GetProperties();
            List<XElement> lst = new List<XElement>();

            foreach (PropertyInfo prop in props)
            {
                lst.Add(xele);
                if (xele.Attribute(prop.Name) != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(prop.Name).Value))
                    {
                        string Type = prop.PropertyType.Name.ToString();
                        if (Type.Equals("Decimal"))
                        {
                            // The invariant culture makes a value such as "12.50" parse with a
                            // point decimal separator whatever the machine locale; the Int32 and
                            // Int64 branches use the current culture instead.
                            SReport.GetType().GetProperty(prop.Name).SetValue(SReport, Convert.ToDecimal(xele.Attribute(prop.Name).Value, System.Globalization.CultureInfo.InvariantCulture),null);
                        }
                        else if (Type.Equals("Int32"))
                        {
                            SReport.GetType().GetProperty(prop.Name).SetValue(SReport, Convert.ToInt32(xele.Attribute(prop.Name).Value),null);
                        }
                        else if (Type.Equals("CommonMstData"))
                        {
                            SReport.GetType().GetProperty(prop.Name).SetValue(SReport, lh.GetCommonMstDataByMstName(xele.Attribute(prop.Name).Value), null);
                        }
                        else if (Type.Equals("PartyMstData"))
                        {
                            SReport.GetType().GetProperty(prop.Name).SetValue(SReport, lh.GetPartyMstDataByPartyName(xele.Attribute(prop.Name).Value), null);
                        }
                        else if (Type.Equals("ItemMstData"))
                        {
                            SReport.GetType().GetProperty(prop.Name).SetValue(SReport, lh.GetItemMstDataByItemName(xele.Attribute(prop.Name).Value), null);
                        }
                        else if (Type.Equals("Int64"))
                        {
                            SReport.GetType().GetProperty(prop.Name).SetValue(SReport, Convert.ToInt64(xele.Attribute(prop.Name).Value),null);
                        }
                        else if (Type.Equals("String"))
                        {
                            SReport.GetType().GetProperty(prop.Name).SetValue(SReport, xele.Attribute(prop.Name).Value,null);
                        }
                    }
                }
            }

            return SReport;
        }
        /// <summary>
        /// Uses a different root from the other builders:
        /// &lt;VoucherData&gt;&lt;PendingVouchersData FromDate ToDate PendingTypeId
        /// UserId/&gt;&lt;/VoucherData&gt;.
        /// </summary>
        public XElement GetPendingReportFilterXElement(string fromDate, string toDate, int pendingTypeId)
        {
            XElement xEle = new XElement("VoucherData", new XElement("PendingVouchersData",
                               new XAttribute("FromDate", fromDate),
                               new XAttribute("ToDate", toDate),
                               new XAttribute("PendingTypeId", pendingTypeId),
                               new XAttribute("UserId", LoginUserSession._userId)));
            return xEle;
        }
    }
}
