/*
 * Turns XML report data into typed day-end report rows and keeps a single summary row of column
 * totals in step with them. GetReportFilterXElement and GetPendingReportFilterXElement build the
 * request XML, stamping it with the logged-in user. GetReportDataList maps each returned row
 * element through GetReportDataXele. SummaryData then fills the shared _summaryData from the body
 * layout's totalled columns and the formula XML. Lookup lists for account and branch pickers are
 * built from the master lists loaded in the constructor.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace PrivoLia
{
    public class DayEndReportViewModel
    {
        /// <summary>
        /// The one summary row; because the same instance is the sole item of _summaryDataSource,
        /// anything bound to that list sees every update SummaryData or UpdateSummaryData makes.
        /// </summary>
        public DayEndReportData _summaryData;
        public List<DayEndReportData> _reportDataSource;
        public List<DayEndReportData> _summaryDataSource;
        private VoucherDataHelper voucherDataHelper;
        public List<PartyMstData> PartyList;
        public List<CommonMstData> BranchList;
        public List<CommonMstData> MonthsList;
        public List<CommonMstData> YearsList;
        private TalleTor.Helpers.ListHelper lh;
        private TrailVersionHelper tvh;
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxAccountList;
        public List<CommonMstData> ProductsListOnlyInventory;
        /// <summary>
        /// Replaced in the constructor by the cash-account ledgers read through the list helper;
        /// GetComboCheckBoxAccountList builds its picker items from it.
        /// </summary>
        public List<CommonMstData> CashAccountList = new List<CommonMstData>();

        public DayEndReportViewModel()
        {
            lh = new TalleTor.Helpers.ListHelper();
            tvh = new TrailVersionHelper();
            _summaryData = new DayEndReportData();
            _reportDataSource = new List<DayEndReportData>();
            _summaryDataSource = new List<DayEndReportData>();
            // Adds the summary object itself to the list, not a copy, so later property sets on
            // _summaryData show through _summaryDataSource.
            _summaryDataSource.Add(_summaryData);
            voucherDataHelper = new VoucherDataHelper();
            CashAccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().CashAccountsGroup, LandevelEnums.MasterType.AccountLedger);
            ComboCheckBoxAccountList = new List<ReportSelectionCommonMstData>();
            // BranchList starts empty here, so GetComboCheckBoxBranchList returns only the "All"
            // entry until a caller fills it.
            BranchList = new List<CommonMstData>();
            MonthsList = new List<CommonMstData>();
            YearsList = new List<CommonMstData>();
            ProductsListOnlyInventory = lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.Products, LandevelEnums.MasterType.StockItem);
        }
        /// <summary>
        /// Returns a new list each call: an "All" entry with Id 0 first, then one entry per cash
        /// account carrying Id, Name, TypeId and GroupId.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxAccountList()
        {
            List<ReportSelectionCommonMstData> comboCheckBoxAccountList = new List<ReportSelectionCommonMstData>();
            comboCheckBoxAccountList.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (CommonMstData commonMstData in CashAccountList)
            {
                ReportSelectionCommonMstData reportSelectionCommonMstData = new ReportSelectionCommonMstData(commonMstData.Id, commonMstData.Name);
                reportSelectionCommonMstData.TypeId = commonMstData.TypeId;
                reportSelectionCommonMstData.GroupId = commonMstData.GroupId;
                comboCheckBoxAccountList.Add(reportSelectionCommonMstData);
            }
            return comboCheckBoxAccountList;
        }
        /// <summary>
        /// Same shape as the account picker, but branch entries copy only Id and Name.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            List<ReportSelectionCommonMstData> comboCheckBoxBranchList = new List<ReportSelectionCommonMstData>();
            comboCheckBoxBranchList.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (CommonMstData commonMstData in BranchList)
            {
                ReportSelectionCommonMstData reportSelectionCommonMstData = new ReportSelectionCommonMstData(commonMstData.Id, commonMstData.Name);
                comboCheckBoxBranchList.Add(reportSelectionCommonMstData);
            }
            return comboCheckBoxBranchList;
        }
        /// <summary>
        /// Builds &lt;ReportData&gt;&lt;Options MenuItemId FromDate ToDate
        /// UserId/&gt;&lt;/ReportData&gt;; the dates are passed through as given, and UserId is
        /// read from the session when this is called.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement xEle = new XElement("ReportData",
                          new XElement("Options",
                              new XAttribute("MenuItemId", menuItemId),
                              new XAttribute("FromDate", fromDate),
                              new XAttribute("ToDate", toDate),
                              new XAttribute("UserId", LoginUserSession._userId)
                          ));

            return xEle;
        }
        /// <summary>
        /// Pending-voucher request: &lt;VoucherData&gt;&lt;PendingVouchersData FromDate ToDate
        /// PendingTypeId UserId/&gt;&lt;/VoucherData&gt;.
        /// </summary>
        public XElement GetPendingReportFilterXElement(string fromDate, string toDate, int pendingTypeId)
        {
            XElement xEle = new XElement("VoucherData",
                          new XElement("PendingVouchersData",
                              new XAttribute("FromDate", fromDate),
                              new XAttribute("ToDate", toDate),
                              new XAttribute("PendingTypeId", pendingTypeId),
                              new XAttribute("UserId", LoginUserSession._userId)
                          ));
            return xEle;
        }
        /// <summary>
        /// Sums every body column marked Total="1" over the rows, then applies the formula
        /// summaries; the formula step runs even when bodyXEle is null.
        /// </summary>
        public void SummaryData(List<DayEndReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                // Looks two levels down, at the column elements inside each child of bodyXEle;
                // attributes on the direct children are not read.
                foreach (var childXEle in bodyXEle.Elements().Elements())
                {
                    if (childXEle.Attribute("Total") != null)
                    {
                        // Convert.ToInt32 throws on a Total value that is not numeric, so such a
                        // layout fails the whole summary.
                        int val = Convert.ToInt32(childXEle.Attribute("Total").Value);
                        if (val == 1)
                        {
                            if (childXEle.Attribute("Binding") != null)
                            {
                                var bindingName = childXEle.Attribute("Binding").Value;
                                // Binding must match a property name exactly, case included; an
                                // unknown name is skipped and leaves that summary field unchanged.
                                PropertyInfo prop = _summaryData.GetType().GetProperty(bindingName);
                                if (prop != null)
                                {
                                    // Each row's value for the bound property is converted to
                                    // decimal and summed, so two rows with Amount 10 and 15.5 give
                                    // 25.5 on the summary row; a null value converts to 0.
                                    _summaryData.GetType().GetProperty(bindingName).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(bindingName).GetValue(x, null))), null);
                                }
                            }
                        }
                    }
                }
            }

            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
        public List<DayEndReportData> UpdateBalances(List<DayEndReportData> list)
        {
            foreach (var item in list)
            {
            }
            return list;
        }
        public XElement GetReportFilterXElement(long productId, string fromDate, string toDate)
        {
            XElement xEle = new XElement("ReportData",
                           new XElement("Options",
                               new XAttribute("ProductId", productId),
                               new XAttribute("FromDate", fromDate),
                               new XAttribute("ToDate", toDate),
                               new XAttribute("UserId", LoginUserSession._userId)
                           ));

            return xEle;
        }
        /// <summary>
        /// Reruns only the formula summaries; totals set earlier by SummaryData from body columns
        /// keep their last values.
        /// </summary>
        public void UpdateSummaryData(List<DayEndReportData> list, XElement formulaXEle)
        {
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
        /// <summary>
        /// Each direct child of dataXEle becomes one row, in document order, so an element with no
        /// children gives an empty list.
        /// </summary>
        public List<DayEndReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<DayEndReportData> list = new List<DayEndReportData>();
            int index = 0;
            foreach (var xEle in dataXEle.Elements())
            {
                DayEndReportData data = GetReportDataXele(xEle);
                index = index + 1;
                list.Add(data);
            }
            return list;
        }
        private decimal GetRejectedNoofPacks(XElement xele)
        {
            decimal noOfPacks = 0;
            List<decimal> noOfPacksList = new List<decimal>();
            if (xele != null)
            {
                if (xele.HasElements)
                {
                    foreach (var ele in xele.Elements())
                    {
                        noOfPacks = Math.Ceiling(Convert.ToDecimal(ele.Attribute("RejectedQty").Value) / Convert.ToDecimal(ele.Attribute("SizeQtyRate").Value));
                        noOfPacksList.Add(noOfPacks);
                    }
                }
            }
            noOfPacksList = noOfPacksList.OrderByDescending(x => x).ToList();
            if (noOfPacksList != null)
            {
                if (noOfPacksList.Count > 0)
                {
                    noOfPacks = noOfPacksList[0];
                }
            }
            return noOfPacks;
        }
        /// <summary>
        /// Fills a new row by reflection: every public property whose name matches an attribute
        /// with a non-empty value is set from that text. Properties with no matching attribute keep
        /// their defaults.
        /// </summary>
        public DayEndReportData GetReportDataXele(XElement xele)
        {
            DayEndReportData data = new DayEndReportData();
            // Attribute lookup by property name is case-sensitive, so an attribute spelled
            // "amount" will not fill a property "Amount".
            PropertyInfo[] properties = data.GetType().GetProperties();
            List<XElement> xList = new List<XElement>();
            foreach (var prop in properties)
            {
                xList.Add(xele);
                if (xele.Attribute(prop.Name) != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(prop.Name).Value))
                    {
                        string propertyType = prop.PropertyType.Name.ToString();
                        // Types are matched by simple name, so a property of any type not listed
                        // below, including a nullable decimal whose type name is "Nullable`1", is
                        // not filled.
                        if (propertyType.Equals("Decimal"))
                        {
                            // Convert.ToDecimal parses with the invariant culture, Convert.ToInt32
                            // with the current one; both throw on text that is not a number, which
                            // aborts the whole row.
                            data.GetType().GetProperty(prop.Name).SetValue(data, Convert.ToDecimal(xele.Attribute(prop.Name).Value, System.Globalization.CultureInfo.InvariantCulture), null);
                        }
                        else if (propertyType.Equals("Int32"))
                        {
                            data.GetType().GetProperty(prop.Name).SetValue(data, Convert.ToInt32(xele.Attribute(prop.Name).Value), null);
                        }
                        else if (propertyType.Equals("CommonMstData"))
                        {
                            // Master references arrive as names, not ids, and are resolved through
                            // the list helper's name lookup.
                            data.GetType().GetProperty(prop.Name).SetValue(data, lh.GetCommonMstDataByMstName(xele.Attribute(prop.Name).Value), null);
                        }
                        else if (propertyType.Equals("PartyMstData"))
                        {
                            data.GetType().GetProperty(prop.Name).SetValue(data, lh.GetPartyMstDataByPartyName(xele.Attribute(prop.Name).Value), null);
                        }
                        else if (propertyType.Equals("ItemMstData"))
                        {
                            data.GetType().GetProperty(prop.Name).SetValue(data, lh.GetItemMstDataByItemName(xele.Attribute(prop.Name).Value), null);
                        }
                        else if (propertyType.Equals("String"))
                        {
                            // String properties take the attribute text unchanged; an empty
                            // attribute was already skipped above, so the property stays at its
                            // default rather than becoming "".
                            data.GetType().GetProperty(prop.Name).SetValue(data, xele.Attribute(prop.Name).Value, null);
                        }
                    }
                }
            }
            return data;
        }
    }
}
