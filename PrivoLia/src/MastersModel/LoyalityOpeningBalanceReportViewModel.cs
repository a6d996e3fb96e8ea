using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.MastersModel
{
    /// <summary>
    /// Represents the view model for final Loyality Opening Balance vouchers.
    /// </summary>
    /// <remarks>This class is used to transfer data between the view and model layers,  specifically for
    /// managing and displaying information about Loyality Opening Balance reports.</remarks>
    public class LoyalityOpeningBalanceReportViewModel
    {
        public LoyalityOpeningPointsReportData _summaryData;
        public List<LoyalityOpeningPointsReportData> _reportDataSource;
        public List<LoyalityOpeningPointsReportData> _summaryDataSource;
        VoucherDataHelper voucherDataHelper;
        public List<PartyMstData> PartyList;
        public List<CommonMstData> BranchList;
        TalleTor.Helpers.ListHelper lh;
        TrailVersionHelper tvh;
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;
        public List<CommonMstData> ProductsListOnlyInventory;
        /// <summary>
        /// Represents a view model for managing and displaying final Loyality Opening Balance vouchers data.
        /// </summary>
        /// <remarks>This class provides methods and properties to retrieve, format, and manage Loyality
        /// Opening Balance vouchers data, including generating XML elements for report filtering, accessing Loyality
        /// Opening Balance report data, and summarizing Loyality Opening Balance voucher information.</remarks>
        public LoyalityOpeningBalanceReportViewModel()
        {
            lh = new TalleTor.Helpers.ListHelper();
            tvh = new TrailVersionHelper();
            _summaryData = new LoyalityOpeningPointsReportData();
            _reportDataSource = new List<LoyalityOpeningPointsReportData>();
            _summaryDataSource = new List<LoyalityOpeningPointsReportData>();
            // The summary list holds the same instance as _summaryData. SummaryData updates that
            // object in place, so the list reflects the changes without being rebuilt, and
            // replacing _summaryData would break this link.
            _summaryDataSource.Add(_summaryData);
            voucherDataHelper = new VoucherDataHelper();
            BranchList = new List<CommonMstData>();
            // The product list is loaded from the database during construction, so creating this
            // view model costs a query.
            ProductsListOnlyInventory = lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.Products, TalleTor.LandevelEnums.MasterType.Item);
        }

        /// <summary>
        /// Builds a new list on each call from the current BranchList. BranchList starts empty, so
        /// the result is only "All" until branches are assigned.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            List<ReportSelectionCommonMstData> branchComboList = new List<ReportSelectionCommonMstData>();
            // The "All" entry uses Id 0 and always comes first. Real branch Ids must therefore not
            // be 0, or they cannot be told apart from it.
            branchComboList.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (CommonMstData item in BranchList)
            {
                ReportSelectionCommonMstData reportSelectionMstData = new ReportSelectionCommonMstData(item.Id, item.Name);
                 branchComboList.Add(reportSelectionMstData);
            }
            return branchComboList;
        }
        /// <summary>
        /// Constructs an XML element representing the report filter configuration.
        /// </summary>
        /// <param name="menuItemId">The ID of the menu item associated with the report.</param>
        /// <param name="fromDate">The start date of the reporting period, represented as a string.</param>
        /// <param name="toDate">The end date of the reporting period, represented as a string.</param>
        /// <returns>An <see cref="XElement"/> containing the report filter configuration, including the specified parameters and
        /// the current user ID.</returns>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            // The user Id is taken from the login session at the moment of the call, not passed
            // in. Dates go into the XML as the caller's strings without parsing, so their format
            // must match what the consumer expects.
            XElement ReportDataXEle = new XElement("ReportData",
                                new XElement("Options",
                                    new XAttribute("MenuItemId", menuItemId),
                                    new XAttribute("FromDate", fromDate),
                                    new XAttribute("ToDate", toDate),
                                    new XAttribute("UserId", TalleTor.Constants.LoginUserSession._userId)));
            return ReportDataXEle;
        }
        /// <summary>
        /// Generates an XML element representing pending voucher data for a specified date range and pending type.
        /// </summary>
        /// <param name="fromDate">The start date of the range, represented as a string.</param>
        /// <param name="toDate">The end date of the range, represented as a string.</param>
        /// <param name="pendingTypeId">An integer representing the type of pending voucher.</param>
        /// <returns>An <see cref="XElement"/> containing the filtered voucher data based on the specified parameters.</returns>
        public XElement GetPendingReportFilterXElement(string fromDate, string toDate, int pendingTypeId)
        {
            XElement ReportDataXEle = new XElement("VoucherData",
                                    new XElement("PendingVouchersData",
                                        new XAttribute("FromDate", fromDate),
                                        new XAttribute("ToDate", toDate),
                                        new XAttribute("PendingTypeId", pendingTypeId),
                                        new XAttribute("UserId", TalleTor.Constants.LoginUserSession._userId)));
            return ReportDataXEle;
        }
        /// <summary>
        /// Calculates and updates the summary data for the specified list and XML elements.
        /// </summary>
        /// <remarks>This method processes the input XML elements to calculate totals or other derived
        /// values  and updates the summary data accordingly. The <paramref name="bodyXEle"/> is used to  extract
        /// attributes and perform aggregations, while the <paramref name="formulaXEle"/>  is used to apply additional
        /// formulas for summary calculations.</remarks>
        /// <param name="list">A list of <see cref="LoyalityOpeningPointsReportData"/> objects containing the data to be summarized.</param>
        /// <param name="bodyXEle">An <see cref="XElement"/> representing the XML structure of the report body, including aggregation
        /// instructions.</param>
        /// <param name="formulaXEle">An <see cref="XElement"/> representing the XML structure of the formula definitions used for
        /// calculating summary values.</param>
        public void SummaryData(List<LoyalityOpeningPointsReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                // The column definitions are read two levels below the body element, that is, from
                // the grandchildren of bodyXEle. Attributes on the direct children are ignored.
                foreach (XElement xEle in bodyXEle.Elements().Elements())
                {
                    if (xEle.Attribute("Total") != null)
                    {
                        // Total must be an integer string. A value such as "true" makes
                        // Convert.ToInt32 throw, and only exactly 1 marks a column for totalling.
                        int isTotal = Convert.ToInt32(xEle.Attribute("Total").Value);
                        if (isTotal == 1)
                        {
                            if (xEle.Attribute("Binding") != null)
                            {
                                string propName = xEle.Attribute("Binding").Value;
                                // Bindings that name no property on the summary record are skipped
                                // silently. A misspelt Binding therefore leaves that total
                                // unchanged rather than failing.
                                if (_summaryData.GetType().GetProperty(propName) != null)
                                {
                                    // Every row must expose the same property, and its value must
                                    // convert to decimal. A null value converts to zero, and a
                                    // non-numeric value throws. An empty list sets the total to
                                    // zero.
                                    _summaryData.GetType().GetProperty(propName).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(propName).GetValue(x, null))));
                                }
                            }
                        }
                    }

                }
            }

            // Formula-driven figures are applied after the flagged-column totals. Any formula that
            // overwrites a total therefore wins, and the formula pass runs even when bodyXEle is
            // null.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);//For dynamically update summary data as per summaryFormula in database
        }
        /// <summary>
        /// Generates an XML element representing report filter options based on the specified parameters.
        /// </summary>
        /// <param name="productId">The unique identifier of the product to filter the report by.</param>
        /// <param name="fromDate">The start date of the report range, represented as a string.</param>
        /// <param name="toDate">The end date of the report range, represented as a string.</param>
        /// <returns>An <see cref="XElement"/> containing the report filter options, including the specified product ID, date range,
        /// and user information.</returns>
        public XElement GetReportFilterXElement(long productId, string fromDate, string toDate)
        {
            // This overload differs from the menu-item one only by the parameter type, long versus
            // int. An int argument binds to the MenuItemId version, so a product Id held in an int
            // must be cast to long to reach this one.
            XElement ReportDataXEle = new XElement("ReportData",
                                new XElement("Options",
                                    new XAttribute("ProductId", productId),
                                    new XAttribute("FromDate", fromDate),
                                    new XAttribute("ToDate", toDate),
                                     new XAttribute("UserId", TalleTor.Constants.LoginUserSession._userId)));
            return ReportDataXEle;
        }
        /// <summary>
        /// Updates the summary data for the specified collection, applying the formulas defined in the provided XML
        /// element.
        /// </summary>
        /// <param name="list">A list of <see cref="LoyalityOpeningPointsReportData"/> objects to summarize.</param>
        /// <param name="formulaXEle">An <see cref="XElement"/> containing formula definitions used to process the summary data.</param>
        public void UpdateSummaryData(List<LoyalityOpeningPointsReportData> list, XElement formulaXEle)
        {
            // Only the formula-driven figures are recalculated here. Flagged-column totals keep
            // the values set by the last SummaryData call.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);//For dynamically update summary data as per summaryFormula in database
        }

        /// <summary>
        /// Generates a list of <see cref="LoyalityOpeningPointsReportData"/> objects from the provided XML data.
        /// </summary>
        /// <remarks>Each element in <paramref name="dataXEle"/> is processed sequentially.</remarks>
        /// <param name="dataXEle">The XML element containing the source data for the report. Each child element represents  a
        /// data entry to be processed.</param>
        /// <param name="formulaXEle">The XML element containing formulas or rules for processing specific attributes in the  data
        /// entries.</param>
        /// <returns>A list of <see cref="LoyalityOpeningPointsReportData"/> objects, where each object represents  a processed
        /// report data entry.</returns>
        public List<LoyalityOpeningPointsReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<LoyalityOpeningPointsReportData> list = new List<LoyalityOpeningPointsReportData>();
            int index = 0;
            // Each child element becomes one record, in document order. A null dataXEle throws.
            foreach (XElement xEle in dataXEle.Elements())
            {
                LoyalityOpeningPointsReportData LoyalityOpeningPointsReportData = GetReportDataXele(xEle);

                index++;

                list.Add(LoyalityOpeningPointsReportData);
            }
            return list;
        }

        private decimal GetRejectedNoofPacks(XElement xele)
        {
            decimal noofPacks = default;
            List<decimal> noofPacksList = new List<decimal>();
            if (xele != null && xele.HasElements)
            {
                foreach (XElement xEle in xele.Elements())
                {
                    // Both attributes must be present on every child row. A missing attribute
                    // throws NullReferenceException, and a SizeQtyRate of zero throws
                    // DivideByZeroException.
                    noofPacks = Math.Ceiling(Convert.ToDecimal(xEle.Attribute("RejectedQty").Value) / Convert.ToDecimal(xEle.Attribute("SizeQtyRate").Value));
                    noofPacksList.Add(noofPacks);
                }
            }
            // A descending sort followed by taking the first element yields the maximum. The list
            // is never null at this point, so only the count check below matters.
            noofPacksList = noofPacksList.OrderByDescending(x => x).ToList();
            if (noofPacksList != null && noofPacksList.Count > 0)
            {
                // Ceiling is applied per row, so the result is the largest rounded-up pack count
                // among the rows, not the rounded sum. With rows 7/3 and 4/2 the results are 3 and
                // 2, and 3 is returned. When there are no child rows the value stays at the
                // default of zero.
                noofPacks = noofPacksList[0];
            }

            return noofPacks;
        }
        /// <summary>
        /// Extracts report data from the specified XML element and populates a <see
        /// cref="LoyalityOpeningPointsReportData"/> instance.
        /// </summary>
        /// <remarks>The method supports various data types and sets attributes appropriately on the
        /// corresponding properties of  the <see cref="LoyalityOpeningPointsReportData"/> instance. Properties for
        /// which the  XML attributes are missing or empty remain unchanged.</remarks>
        /// <param name="xele">The XML element containing the attributes used to populate the report data.</param>
        /// <returns>A <see cref="LoyalityOpeningPointsReportData"/> instance populated with data extracted from the XML element.</returns>
        public LoyalityOpeningPointsReportData GetReportDataXele(XElement xele)
        {
            LoyalityOpeningPointsReportData pr = new LoyalityOpeningPointsReportData();
            System.Reflection.PropertyInfo[] properties = pr.GetType().GetProperties();
            List<object> valList = new List<object>();
            foreach (var prop in properties)
            {
                valList.Add(xele);
                // Attributes are matched to properties by exact, case-sensitive name. Missing or
                // empty attributes leave the property at its constructor default.
                if (xele.Attribute(prop.Name) != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(prop.Name).Value))
                    {
                        // Types are compared by their short name only, and any type not listed
                        // here is skipped. Nullable properties report the name "Nullable`1", so
                        // they are never filled.
                        string propertyType = prop.PropertyType.Name.ToString();

                        if (propertyType.Equals("Decimal"))
                        {
                            // Convert uses the invariant culture, the XML's number format.
                            pr.GetType().GetProperty(prop.Name).SetValue(pr, Convert.ToDecimal(xele.Attribute(prop.Name).Value, System.Globalization.CultureInfo.InvariantCulture), null);
                        }
                        else if (propertyType.Equals("Int32"))
                        {
                            pr.GetType().GetProperty(prop.Name).SetValue(pr, Convert.ToInt32(xele.Attribute(prop.Name).Value), null);
                        }
                        else if (propertyType.Equals("CommonMstData"))
                        {
                            // Master-data properties are resolved by looking up the name carried
                            // in the attribute, not an Id. A name that matches no master yields
                            // whatever the lookup returns.
                            pr.GetType().GetProperty(prop.Name).SetValue(pr, lh.GetCommonMstDataByMstName(xele.Attribute(prop.Name).Value), null);
                        }
                        else if (propertyType.Equals("PartyMstData"))
                        {
                            pr.GetType().GetProperty(prop.Name).SetValue(pr, lh.GetPartyMstDataByPartyName(xele.Attribute(prop.Name).Value), null);
                        }
                        else if (propertyType.Equals("ItemMstData"))
                        {
                            pr.GetType().GetProperty(prop.Name).SetValue(pr, lh.GetItemMstDataByItemName(xele.Attribute(prop.Name).Value), null);
                        }
                        else if (propertyType.Equals("String"))
                        {
                            pr.GetType().GetProperty(prop.Name).SetValue(pr, xele.Attribute(prop.Name).Value, null);
                        }
                    }
                }
            }
            return pr;
        }
    }
}
