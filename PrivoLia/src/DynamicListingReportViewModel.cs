/*
 * Builds XML filter requests for a listing report, turns the XML rows that come back into
 * DynamicListingReportData objects, and totals them into a single summary row. The constructor
 * loads party and branch choices through ListHelper, and each choice list starts with an "All"
 * entry whose id is 0. The filter builders read the selected branch, location and storage bin from
 * _summaryData, so these must be set before a filter is built. The row converters walk the
 * children of a result element, copy attributes onto matching properties by reflection, and number
 * the rows from 1. SummaryData then writes totals back into that same _summaryData object, which
 * is also the only item of _summaryDataSource.
 */
using PrivoLia;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace PrivoLia
{
    public class DynamicListingReportViewModel
    {
        /// <summary>
        /// Shared totals row. It also carries the user's branch, location and storage bin
        /// selections, which the filter builders read. The same instance sits in
        /// _summaryDataSource, so totals written here show up in that list too.
        /// </summary>
        public DynamicListingReportData _summaryData;
        /// <summary>
        /// Row list created empty in the constructor; none of the methods here fill it.
        /// </summary>
        public List<DynamicListingReportData> _reportDataSource;
        /// <summary>
        /// One-item list holding _summaryData. It is filled once in the constructor and never
        /// replaced.
        /// </summary>
        public List<DynamicListingReportData> _summaryDataSource;
        ListHelper lh;
        VoucherDataHelper voucherDataHelper;
        TrailVersionHelper tvh;

        /// <summary>
        /// Party choices for a multi-select box: an "All" entry with id 0, followed by the parties
        /// from GetPartyList.
        /// </summary>
        public List<ReportSelectionCommonMstData> ComboCheckBoxPartyList;

        /// <summary>
        /// Branch masters. The constructor fills this list, and GetComboCheckBoxBranchList and
        /// GetReportFilterXElementForRetail read it.
        /// </summary>
        public List<PartyMstData> BranchList;

        /// <summary>
        /// Branch choices for a multi-select box: an "All" entry with id 0, followed by one entry
        /// per BranchList item.
        /// </summary>
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;

        /// <summary>
        /// Order matters here. _summaryData must exist before it is added to _summaryDataSource.
        /// BranchList must be loaded before GetComboCheckBoxBranchList runs, because that method
        /// copies whatever BranchList holds at the time.
        /// </summary>
        public DynamicListingReportViewModel()
        {
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            _summaryData = new DynamicListingReportData();
            _reportDataSource = new List<DynamicListingReportData>();
            _summaryDataSource = new List<DynamicListingReportData>();
            // The summary list holds a reference to the same object, not a copy, so later
            // SummaryData calls update what is bound through _summaryDataSource.
            _summaryDataSource.Add(_summaryData);
            voucherDataHelper = new VoucherDataHelper();
            ComboCheckBoxPartyList = GetComboCheckBoxPartyList();
            BranchList = new List<PartyMstData>();
            FillDataByLoginSession();
            // This reassignment replaces the list FillDataByLoginSession just set, so this call's
            // result is the one the branch choices and the retail filter use.
            BranchList = lh.GetTop50PartyMstDataList(Convert.ToInt32(MstTypeId.Branch_1101));
            ComboCheckBoxBranchList = GetComboCheckBoxBranchList();
        }

        /// <summary>
        /// Builds the branch choice list from the current BranchList, copying each entry's BaseData
        /// Id and Name. If BranchList is empty, the result holds only the "All" entry.
        /// </summary>
        private List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            var comboList = new List<ReportSelectionCommonMstData>();
            // Id 0 stands for every branch. GetReportFilterXElementForRetail treats any branch id
            // that is not above 0 as all branches.
            var temp = new ReportSelectionCommonMstData(0, "All");
            comboList.Add(temp);
            foreach (var data in BranchList)
            {
                var comboData = new ReportSelectionCommonMstData(data.BaseData.Id, data.BaseData.Name);
                comboList.Add(comboData);
            }
            return comboList;
        }

        /// <summary>
        /// Loads branch masters of type Branch_1101 into BranchList through ListHelper.
        /// </summary>
        private void FillDataByLoginSession()
        {
            BranchList = lh.GetTop50PartyMstDataList(MstTypeId.Branch_1101);
        }

        /// <summary>
        /// Returns a new list on every call, starting with "All" (id 0) followed by each party's Id
        /// and Name in the order GetPartyList gives them.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxPartyList()
        {
            var comboList = new List<ReportSelectionCommonMstData>();
            var temp = new ReportSelectionCommonMstData(0, "All");
            comboList.Add(temp);
            var dataList = GetPartyList();
            foreach (var data in dataList)
            {
                var comboData = new ReportSelectionCommonMstData(data.Id, data.Name);
                comboList.Add(comboData);
            }
            return comboList;
        }

        /// <summary>
        /// Collects masters of the parties group from ListHelper's GetTop50MastersFromDataBase into
        /// a fresh list.
        /// </summary>
        private List<CommonMstData> GetPartyList()
        {
            List<CommonMstData> list = new List<CommonMstData>();
            list.AddRange(lh.GetTop50MastersFromDataBase(new MstTypeGroup().PartiesGroup, MasterType.Party));
            return list;
        }
        
        /// <summary>
        /// Produces &lt;VoucherData&gt;&lt;PendingVouchersData FromDate ToDate
        /// PendingTypeId/&gt;&lt;/VoucherData&gt;. The dates are passed through as given, with no
        /// parsing. A null date string throws, because XAttribute rejects null values.
        /// </summary>
        public XElement GetPendingReportFilterXElement(string fromDate, string toDate, int pendingTypeId)
        {
            XElement xele = new XElement("VoucherData",new XElement("PendingVouchersData",
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate),
                new XAttribute("PendingTypeId", pendingTypeId)));
            return xele;
        }
        
        /// <summary>
        /// Filter with menu item, date range, the branch selected on _summaryData.HBranch, and the
        /// logged-in user's id taken from LoginUserSession.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement xele = new XElement("ReportData", new XElement("Options",
                new XAttribute("MenuItemId", menuItemId), new XAttribute("FromDate", fromDate), new XAttribute("BranchId", _summaryData.HBranch.BaseData.Id),
                new XAttribute("ToDate", toDate), new XAttribute("UserId", LoginUserSession._userId)));
            return xele;
        }
        
        /// <summary>
        /// Date-range filter that also carries the branch id from _summaryData.HBranch, plus the
        /// location and storage bin values held on _summaryData.
        /// </summary>
        public XElement GetReportFilterXElement(string fromDate, string toDate, string LocationId, string StorageBinId)
        {
            XElement xele = new XElement("ReportData", new XElement("Options",
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate),
                new XAttribute("BranchId", _summaryData.HBranch.BaseData.Id),
                new XAttribute("LocationId", _summaryData.Location),
                new XAttribute("StorageBinID", _summaryData.StorageBin)));
            return xele;
        }

        /// <summary>
        /// Filter for retail reports. When a branch with a positive id is selected, it adds one
        /// BranchData child for that branch. Otherwise it adds one BranchData child per BranchList
        /// entry. For example, with "All" (id 0) selected and three loaded branches, the result has
        /// three BranchData children; with an empty BranchList it has none.
        /// </summary>
        public XElement GetReportFilterXElementForRetail(int menuItemId, string fromDate, string toDate)
        {
            XElement xele = new XElement("ReportData", new XElement("Options",
                new XAttribute("MenuItemId", menuItemId), new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate)));
            if (_summaryData.HBranch.BaseData.Id > 0)
            {
                XElement data = new XElement("BranchData",
                    new XAttribute("BranchId", _summaryData.HBranch.BaseData.Id));
                xele.Add(data);
            }
            else
            {
                foreach (var branch in BranchList)
                {
                    XElement data = new XElement("BranchData",
                        new XAttribute("BranchId", branch.BaseData.Id));
                    xele.Add(data);
                }
            }

            return xele;
        }

        /// <summary>
        /// Filter pairing a main menu item with a returns menu item over one date range. No branch
        /// or user is included.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, int returnsMenuItemId, string fromDate, string toDate)
        {
            XElement xele = new XElement("ReportData", new XElement("Options",
                new XAttribute("MenuItemId", menuItemId),
                new XAttribute("ReturnsMenuItemId", returnsMenuItemId),
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate)));
            return xele;
        }
        
        /// <summary>
        /// Converts each child of dataXEle into a row through GetReportData, fills the
        /// currency-converted amounts, and numbers the rows 1, 2, 3 in document order. An element
        /// with no children yields an empty list.
        /// </summary>
        public List<DynamicListingReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<DynamicListingReportData> dataList = new List<DynamicListingReportData>();
            int rno = 0;
            foreach (XElement xele in dataXEle.Elements())
            {
                DynamicListingReportData data = GetReportData(xele);
                SetInCCFieldValues(data);
                ++rno;
                data.RNo = rno;
                dataList.Add(data);
            }
            return dataList;
        }
        
        /// <summary>
        /// Multiplies each amount by ExchangeRate. For example, ExchangeRate 3.5 and Gross 200 give
        /// GrossInCC 700. If the row had no ExchangeRate attribute, the rate stays at its default,
        /// so with a numeric default of 0 every InCC value would be 0.
        /// </summary>
        private void SetInCCFieldValues(DynamicListingReportData data)
        {
            data.GrossInCC = data.ExchangeRate * data.Gross;
            data.DiscInCC = data.ExchangeRate * data.Disc;
            data.VATInCC = data.ExchangeRate * data.VAT;
            data.NetInCC = data.ExchangeRate * data.Net;
            data.AmountInCC = data.ExchangeRate * data.Amount;
        }

        /// <summary>
        /// Fills a new row by reflection. For each public property, it looks for an attribute with
        /// the same name and converts the text according to the property's type name. Attributes
        /// that are missing or empty leave the property at its default.
        /// </summary>
        public DynamicListingReportData GetReportData(XElement xele)
        {
            DynamicListingReportData data = new DynamicListingReportData();
            PropertyInfo[] propInfos = data.GetType().GetProperties();
            List<XElement> elelist = new List<XElement>();
            foreach (PropertyInfo propInfo in propInfos)
            {
                elelist.Add(xele);
                if (xele.Attribute(propInfo.Name) != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(propInfo.Name).Value))
                    {
                        #region Common
                        // The match is on the CLR type's short name. Nullable properties report
                        // "Nullable`1", so they fall through every branch and are not set here.
                        // Any other type that is not listed is ignored as well.
                        string value = propInfo.PropertyType.Name.ToString();

                        if (value.Equals("Decimal"))
                        {
                            // Convert.ToDecimal parses with the current culture and throws
                            // FormatException on text that is not numeric, which aborts the whole
                            // row and list.
                            data.GetType().GetProperty(propInfo.Name).SetValue(data, Convert.ToDecimal(xele.Attribute(propInfo.Name).Value), null);
                        }
                        else if (value.Equals("Int32"))
                        {
                            data.GetType().GetProperty(propInfo.Name).SetValue(data, Convert.ToInt32(xele.Attribute(propInfo.Name).Value), null);
                        }
                        else if (value.Equals("CommonMstData"))
                        {
                            // Master-typed properties are resolved by looking up the attribute
                            // text as a name through ListHelper, not by an id.
                            data.GetType().GetProperty(propInfo.Name).SetValue(data, lh.GetCommonMstDataByMstName(xele.Attribute(propInfo.Name).Value), null);
                        }
                        else if (value.Equals("PartyMstData"))
                        {
                            data.GetType().GetProperty(propInfo.Name).SetValue(data, lh.GetPartyMstDataByPartyName(xele.Attribute(propInfo.Name).Value), null);
                        }
                        else if (value.Equals("ItemMstData"))
                        {
                            data.GetType().GetProperty(propInfo.Name).SetValue(data, lh.GetItemMstDataByItemName(xele.Attribute(propInfo.Name).Value), null);
                        }
                        else
                        {
                            if (value.Equals("String"))
                            {
                                data.GetType().GetProperty(propInfo.Name).SetValue(data, xele.Attribute(propInfo.Name).Value, null);
                            }
                        }                        
                        #endregion

                        #region Specific
                        // This block runs again after every attribute that gets assigned, so its
                        // last pass sees every value set from the row. Example: MRP 120, Rate 100,
                        // QtyInBase 5, Gross 500 gives Diff 20, MRPAmt 600 and DiffAmt 100. When
                        // MRP equals Rate, only MRPAmt is set, to Gross. When MRP is 0, none of
                        // these are touched.
                        if (data.MRP > 0)
                        {
                            if (data.MRP != data.Rate)
                            {
                                data.Diff = data.MRP - data.Rate;
                                data.MRPAmt = data.QtyInBase*data.MRP;
                                data.DiffAmt = data.MRPAmt - data.Gross;
                            }
                            else
                            {
                                data.MRPAmt = data.Gross;
                            }
                        }
                        #endregion
                    }
                }
            }

            return data;
        }

        /// <summary>
        /// Same row numbering as GetReportDataList, but rows come from
        /// GetReportDataForDefineInventoryLevels and no InCC amounts are filled.
        /// </summary>
        public List<DynamicListingReportData> GetReportDataListForDefineInventoryLevels(XElement dataXEle, XElement formulaXEle)
        {
            List<DynamicListingReportData> dataList = new List<DynamicListingReportData>();
            int rno = 0;
            foreach (XElement xele in dataXEle.Elements())
            {
                DynamicListingReportData data = GetReportDataForDefineInventoryLevels(xele);
                ++rno;
                data.RNo = rno;
                dataList.Add(data);
            }
            return dataList;
        }
        /// <summary>
        /// Same reflection copy and MRP calculation as GetReportData, applied to one
        /// inventory-level row element.
        /// </summary>
        public DynamicListingReportData GetReportDataForDefineInventoryLevels(XElement xele)
        {
            DynamicListingReportData data = new DynamicListingReportData();
            PropertyInfo[] propInfos = data.GetType().GetProperties();
            List<XElement> elelist = new List<XElement>();
            foreach (PropertyInfo propInfo in propInfos)
            {
                elelist.Add(xele);
                if (xele.Attribute(propInfo.Name) != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(propInfo.Name).Value))
                    {
                        #region Common
                        string value = propInfo.PropertyType.Name.ToString();

                        if (value.Equals("Decimal"))
                        {
                            data.GetType().GetProperty(propInfo.Name).SetValue(data, Convert.ToDecimal(xele.Attribute(propInfo.Name).Value), null);
                        }
                        else if (value.Equals("Int32"))
                        {
                            data.GetType().GetProperty(propInfo.Name).SetValue(data, Convert.ToInt32(xele.Attribute(propInfo.Name).Value), null);
                        }
                        else if (value.Equals("CommonMstData"))
                        {
                            data.GetType().GetProperty(propInfo.Name).SetValue(data, lh.GetCommonMstDataByMstName(xele.Attribute(propInfo.Name).Value), null);
                        }
                        else if (value.Equals("PartyMstData"))
                        {
                            data.GetType().GetProperty(propInfo.Name).SetValue(data, lh.GetPartyMstDataByPartyName(xele.Attribute(propInfo.Name).Value), null);
                        }
                        else if (value.Equals("ItemMstData"))
                        {
                            data.GetType().GetProperty(propInfo.Name).SetValue(data, lh.GetItemMstDataByItemName(xele.Attribute(propInfo.Name).Value), null);
                        }
                        else
                        {
                            if (value.Equals("String"))
                            {
                                data.GetType().GetProperty(propInfo.Name).SetValue(data, xele.Attribute(propInfo.Name).Value, null);
                            }
                        }
                        #endregion

                        #region Specific
                        if (data.MRP > 0)
                        {
                            if (data.MRP != data.Rate)
                            {
                                data.Diff = data.MRP - data.Rate;
                                data.MRPAmt = data.QtyInBase * data.MRP;
                                data.DiffAmt = data.MRPAmt - data.Gross;
                            }
                            else
                            {
                                data.MRPAmt = data.Gross;
                            }
                        }

                        data.BaseUnit = data.BaseUnit;
                        #endregion
                    }

                }
            }

            return data;
        }
        /// <summary>
        /// Numbers rows from 1 like the other list builders, using GetReportDataForPurchaseReturns
        /// for each child element and skipping the InCC step.
        /// </summary>
        public List<DynamicListingReportData> GetReportDataListForPurchaseReturnsAgainstRejectedStock(XElement dataXEle, XElement formulaXEle)
        {
            List<DynamicListingReportData> dataList = new List<DynamicListingReportData>();
            int rno = 0;
            foreach (XElement xele in dataXEle.Elements())
            {
                DynamicListingReportData data = GetReportDataForPurchaseReturns(xele);
                ++rno;
                data.RNo = rno;
                dataList.Add(data);
            }
            return dataList;
        }
        /// <summary>
        /// Same attribute-to-property copy and MRP calculation as GetReportData, used for
        /// purchase-return rows.
        /// </summary>
        public DynamicListingReportData GetReportDataForPurchaseReturns(XElement xele)
        {
            DynamicListingReportData data = new DynamicListingReportData();
            PropertyInfo[] propInfos = data.GetType().GetProperties();
            List<XElement> elelist = new List<XElement>();
            foreach (PropertyInfo propInfo in propInfos)
            {
                elelist.Add(xele);
                if (xele.Attribute(propInfo.Name) != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(propInfo.Name).Value))
                    {
                        #region Common
                        string value = propInfo.PropertyType.Name.ToString();

                        if (value.Equals("Decimal"))
                        {
                            data.GetType().GetProperty(propInfo.Name).SetValue(data, Convert.ToDecimal(xele.Attribute(propInfo.Name).Value), null);
                        }
                        else if (value.Equals("Int32"))
                        {
                            data.GetType().GetProperty(propInfo.Name).SetValue(data, Convert.ToInt32(xele.Attribute(propInfo.Name).Value), null);
                        }
                        else if (value.Equals("CommonMstData"))
                        {
                            data.GetType().GetProperty(propInfo.Name).SetValue(data, lh.GetCommonMstDataByMstName(xele.Attribute(propInfo.Name).Value), null);
                        }
                        else if (value.Equals("PartyMstData"))
                        {
                            data.GetType().GetProperty(propInfo.Name).SetValue(data, lh.GetPartyMstDataByPartyName(xele.Attribute(propInfo.Name).Value), null);
                        }
                        else if (value.Equals("ItemMstData"))
                        {
                            data.GetType().GetProperty(propInfo.Name).SetValue(data, lh.GetItemMstDataByItemName(xele.Attribute(propInfo.Name).Value), null);
                        }
                        else
                        {
                            if (value.Equals("String"))
                            {
                                data.GetType().GetProperty(propInfo.Name).SetValue(data, xele.Attribute(propInfo.Name).Value, null);
                            }
                        }


                        #endregion

                        #region Specific
                        if (data.MRP > 0)
                        {
                            if (data.MRP != data.Rate)
                            {
                                data.Diff = data.MRP - data.Rate;
                                data.MRPAmt = data.QtyInBase * data.MRP;
                                data.DiffAmt = data.MRPAmt - data.Gross;
                            }
                            else
                            {
                                data.MRPAmt = data.Gross;
                            }
                        }
                        #endregion
                    }

                }
            }

            return data;
        }

        
        /// <summary>
        /// Numbers the preferred-vendor rows from 1, using the explicit attribute mapping in
        /// GetReportDataForPreferedVendors.
        /// </summary>
        public List<DynamicListingReportData> GetReportDataListForPreferedVendors(XElement dataXEle, XElement formulaXEle)
        {
            List<DynamicListingReportData> dataList = new List<DynamicListingReportData>();
            int rno = 0;
            foreach (XElement xele in dataXEle.Elements())
            {
                DynamicListingReportData data = GetReportDataForPreferedVendors(xele);
                ++rno;
                data.RNo = rno;
                dataList.Add(data);
            }
            return dataList;
        }

        /// <summary>
        /// Maps attributes by name instead of by reflection. Date, VoucherNo, RefBillNo,
        /// RefBillDate, ExchangeRate and LineInfo are read without a null check, so if any of them
        /// is missing the row throws NullReferenceException. The other attributes are optional and
        /// leave their properties at defaults.
        /// </summary>
        public DynamicListingReportData GetReportDataForPreferedVendors(XElement reportDataXEle)
        {
            DynamicListingReportData data = new DynamicListingReportData();

            data.Date=reportDataXEle.Attribute("Date").Value;
            data.VoucherNo=reportDataXEle.Attribute("VoucherNo").Value;

            if (reportDataXEle.Attribute("Branch") != null)
            {
                data.Branch =
                    lh.GetPartyMstDataByName(reportDataXEle.Attribute("Branch").Value);
            }
            if (reportDataXEle.Attribute("BranchZone") != null)
            {
                data.BranchZone =
                    lh.GetCommonMstDataByMstName(
                        reportDataXEle.Attribute("BranchZone").Value);
            }

            data.RefBillNo = reportDataXEle.Attribute("RefBillNo").Value;
            data.RefBillDate=reportDataXEle.Attribute("RefBillDate").Value;
            
            if (reportDataXEle.Attribute("Currency") != null)
            {
                data.Currency =
                    lh.GetCommonMstDataByMstName(
                        reportDataXEle.Attribute("Currency").Value);
            }
            if (reportDataXEle.Attribute("ExchangeRateType") != null)
            {
                data.ExchangeRateType =
                    lh.GetCommonMstDataByMstName(
                        reportDataXEle.Attribute("ExchangeRateType").Value);
            }

            // Parsed with the current culture. Empty or non-numeric text throws here, unlike the
            // reflection path, which skips empty values.
            data.ExchangeRate = Convert.ToDecimal(reportDataXEle.Attribute("ExchangeRate").Value);
            
            if(reportDataXEle.Attribute("Product")!=null)
            {
                data.Product=reportDataXEle.Attribute("Product").Value;
            }
            if(reportDataXEle.Attribute("PreferedVendors")!=null)
            {
                data.PreferedVendors=reportDataXEle.Attribute("PreferedVendors").Value;
            }
            // The ProductCategory attribute is looked up as a master by name, and its string form
            // is stored in Category.
            if (reportDataXEle.Attribute("ProductCategory") != null)
            {
                data.Category =
                    lh.GetCommonMstDataByMstName(
                        reportDataXEle.Attribute("ProductCategory").Value).ToString();
            }
            if (reportDataXEle.Attribute("BaseUnit") != null)
            {
                // BaseUnit goes through GetCommonMstData rather than the by-name lookup used for
                // the other master attributes.
                data.BaseUnit =
                    lh.GetCommonMstData(reportDataXEle.Attribute("BaseUnit").Value);
            }
            if(reportDataXEle.Attribute("LeadTime")!=null)
            {
                data.LeadTime=reportDataXEle.Attribute("LeadTime").Value;
            }
            if (reportDataXEle.Attribute("Executive") != null)
            {
                data.Executive =
                    lh.GetCommonMstDataByMstName(reportDataXEle.Attribute("Executive").Value);
            }
            data.LineInfo=reportDataXEle.Attribute("LineInfo").Value;
            return data;
            
        }

        /// <summary>
        /// Sets every public decimal property of _summaryData to the sum of that property across
        /// list. An empty list sets them all to 0, and a null value counts as 0 because
        /// Convert.ToDecimal(null) returns 0. It then passes list, formulaXEle and _summaryData to
        /// ListHelper.GetSummaryDataForFormulaXEle.
        /// </summary>
        public void SummaryData(List<DynamicListingReportData> list, XElement formulaXEle)
        {
            PropertyInfo[] propInfos = _summaryData.GetType().GetProperties();
            foreach (PropertyInfo propInfo in propInfos)
            {
                // Only properties whose type name is exactly "Decimal" are totalled. Int32, string
                // and master-typed columns keep their current values on the summary row.
                string value = propInfo.PropertyType.Name.ToString();
                
                if (value.Equals("Decimal"))
                {
                    _summaryData.GetType().GetProperty(propInfo.Name)
                    .SetValue(_summaryData, list.Sum(x =>
                        Convert.ToDecimal(x.GetType().GetProperty(propInfo.Name).GetValue(x, null))), null);

                }
            }

            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        /// <summary>
        /// Totals only the columns the report body marks for totalling. It scans the grandchildren
        /// of bodyXEle, and when Total is 1 and Binding names an existing property, it sets that
        /// property on _summaryData to the sum over list. A null bodyXEle skips the totals, but the
        /// formula step still runs.
        /// </summary>
        public void SummaryData(List<DynamicListingReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                foreach (XElement xele in bodyXEle.Elements().Elements())
                {
                    if (xele.Attribute("Total") != null)
                    {
                        // Convert.ToInt32 throws on text that is not numeric, so a malformed Total
                        // attribute stops the summary. Any value other than 1 means the column is
                        // not totalled.
                        int total = Convert.ToInt32(xele.Attribute("Total").Value);
                        if (total == 1)
                        {
                            if (xele.Attribute("Binding") != null)
                            {
                                string propName = xele.Attribute("Binding").Value;
                                var propInfo = _summaryData.GetType().GetProperty(propName);
                                // A Binding that names no property of the row type is skipped
                                // silently. A bound property whose values can't convert to decimal
                                // throws during the sum.
                                if (propInfo != null)
                                {

                                    _summaryData.GetType().GetProperty(propName)
                                   .SetValue(_summaryData, list.Sum(x =>
                                       Convert.ToDecimal(x.GetType().GetProperty(propName).GetValue(x, null))), null);

                                }
                            }
                        }

                    }
                }
            }

            // Runs after the per-column sums, passing list, formulaXEle and the partly filled
            // _summaryData to ListHelper.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
    }
}
