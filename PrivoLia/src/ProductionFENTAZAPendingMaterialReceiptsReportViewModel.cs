/*
 * Builds the rows and totals for a report of pending production material receipts, and holds the
 * branch and product lists used by its selection controls. Filter elements carry the dates, the
 * user id and either a menu item, a product or a pending type. The returned XML goes through
 * GetReportDataList, which maps each row element onto a report data object by reflection, numbers
 * it and computes its rejected packs. UpdateBalances then writes a running pack balance.
 * SummaryData or UpdateSummaryData fill the shared _summaryData object, which is the only item in
 * _summaryDataSource.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using TalleTor;
using TalleTor.DataModel;

namespace PrivoLia
{
    public class ProductionFENTAZAPendingMaterialReceiptsReportViewModel
    {
        /// <summary>
        /// Same instance as the single item in _summaryDataSource; the summary methods change its
        /// properties in place, so assigning a new object here would leave the summary list showing
        /// the old one.
        /// </summary>
        public ProductionFENTAZAPendingMaterialReceiptsReportData _summaryData;
        public List<ProductionFENTAZAPendingMaterialReceiptsReportData> _reportDataSource;
        public List<ProductionFENTAZAPendingMaterialReceiptsReportData> _summaryDataSource;
        private VoucherDataHelper voucherDataHelper;
        public List<PartyMstData> PartyList;
        public List<CommonMstData> BranchList;
        private ListHelper lh;
        private TrailVersionHelper tvh = new TrailVersionHelper();
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;
        public List<CommonMstData> ProductsListOnlyInventory;

        public ProductionFENTAZAPendingMaterialReceiptsReportViewModel()
        {
            lh = new ListHelper();
            _summaryData = new ProductionFENTAZAPendingMaterialReceiptsReportData();
            _reportDataSource = new List<ProductionFENTAZAPendingMaterialReceiptsReportData>();
            _summaryDataSource = new List<ProductionFENTAZAPendingMaterialReceiptsReportData>();
            // Added once here so that later summary updates reach whatever is bound to
            // _summaryDataSource without rebuilding the list.
            _summaryDataSource.Add(_summaryData);
            voucherDataHelper = new VoucherDataHelper();
            BranchList = new List<CommonMstData>();
            // Loads the product list through ListHelper when the object is constructed, using the
            // stock items ledger master type.
            ProductsListOnlyInventory = lh.GetTop50MastersFromDataBase(MstTypeId.StockItemsLedger, MasterType.Ledger);
        }
        /// <summary>
        /// Puts an "All" entry with id 0 first, then one entry per branch in BranchList order.
        /// BranchList starts empty, so before it is filled the result holds only "All".
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            List<ReportSelectionCommonMstData> cbList = new List<ReportSelectionCommonMstData>();
            cbList.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (var item in BranchList)
            {
                ReportSelectionCommonMstData individualItem = new ReportSelectionCommonMstData(item.Id, item.Name);
                cbList.Add(individualItem);
            }
            return cbList;
        }
        /// <summary>
        /// Dates go in as strings without parsing, so their format is whatever the caller passes.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement root = new XElement("ReportData",
                new XElement("Options",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("FromDate", fromDate),
                    new XAttribute("ToDate", toDate),
                    new XAttribute("UserId", LoginUserSession._userId)
                ));
            return root;
        }

        /// <summary>
        /// Uses VoucherData/PendingVouchersData element names rather than the ReportData/Options
        /// layout of the other filter builders.
        /// </summary>
        public XElement GetPendingReportFilterXElement(string fromDate,string toDate, int pendingTypeId)
        {

            XElement root = new XElement("VoucherData",
                   new XElement("PendingVouchersData",
                   new XAttribute("FromDate", fromDate),
                   new XAttribute("ToDate", toDate),
              new XAttribute("PendingTypeId", pendingTypeId),
               new XAttribute("UserId", LoginUserSession._userId)));
            return root;
        }

        /// <summary>
        /// Walks the grandchildren of bodyXEle as column definitions. Each one with Total equal to
        /// 1 and a Binding that names a property of the data type has that property on _summaryData
        /// set to the sum over the list. A non-numeric Total throws in Convert.ToInt32. Bindings
        /// that match no property are skipped.
        /// </summary>
        public void SummaryData(List<ProductionFENTAZAPendingMaterialReceiptsReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                foreach (XElement xele in bodyXEle.Elements().Elements())
                {
                    if (xele.Attribute("Total") != null)
                    {
                        int calcTotal = Convert.ToInt32(xele.Attribute("Total").Value);
                        if (calcTotal == 1)
                        {
                            if (xele.Attribute("Binding") != null)
                            {
                                string Binding = xele.Attribute("Binding").Value;
                                var prop = _summaryData.GetType().GetProperty(Binding);
                                if (prop != null)
                                {
                                    _summaryData.GetType().GetProperty(Binding).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(Binding).GetValue(x, null))), null);
                                }
                            }
                        }
                    }
                }
            }
            // Runs even when bodyXEle is null, in which case only the formula step touches
            // _summaryData.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
        /// <summary>
        /// Writes into each row the cumulative received packs minus cumulative issued packs up to
        /// and including that row, so the result depends on list order. For example, rows (received
        /// 10, issued 0), (0, 4), (5, 3) get balances 10, 6 and 8. Rows are changed in place and
        /// the same list is returned.
        /// </summary>
        public List<ProductionFENTAZAPendingMaterialReceiptsReportData> UpdateBalances(List<ProductionFENTAZAPendingMaterialReceiptsReportData> list)
        {
            decimal inwards = 0;
            decimal Issued = 0;
            
            foreach (ProductionFENTAZAPendingMaterialReceiptsReportData data in list)
            {
                inwards += (data.ReceivedNoofPacks);
                Issued += (data.IssuedNoofPacks);
               
                decimal bala = inwards - Issued;
                data.BalanceNoofPacks = bala;

               
            }
            return list;
        }

        public XElement GetReportFilterXElement(long productId, string fromDate, string toDate)
        {
            XElement root = new XElement("ReportData",
                new XElement("Options",
                     new XAttribute("ProductId", productId),
                    new XAttribute("FromDate", fromDate),
                    new XAttribute("ToDate", toDate),
                    new XAttribute("UserId", LoginUserSession._userId)
                ));
            return root;
        }

        /// <summary>
        /// Fixed-column version of the totals. The balance equals total received minus total
        /// issued, which matches the last running balance that UpdateBalances gives for the same
        /// list (8 in its example).
        /// </summary>
        public void UpdateSummaryData(List<ProductionFENTAZAPendingMaterialReceiptsReportData> list, XElement formulaXEle)
        {
            _summaryData.ReceivedNoofPacks = list.Sum(x => x.ReceivedNoofPacks);
            _summaryData.ReceivedValue = list.Sum(x => x.ReceivedValue);
            _summaryData.IssuedNoofPacks = list.Sum(x => x.IssuedNoofPacks);
            _summaryData.IssuedValue = list.Sum(x => x.IssuedValue);
            _summaryData.BalanceNoofPacks = _summaryData.ReceivedNoofPacks - _summaryData.IssuedNoofPacks;
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
        /// <summary>
        /// Each direct child of dataXEle becomes one row. RNo is numbered from 1 in document order.
        /// </summary>
        public List<ProductionFENTAZAPendingMaterialReceiptsReportData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<ProductionFENTAZAPendingMaterialReceiptsReportData> dataList = new List<ProductionFENTAZAPendingMaterialReceiptsReportData>();
            int count = 0;
            foreach (XElement xele in dataXEle.Elements())
            {
                ProductionFENTAZAPendingMaterialReceiptsReportData data = GetReportDataXele(xele);
                // Set after the reflective mapping, so it replaces any RejectedNoofPacks value
                // read from the row's own attribute.
                data.RejectedNoofPacks = GetRejectedNoofPacks(xele);
                count++;
               
                data.RNo = count;
                dataList.Add(data);
            }

            return dataList;
        }

        /// <summary>
        /// For each child element of the row, divides RejectedQty by SizeQtyRate and rounds up to
        /// whole packs, then returns the largest result, or 0 when there are no children. For
        /// example, 25/10 gives 3 and 7/10 gives 1, so the result is 3. A SizeQtyRate of zero
        /// throws, and so does a missing attribute.
        /// </summary>
        private decimal GetRejectedNoofPacks(XElement xele)
        {
            decimal rejectedqty = 0;
            List<decimal> list = new List<decimal>();
            decimal result;

            if (xele != null && xele.HasElements)
            {
                foreach (XElement item in xele.Elements())
                {
                    // Convert.ToDecimal here uses the current culture, unlike the
                    // invariant-culture parse in GetReportDataXele.
                    result = Math.Ceiling(Convert.ToDecimal(item.Attribute("RejectedQty").Value) / Convert.ToDecimal(item.Attribute("SizeQtyRate").Value));
                    list.Add(result);
                }
            }
            // Sorting in descending order and taking the first element gives the maximum.
            list = list.OrderByDescending(x => x).ToList();
            decimal maxValue;
            if (list != null && list.Count > 0)
            { maxValue = list[0]; }

            else maxValue = rejectedqty;

            return maxValue;
        }

        /// <summary>
        /// For every public property of the data type, reads an attribute with the same name if it
        /// is present and non-empty, and converts it according to the property type's short name.
        /// Properties of any other type, and properties with no attribute, keep their default
        /// values.
        /// </summary>
        public ProductionFENTAZAPendingMaterialReceiptsReportData GetReportDataXele(XElement xele)
        {
            ProductionFENTAZAPendingMaterialReceiptsReportData reportData = new ProductionFENTAZAPendingMaterialReceiptsReportData();
            PropertyInfo[] properties = reportData.GetType().GetProperties();
            List<XElement> xelementList = new List<XElement>();
            foreach (PropertyInfo pi in properties)
            {
                xelementList.Add(xele);
                if (xele.Attribute(pi.Name) != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(pi.Name).Value))
                    {
                        string propType = pi.PropertyType.Name.ToString();
                        if (propType.Equals("Decimal"))
                        {
                            // Invariant culture means a value like "12.5" parses the same way
                            // whatever the machine locale is.
                            reportData.GetType().GetProperty(pi.Name).SetValue(reportData, Convert.ToDecimal(xele.Attribute(pi.Name).Value, System.Globalization.CultureInfo.InvariantCulture), null);
                        }
                        else if (propType.Equals("Int32"))
                        {
                            reportData.GetType().GetProperty(pi.Name).SetValue(reportData, Convert.ToInt32(xele.Attribute(pi.Name).Value), null);

                        }
                        else if (propType.Equals("CommonMstData"))
                        {
                            // Master-type properties are resolved by name lookup through
                            // ListHelper, not by id, so the attribute must hold the master's name.
                            reportData.GetType().GetProperty(pi.Name).SetValue(reportData, lh.GetCommonMstDataByMstName(xele.Attribute(pi.Name).Value), null);
                        }
                        else if (propType.Equals("PartyMstData"))
                        {
                            reportData.GetType().GetProperty(pi.Name).SetValue(reportData, lh.GetPartyMstDataByPartyName(xele.Attribute(pi.Name).Value), null);
                        }
                        else if (propType.Equals("ItemMstData"))
                        {
                            reportData.GetType().GetProperty(pi.Name).SetValue(reportData, lh.GetItemMstDataByItemName(xele.Attribute(pi.Name).Value), null);
                        }
                        else if (propType.Equals("String"))
                        {
                            // Strings are assigned as they are, with no trimming.
                            reportData.GetType().GetProperty(pi.Name).SetValue(reportData, xele.Attribute(pi.Name).Value, null);
                        }
                    }
                }
            }
            return reportData;
        }

    }
}
