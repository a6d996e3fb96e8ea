/*
 * Turns XML report rows into LoyalityPointsReportData objects, builds the XML filter elements sent
 * with report requests, and fills one summary object with column totals. Row parsing copies each
 * XML attribute into the property of the same name, found by reflection. _summaryData is created
 * once in the constructor and put into _summaryDataSource, so SummaryData and UpdateSummaryData
 * change the object already in that list. BranchList starts empty, so GetComboCheckBoxBranchList
 * returns only the "All" entry until a caller fills BranchList.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Newtonsoft.Json;
using TalleTor.LandevelEnums;
using PrivoLia;
using TalleTor.DataModel;

namespace PrivoLia
{
    public class LoyalityPointsReportViewModel
    {
        /// <summary>
        /// The same instance is the only element of _summaryDataSource, so assigning a new object
        /// here would leave that list showing the old totals.
        /// </summary>
        public LoyalityPointsReportData _summaryData;
        public List<LoyalityPointsReportData> _reportDataSource;
        public List<LoyalityPointsReportData> _summaryDataSource;
        VoucherDataHelper voucherDataHelper;
        public List<PartyMstData> PartyList;
        public List<CommonMstData> BranchList;
        private ListHelper lh;
        TrailVersionHelper tvh;

        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;
        public List<CommonMstData> ProductsListOnlyInventory;
        //*******************************************************************************//
        public LoyalityPointsReportViewModel()
        {
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            _summaryData = new LoyalityPointsReportData();
            _reportDataSource = new List<LoyalityPointsReportData>();
            _summaryDataSource = new List<LoyalityPointsReportData>();
            _summaryDataSource.Add(_summaryData);
            voucherDataHelper = new VoucherDataHelper();
            BranchList = new List<CommonMstData>();
            // Product masters are loaded from the database here, so creating the view model
            // already needs a working data source.
            ProductsListOnlyInventory = lh.GetTop50MastersFromDataBase(MstTypeId.TopInventory, MasterType.Inventory);
        }
        public List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            List<ReportSelectionCommonMstData> rscommonmstdatalist = new List<ReportSelectionCommonMstData>();
            // The id 0 "All" entry always comes first, followed by one entry per branch in
            // BranchList order.
            rscommonmstdatalist.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (var bi in BranchList)
            {
                ReportSelectionCommonMstData rscmd = new ReportSelectionCommonMstData(bi.Id, bi.Name);
                rscommonmstdatalist.Add(rscmd);
            }
            return rscommonmstdatalist;
        }
        /// <summary>
        /// UserId is read from LoginUserSession when this method is called, so the element carries
        /// the user logged in at that moment. A long argument selects the productId overload
        /// instead.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement reportDataXEle = new XElement("ReportData",
                new XElement("Options",
                new XAttribute("MenuItemId", menuItemId),
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate),
                new XAttribute("UserId", LoginUserSession._userId)));
            return reportDataXEle;
        }
        //********************************************************************************//
        public XElement GetPendingReportFilterXElement(string fromDate, string toDate, int pendingTypeId)
        {
            // Pending reports use a different envelope, VoucherData/PendingVouchersData, instead
            // of ReportData/Options.
            XElement reportDataXEle = new XElement("VoucherData",
                new XElement("PendingVouchersData",
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate),
                new XAttribute("PendingTypeId", pendingTypeId),
                new XAttribute("UserId", LoginUserSession._userId)));
            return reportDataXEle;
        }
        //********************************************************************************//
        public void SummaryData(List<LoyalityPointsReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                // Column definitions are read two levels below bodyXEle. Its direct children are
                // skipped and their own children are examined.
                foreach (XElement xele in bodyXEle.Elements().Elements())
                {
                    if (xele.Attribute("Total") != null)
                    {
                        // A Total value that is not numeric makes Convert.ToInt32 throw.
                        int isTotal = Convert.ToInt32(xele.Attribute("Total").Value);

                        if (isTotal == 1)
                        {
                            if (xele.Attribute("Binding") != null)
                            {
                                string propName = xele.Attribute("Binding").Value;
                                PropertyInfo reportFilterPropInfo = _summaryData.GetType().GetProperty(propName);
                                if (reportFilterPropInfo != null)
                                {
                                    // Each row's value is converted to decimal and summed, and the
                                    // sum is converted back to the property's type. For example,
                                    // rows of 10 and 20.5 give 30.5. An empty list gives 0, and a
                                    // null value adds 0 because Convert.ToDecimal(null) returns 0.
                                    _summaryData.GetType().GetProperty(propName).SetValue(_summaryData, Convert.ChangeType(list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(propName).GetValue(x, null))), reportFilterPropInfo.PropertyType), null);
                                }
                            }
                        }
                    }
                }
            }
            // Formula columns are computed after the totals above, and also when bodyXEle is null,
            // so formulas can use those totals.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        //********************************************************************************//
        public XElement GetReportFilterXElement(long productId, string fromDate, string toDate)
        {
            XElement reportDataXEle = new XElement("ReportData",
                new XElement("Options",
                new XAttribute("ProductId", productId),
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate),
                new XAttribute("UserId", LoginUserSession._userId)));
            return reportDataXEle;
        }
        //********************************************************************************//

        public void UpdateSummaryData(List<LoyalityPointsReportData> list, XElement formulaXEle)
        {
            // Only formula columns are recalculated here. Plain totals already in _summaryData
            // stay as they are.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        /// <summary>
        /// Builds one row for each direct child of dataXEle, keeping document order. A null
        /// dataXEle throws.
        /// </summary>
        public List<LoyalityPointsReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<LoyalityPointsReportData> list = new List<LoyalityPointsReportData>();
            int i = 0;
            foreach (XElement xele in dataXEle.Elements())
            {
                LoyalityPointsReportData data = GetReportDataXele(xele);
                i++;

                list.Add(data);
            }
            return list;
        }

        /// <summary>
        /// Works out packs per child as RejectedQty / SizeQtyRate rounded up, and returns the
        /// largest. For example, 7/3 gives 3 and 4/2 gives 2, so the result is 3. The result is 0
        /// if there are no children. A zero SizeQtyRate throws DivideByZeroException, and a missing
        /// attribute throws NullReferenceException.
        /// </summary>
        private decimal GetRejectedNoofPacks(XElement xele)
        {
            decimal dec = 0;
            List<decimal> decimalList = new List<decimal>();
            decimal noOfPacks;
            if (xele != null && xele.HasElements)
            {
                foreach (XElement xSizedetail in xele.Elements())
                {

                    noOfPacks = Math.Ceiling(Convert.ToDecimal(xSizedetail.Attribute("RejectedQty").Value) / Convert.ToDecimal(xSizedetail.Attribute("SizeQtyRate").Value));


                    decimalList.Add(noOfPacks);
                }
            }
            // Sorting in descending order puts the maximum first.
            decimalList = decimalList.OrderByDescending(x => x).ToList();
            if (decimalList != null && decimalList.Count > 0)
            {
                return decimalList[0];
            }
            else
            {
                return dec;
            }
        }

        public LoyalityPointsReportData GetReportDataXele(XElement xele)
        {
            LoyalityPointsReportData reportData = new LoyalityPointsReportData();
            // Every public property of the row type is a possible target, and it is filled only if
            // the element has an attribute of exactly the same name.
            PropertyInfo[] reportPropInfos = reportData.GetType().GetProperties();
            List<XElement> xeleGoldUomList = new List<XElement>();
            foreach (PropertyInfo propInfo in reportPropInfos)
            {
                xeleGoldUomList.Add(xele);

                if (xele.Attribute(propInfo.Name) != null)
                {
                    // Empty or missing attributes leave the property at its default value instead
                    // of failing conversion.
                    if (!string.IsNullOrEmpty(xele.Attribute(propInfo.Name).Value))
                    {
                        // Matching uses the short type name. Only the six names below are handled,
                        // and any other type, including a Nullable`1 property, keeps its default.
                        string propertyType = propInfo.PropertyType.Name.ToString();

                        if (propertyType.Equals("Decimal"))
                        {
                            // Uses the current culture's number format, so a value such as "1,5"
                            // may parse differently on different machines.
                            reportData.GetType().GetProperty(propInfo.Name).SetValue(reportData, Convert.ToDecimal(xele.Attribute(propInfo.Name).Value));
                        }
                        else if (propertyType.Equals("Int32"))
                        {
                            reportData.GetType().GetProperty(propInfo.Name).SetValue(reportData, Convert.ToInt32(xele.Attribute(propInfo.Name).Value));
                        }
                        else if (propertyType.Equals("CommonMstData"))
                        {

                            // Master-type properties are resolved by name through ListHelper, so
                            // the attribute must hold the master's name, not its id.
                            reportData.GetType().GetProperty(propInfo.Name).SetValue(reportData, lh.GetCommonMstDataByMstName(xele.Attribute(propInfo.Name).Value));
                        }
                        else if (propertyType.Equals("PartyMstData"))
                        {

                            reportData.GetType().GetProperty(propInfo.Name).SetValue(reportData, lh.GetPartyMstDataByPartyName(xele.Attribute(propInfo.Name).Value));
                        }
                        else if (propertyType.Equals("ItemMstData"))
                        {

                            reportData.GetType().GetProperty(propInfo.Name).SetValue(reportData, lh.GetItemMstDataByItemName(xele.Attribute(propInfo.Name).Value));
                        }
                        else if (propertyType.Equals("String"))
                        {
                            // Strings are copied as they are, with no trimming.
                            reportData.GetType().GetProperty(propInfo.Name).SetValue(reportData, xele.Attribute(propInfo.Name).Value);
                        }


                    }
                }
            }
            return reportData;
        }
    }

}
