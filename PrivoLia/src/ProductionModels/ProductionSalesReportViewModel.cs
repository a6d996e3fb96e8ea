/*
 * Prepares production and sales report data. It builds the XML filter elements that go to the
 * report stored procedures, and it post-processes the returned row lists in memory. Stock-ledger
 * methods work out opening, purchase, sales and closing quantities, values and rates per product.
 * The explosion methods split finished-goods rows into raw-material ingredient rows using item
 * masters, and they price those ingredients through database rate lookups. Cost-sheet methods
 * pivot bill-of-material rows into fixed RM and PM columns and apply tax rates. The shared
 * _summaryData object carries the selected price lists, tax class and from date into the
 * calculations, and it also holds per-slot rates and totals that one method writes and a later one
 * reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor;
using TalleTor.Helpers;
using TalleTor.Constants;
using System.Windows.Data;
using System.ComponentModel;
using TalleTor.DataModel;


namespace PrivoLia.ProductionModels
{
    /// <summary>
    /// Holds report selections and a single summary row, and turns raw report rows into computed
    /// rows. Many methods change the rows they are given in place and return the same list. Others
    /// build and return new lists.
    /// </summary>
    public class ProductionSalesReportViewModel
    {

        /// <summary>
        /// This is both the totals row and the holder of user selections: PriceListList,
        /// PMPriceListList, TaxClassList, FromDate, MFG, and the RM, PM and MBCost slots. The
        /// filter builders and the rate lookups read PriceListList.Id from it, so a price list must
        /// be assigned before they run.
        /// </summary>
        public ProductionSalesReportData _summaryData;
        public List<ProductionSalesReportData> _reportDataSource;
        /// <summary>
        /// After construction this contains exactly one element, the same object as _summaryData. A
        /// view bound to this list therefore shows whatever the methods write into _summaryData.
        /// </summary>
        public List<ProductionSalesReportData> _summaryDataSource;
        VoucherDataHelper voucherDataHelper;
        public List<PartyMstData> PartyList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxPartyList;
        /// <summary>
        /// Shared helper for the master-data lookups by name or id and for the formula-based
        /// summary step in SummaryData.
        /// </summary>
        ListHelper lh = new ListHelper();
        TrailVersionHelper tvh = new TrailVersionHelper();
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;
        public List<CommonMstData> PriceListList;

        public List<CommonMstData> TaxClassList;
        /// <summary>
        /// Source list for GetComboCheckBoxProductGroupsList. It must be assigned before that
        /// method is called.
        /// </summary>
        public List<CommonMstData> ProductGroupsList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxPGroupsList;
        /// <summary>
        /// Wires the summary row into its one-item source list. If _summaryData is later replaced
        /// with a new object, the list keeps pointing at the old one.
        /// </summary>
        public ProductionSalesReportViewModel()
        {

            _summaryData = new ProductionSalesReportData();
            _reportDataSource = new List<ProductionSalesReportData>();
            _summaryDataSource = new List<ProductionSalesReportData>();
            // This adds the same instance, not a copy. Later writes to _summaryData's properties
            // are visible through _summaryDataSource.
            _summaryDataSource.Add(_summaryData);
                   voucherDataHelper = new VoucherDataHelper();
           
        }
        /// <summary>
        /// Projects each product group into a checkbox-combo entry carrying only its Id and Name,
        /// keeping the order of ProductGroupsList. An empty ProductGroupsList yields an empty list.
        /// A null one makes the foreach throw.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxProductGroupsList()
        {
            List<ReportSelectionCommonMstData> returnList = new List<ReportSelectionCommonMstData>();
            foreach (var item in this.ProductGroupsList)
            {
                ReportSelectionCommonMstData temp = new ReportSelectionCommonMstData(item.Id, item.Name);
                returnList.Add(temp);
            }
            return returnList;
        }
        /// <summary>
        /// Builds a ReportData root with a single Options child whose attributes carry the menu
        /// item, the date range passed through as given, both price list ids and the logged-in user
        /// id. A null PriceListList or PMPriceListList on _summaryData makes this throw.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement reportDataXEle = new XElement("ReportData");
            XElement optionsXEle = new XElement("Options",
                                     new XAttribute("MenuItemId", menuItemId),
                                     new XAttribute("FromDate", fromDate),
                                     new XAttribute("ToDate", toDate),
                                     new XAttribute("PriceListId", this._summaryData.PriceListList.Id),
                                     new XAttribute("PMPriceListId", this._summaryData.PMPriceListList.Id),
                                     new XAttribute("UserId", LoginUserSession._userId));
            reportDataXEle.Add(optionsXEle);

            return reportDataXEle;
        }

        /// <summary>
        /// Service-report variant. It takes only one date and puts the caller's groupId into the
        /// ProductId attribute. It reads the sales price list but not the PM price list.
        /// </summary>
        public XElement GetServiceReportFilterXElement(string fromDate,Int64 groupId)
        {
            XElement reportDataXEle = new XElement("ReportData");
            XElement optionsXEle = new XElement("Options",
                                     new XAttribute("Date", fromDate),
                                     new XAttribute("PriceListId", this._summaryData.PriceListList.Id),
                                     new XAttribute("ProductId", groupId),
                                     new XAttribute("UserId", LoginUserSession._userId));
            reportDataXEle.Add(optionsXEle);

            return reportDataXEle;
        }

        /// <summary>
        /// Minimal filter for the bill-of-material report: only the group id and the session user
        /// id. It does not read _summaryData, so it works before any price list is chosen.
        /// </summary>
        public XElement GetBOMReportFilterXElement(Int64 groupId)
        {
            XElement reportDataXEle = new XElement("ReportData");
            XElement optionsXEle = new XElement("Options",
                                     new XAttribute("GroupId", groupId),
                                     new XAttribute("UserId", LoginUserSession._userId));
            reportDataXEle.Add(optionsXEle);

            return reportDataXEle;
        }

        /// <summary>
        /// Same shape as GetReportFilterXElement with three arguments. The only difference is that
        /// the menu item id goes into an attribute named OpenMenuItemId instead of MenuItemId.
        /// </summary>
        public XElement GetReportFilterXElementForOpen(int menuItemId, string fromDate, string toDate)
        {
            XElement reportDataXEle = new XElement("ReportData");
            XElement optionsXEle = new XElement("Options",
                                     new XAttribute("OpenMenuItemId", menuItemId),
                                     new XAttribute("FromDate", fromDate),
                                     new XAttribute("ToDate", toDate),
                                     new XAttribute("PriceListId", this._summaryData.PriceListList.Id),
                                     new XAttribute("PMPriceListId", this._summaryData.PMPriceListList.Id),
                                     new XAttribute("UserId", LoginUserSession._userId));
            reportDataXEle.Add(optionsXEle);

            return reportDataXEle;
        }
        /// <summary>
        /// This overload puts the two menu item ids into two repeated MenuItemData child elements,
        /// opening first and purchase second, instead of into Options attributes. It reads no price
        /// list.
        /// </summary>
        public XElement GetReportFilterXElement(int openMenuItemId, int purMenuItemId, string fromDate, string toDate)
        {
            XElement reportDataXEle = new XElement("ReportData");
            XElement optionsXEle = new XElement("Options",
                                     new XAttribute("FromDate", fromDate),
                                     new XAttribute("ToDate", toDate),
                                     new XAttribute("UserId", LoginUserSession._userId));
            reportDataXEle.Add(optionsXEle);
            // Both children use the same element and attribute names, so a reader can tell them
            // apart only by their position under ReportData.
            reportDataXEle.Add(new XElement("MenuItemData", new XAttribute("MenuItemId", openMenuItemId)));
            reportDataXEle.Add(new XElement("MenuItemData", new XAttribute("MenuItemId", purMenuItemId)));
            return reportDataXEle;
        }

        /// <summary>
        /// FG-costing variant. Both menu ids are attributes on the one Options element,
        /// OpenMenuItemId and MenuItemId, together with the date range and both price list ids.
        /// </summary>
        public XElement GetReportFilterXElementForFGCosting(int openMenuItemId, int purMenuItemId, string fromDate, string toDate)
        {
            XElement reportDataXEle = new XElement("ReportData");
            XElement optionsXEle = new XElement("Options",
                                     new XAttribute("OpenMenuItemId", openMenuItemId),
                                     new XAttribute("MenuItemId", purMenuItemId),
                                     new XAttribute("FromDate", fromDate),
                                     new XAttribute("ToDate", toDate),
                                     new XAttribute("PriceListId", this._summaryData.PriceListList.Id),
                                     new XAttribute("PMPriceListId", this._summaryData.PMPriceListList.Id),
                                     new XAttribute("UserId", LoginUserSession._userId));//add this attribute to Print Sales Register Report for Particular User logged in 
            reportDataXEle.Add(optionsXEle);

            return reportDataXEle;
        }
        /// <summary>
        /// Fills summary totals. Each column element in bodyXEle marked Total="1" with a Binding
        /// that names a property of _summaryData gets that property set to the sum of the same
        /// property over all rows. For example, Binding="Qty" with rows holding 2 and 3 sets
        /// _summaryData.Qty to 5. The formula-driven summary from the helper then runs whether or
        /// not bodyXEle was null.
        /// </summary>
        public void SummaryData(List<ProductionSalesReportData> list,
                                        XElement bodyXEle,
                                        XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                // Only grandchildren of bodyXEle are visited, such as column entries under a
                // columns element. Elements nested deeper are not summed.
                foreach (var item in bodyXEle.Elements().Elements())
                {
                    if (item.Attribute("Total") != null)
                    {
                        // Convert.ToInt32 throws on a non-numeric Total value, which stops the
                        // whole summary.
                        int total = Convert.ToInt32(item.Attribute("Total").Value);
                        if (total == 1)
                        {
                            if (item.Attribute("Binding") != null)
                            {
                                
                                string bindingName = item.Attribute("Binding").Value;
                                // The property is looked up on the summary object's type. Inside
                                // the Sum each row's own runtime type is queried for the same
                                // name, so every row must expose that property.
                                System.Reflection.PropertyInfo prop = this._summaryData.GetType().GetProperty(bindingName);
                                if (prop != null)
                                {

                                    // Convert.ToDecimal turns a null property value into 0. The
                                    // summed decimal is passed to SetValue, so the target property
                                    // must accept a decimal or SetValue throws.
                                    _summaryData.GetType().GetProperty(bindingName).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(bindingName).GetValue(x, null))), null);
                                }
                            }
                        }
                    }

                }
            }
            // This runs after the column totals are filled, so formulas evaluated by the helper
            // can see the freshly summed values on _summaryData.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }
        /// <summary>
        /// Filter for pending vouchers. The root is VoucherData rather than ReportData, and the
        /// pending type and user id sit as attributes on the single PendingVouchersData element.
        /// </summary>
        public XElement GetPendingReportFilterXElement
          (string fromDate, string toDate, int pendingTypeId)
        {
            XElement reportDataXEle = new XElement("VoucherData");

            XElement optionsXEle = new XElement("PendingVouchersData",
                                        new XAttribute("FromDate", fromDate),
                                        new XAttribute("ToDate", toDate),
                                        new XAttribute("PendingTypeId", pendingTypeId),
                                        new XAttribute("UserId", LoginUserSession._userId));

            reportDataXEle.Add(optionsXEle);

            return reportDataXEle;
        }

        /// <summary>
        /// Production variant of the pending filter. The pending type moves into its own
        /// PendingTypeData child, and no user id is sent.
        /// </summary>
        public XElement GetPendingReportFilterXElementForProduction
           (string fromDate, string toDate, int pendingTypeId)
        {
            XElement reportDataXEle = new XElement("VoucherData");

            XElement optionsXEle = new XElement("PendingVouchersData",
                                        new XAttribute("FromDate", fromDate),
                                        new XAttribute("ToDate", toDate));

            reportDataXEle.Add(optionsXEle);
            reportDataXEle.Add(new XElement("PendingTypeData", new XAttribute("PendingTypeId", pendingTypeId)));

            return reportDataXEle;
        }

        /// <summary>
        /// Replaces the numeric code in TransType with its display text, in place. "0" becomes
        /// empty, and "1" to "4" become the described ProductionTransType values. Any other string,
        /// including text already replaced, is left untouched, so calling this twice on a row has
        /// no further effect.
        /// </summary>
        public void GetTransType(ProductionSalesReportData data)
        {
            switch (data.TransType)
            {
                case "0":
                    data.TransType = string.Empty;
                    break;
                case "1":
                    data.TransType = LoginUserSession.GetEnumDescription(LandevelEnums.ProductionTransType.OpeningBalance);
                    break;
                case "2":
                    data.TransType = LoginUserSession.GetEnumDescription(LandevelEnums.ProductionTransType.Purchase);
                    break;
                case "3":
                    data.TransType = LoginUserSession.GetEnumDescription(LandevelEnums.ProductionTransType.PurchaseDisc);
                    break;
                case "4":
                    data.TransType = LoginUserSession.GetEnumDescription(LandevelEnums.ProductionTransType.SalesInvoice);
                    break;



            }



        }
        /// <summary>
        /// Same in-place code-to-text mapping for OrderType. "0" becomes empty, and "1" and "2"
        /// become the Product and Service descriptions. Other values are unchanged.
        /// </summary>
        public void GetOrderType(ProductionSalesReportData data)
        {
            switch (data.OrderType)
            {
                case "0":
                    data.OrderType = string.Empty;
                    break;
                case "1":
                    data.OrderType = LoginUserSession.GetEnumDescription(LandevelEnums.OrderType.Product);
                    break;
                case "2":
                    data.OrderType = LoginUserSession.GetEnumDescription(LandevelEnums.OrderType.Service);
                    break;
            }
        }

        /// <summary>
        /// Computes the full stock ledger for each product row in list. It derives the opening
        /// balance from opening purchases less opening discounts and opening sales, then adds
        /// period purchases net of discount. It then splits period sales by rate into scrap,
        /// finished-goods and combined buckets, and derives the closing balance. Rows are matched
        /// to the other lists by exact Product string equality. If any of the six lists is null,
        /// list is returned unchanged.
        /// </summary>
        public List<ProductionSalesReportData> GettingRemainingDataForRMandFG(List<ProductionSalesReportData> list, List<ProductionSalesReportData> purList, List<ProductionSalesReportData> salesList, List<ProductionSalesReportData> purOpenList, List<ProductionSalesReportData> salesOpenList, List<ProductionSalesReportData> discList)
        {
            decimal openqty, openrate, openvalue, totqty, salesrate;
            decimal sum;
            List<ProductionSalesReportData> tempopensalslist;
            List<decimal> temppotorate;
            List<ProductionSalesReportData> tempsallist;
            List<decimal> corsallist;
            decimal sq, sr, sv;
            string str;
            decimal rsq, rsr, rsv;
            string rs;
            decimal ssq, ssr, ssv;
            string ss;
            if (list != null && purList != null && salesList != null && purOpenList != null && salesOpenList != null && discList != null)
            {
                foreach (var data in list)
                {
                    // All locals are reset per product, so nothing carries over from the previous
                    // row.
                    openqty = 0;
                    openrate = 0;
                    openvalue = 0;
                    totqty = 0;
                    sum = 0;
                    salesrate = 0;

                    // Opening value is the summed net-of-credit value (NoMV) of opening purchases.
                    // Discount rows tagged "OpeningPurDisc" are subtracted from it.
                    sum = purOpenList.Where(x => x.Product.Equals(data.Product)).Sum(x => x.NoMV);
                    // data.Disc temporarily holds the opening discount here. It is overwritten
                    // further down with the period purchase discount, which is the value the
                    // flattened "3) Purchases Disc" row later shows.
                    data.Disc = discList.Where(x => x.TransType.Equals("OpeningPurDisc") && x.Product.Equals(data.Product)).Sum(x => x.Disc);
                    sum = sum - data.Disc;

                    openqty = purOpenList.Where(x => x.Product.Equals(data.Product)).Sum(x => x.Qty);
                    if (openqty != 0)
                        openrate = sum / openqty;

                    tempopensalslist = new List<ProductionSalesReportData>();
                    // Opening sales of this product are grouped by distinct Rate. Each group's
                    // quantity and gross are summed separately.
                    tempopensalslist = salesOpenList.Where(x => x.Product.Equals(data.Product)).ToList();

                    temppotorate = new List<decimal>();
                    temppotorate = tempopensalslist.Select(x => x.Rate).Distinct().ToList();

                    if (temppotorate != null && temppotorate.Count() > 0)
                    {
                        foreach (var rate in temppotorate)
                        {
                            sq = 0; sr = 0; sv = 0;
                            str = string.Empty;
                            // For each rate the effective rate is recomputed as summed Gross
                            // divided by summed SalQty, so sv equals the group's gross up to
                            // decimal rounding. Example: rows qty 3 gross 30 and qty 2 gross 20 at
                            // rate 10 give sq 5, sr 10, sv 50.
                            sq = salesOpenList.Where(x => x.Product.Equals(data.Product) && x.Rate.Equals(rate)).Sum(x => x.SalQty);
                            // A rate group whose quantities sum to 0 contributes 0 value rather
                            // than dividing by zero.
                            if (sq != 0)
                                sr = salesOpenList.Where(x => x.Product.Equals(data.Product) && x.Rate.Equals(rate)).Sum(x => x.Gross) / sq;
                            sv = sq * sr;
                            totqty += sq;
                            openvalue += sv;
                        }
                    }
                    else
                    {
                        // This branch is reached only when the product has no opening sales rows
                        // at all, so both sums here come out 0.
                        totqty = salesOpenList.Where(x => x.Product.Equals(data.Product)).Sum(x => x.SalQty);
                        if (totqty != 0)
                            salesrate = salesOpenList.Where(x => x.Product.Equals(data.Product)).Sum(x => x.Gross) / totqty;
                        openvalue = totqty * salesrate;
                    }

                    // Opening balance is opening purchases less opening sales, in both quantity
                    // and value. Example: 100 bought for 1000 with 50 discount gives 950. With 40
                    // sold worth 400, OpenQty is 60, OpenValue 550 and OpenRate about 9.1667.
                    data.OpenQty = openqty - totqty;
                    data.OpenValue = sum - openvalue;
                    // With a zero opening quantity OpenRate is not assigned and keeps whatever the
                    // row already held.
                    if (data.OpenQty != 0)
                        data.OpenRate = data.OpenValue / data.OpenQty;


                    data.PurValue = purList.Where(x => x.Product.Equals(data.Product)).Sum(x => x.NoMV);
                    // The PVDisc fields snapshot purchases before the discount is removed. They
                    // feed the "2) Purchases" row, while PurValue below becomes the discounted
                    // figure.
                    data.PVDiscValue = data.PurValue;
                    data.PurQty = purList.Where(x => x.Product.Equals(data.Product)).Sum(x => x.Qty);
                    data.PVDiscQty = data.PurQty;
                    if (data.PVDiscQty != 0)
                        data.PVDiscRate = data.PVDiscValue / data.PVDiscQty;

                       // Only discount rows tagged "PurchaseDisc" count here. Opening discounts
                       // were already taken out of the opening value.
                       data.Disc = discList.Where(x => x.TransType.Equals("PurchaseDisc") && x.Product.Equals(data.Product)).Sum(x => x.Disc);
                    data.PurValue = data.PurValue-data.Disc;
                    if (data.PurQty != 0)
                        data.PurRate = data.PurValue / data.PurQty;

                   

                    // Total available equals the opening balance plus net period purchases.
                    // TotRate is their weighted average and is left unset when the total quantity
                    // is 0.
                    data.TotQty = data.OpenQty + data.PurQty;
                    data.TotValue = data.OpenValue + data.PurValue;
                    if (data.TotQty != 0)
                        data.TotRate = data.TotValue / data.TotQty;

                    tempsallist = new List<ProductionSalesReportData>();
                    // Period sales are grouped by distinct Rate, as the opening sales were.
                    tempsallist = salesList.Where(x => x.Product.Equals(data.Product)).ToList();

                    corsallist = new List<decimal>();
                    corsallist = tempsallist.Select(x => x.Rate).Distinct().ToList();

                    if (corsallist != null && corsallist.Count() > 0)
                    {
                        foreach (var rate in corsallist)
                        {
                            ssq = 0; ssr = 0; ssv = 0;
                            ss = string.Empty;
                            // Within each rate, scrap-related sales (IsScrapReleated true) are
                            // summed apart from finished-goods sales (false). A rate with no scrap
                            // rows still appends "0,0,0" to the scrap list.
                            ssq = salesList.Where(x => x.Product.Equals(data.Product) && x.Rate.Equals(rate) && x.IsScrapReleated.Equals(true)).Sum(x => x.SalQty);
                            if (ssq != 0)
                                ssr = salesList.Where(x => x.Product.Equals(data.Product) && x.Rate.Equals(rate) && x.IsScrapReleated.Equals(true)).Sum(x => x.Gross) / ssq;
                            ssv = ssq * ssr;
                            // Each entry is stored as "qty,rate,value" text. GettingRemainingData
                            // with one argument later splits it on commas to emit one row per
                            // rate.
                            ss = ssq.ToString() + "," + ssr.ToString() + "," + ssv.ToString();
                            data.RateSalesListScrap.Add(ss);
                            // Sales totals are added onto what the row already holds, so the row
                            // is expected to arrive with zero sales fields.
                            data.SalQtyScrap = data.SalQtyScrap + ssq;
                            data.SalValueScrap = data.SalValueScrap + ssv;
                            rsq = 0; rsr = 0; rsv = 0;
                            rs = string.Empty;
                            rsq = salesList.Where(x => x.Product.Equals(data.Product) && x.Rate.Equals(rate) && x.IsScrapReleated.Equals(false)).Sum(x => x.SalQty);
                            if (rsq != 0)
                                rsr = salesList.Where(x => x.Product.Equals(data.Product) && x.Rate.Equals(rate) && x.IsScrapReleated.Equals(false)).Sum(x => x.Gross) / rsq;
                            rsv = rsq * rsr;
                            rs = rsq.ToString() + "," + rsr.ToString() + "," + rsv.ToString();
                            data.RateSalesListFG.Add(rs);
                            data.SalQtyFG = data.SalQtyFG + rsq;
                            data.SalValueFG = data.SalValueFG + rsv;
                            sq = 0; sr = 0; sv = 0;
                            str = string.Empty;
                            // The combined bucket ignores the scrap flag. Because all three
                            // buckets append one entry per distinct rate, RateSalesList,
                            // RateSalesListFG and RateSalesListScrap end up with equal entry
                            // counts.
                            sq = salesList.Where(x => x.Product.Equals(data.Product) && x.Rate.Equals(rate)).Sum(x => x.SalQty);
                            if (sq != 0)
                                sr = salesList.Where(x => x.Product.Equals(data.Product) && x.Rate.Equals(rate)).Sum(x => x.Gross) / sq;
                            sv = sq * sr;
                            str = sq.ToString() + "," + sr.ToString() + "," + sv.ToString();
                            data.RateSalesList.Add(str);
                            data.SalQty = data.SalQty + sq;
                            data.SalValue = data.SalValue + sv;
                        }
                    }
                    else
                    {

                        // Reached only when the product has no period sales rows, so every sum in
                        // this branch is 0 and the sales fields come out zero.
                        data.SalQtyFG = salesList.Where(x => x.Product.Equals(data.Product) && x.IsScrapReleated.Equals(false)).Sum(x => x.SalQty);
                        if (data.SalQtyFG != 0)
                            data.SalRateFG = salesList.Where(x => x.Product.Equals(data.Product)).Sum(x => x.Gross) / data.SalQtyFG;

                        data.SalValueFG = data.SalQtyFG * data.SalRateFG;

                        data.SalQtyScrap = salesList.Where(x => x.Product.Equals(data.Product) && x.IsScrapReleated.Equals(true)).Sum(x => x.SalQty);
                        if (data.SalQtyScrap != 0)
                            data.SalRateScrap = salesList.Where(x => x.Product.Equals(data.Product)).Sum(x => x.Gross) / data.SalQtyScrap;

                        data.SalValueScrap = data.SalQtyScrap * data.SalRateScrap;

                        data.SalQty = salesList.Where(x => x.Product.Equals(data.Product)).Sum(x => x.SalQty);
                        if (data.SalQty != 0)
                            data.SalRate = salesList.Where(x => x.Product.Equals(data.Product)).Sum(x => x.Gross) / data.SalQty;

                        data.SalValue = data.SalQty * data.SalRate;
                    }
                    // Closing balance is total available less all sales, scrap and finished goods
                    // together. Continuing the example with 50 purchased net at 500 and 30 sold
                    // for 330: TotQty 110, TotValue 1050, CloBalQty 80, CloBalValue 720,
                    // CloBalRate 9.
                    data.CloBalQty = data.TotQty - data.SalQty;
                    data.CloBalValue = data.TotValue - data.SalValue;
                    if (data.CloBalQty != 0)
                        data.CloBalRate = data.CloBalValue / data.CloBalQty;


                }
            }

            return list;
        }

        /// <summary>
        /// Overload that keeps only products used as non-master-batch raw materials in newBomList
        /// and adds their period sales, bucketed by rate. The returned list holds the same row
        /// objects as list, changed in place, not copies. newBomList must be non-null. If list or
        /// salesList is null, an empty list is returned.
        /// </summary>
        public List<ProductionSalesReportData> GettingRemainingDataForRMandFG(List<ProductionSalesReportData> list, List<ProductionSalesReportData> salesList, List<ProductionSalesReportData> newBomList)
        {
            List<ProductionSalesReportData> returnList = new List<ProductionSalesReportData>();
            List<ProductionSalesReportData> templist, tempList2;
            List<decimal> corsallist;
            decimal sq, sr, sv;
            string str;
            if (list != null && salesList != null)
            {
                // Bill-of-material entries with IsMasterBatch 0 decide which products are kept. If
                // there are none, nothing is returned.
                templist = newBomList.Where(x => x.IsMasterBatch.Equals(0)).ToList();
                if (templist != null && templist.Count() > 0)
                {
                    foreach (var data in list)
                    {
                          
                            // A product is kept only when at least one BOM entry names it as
                            // RawMaterial. Other rows are left out of the result.
                            if (templist.Where(x => x.RawMaterial.Equals(data.Product)).Count() > 0)
                            {
                                tempList2 = new List<ProductionSalesReportData>();
                                tempList2 = salesList.Where(x => x.Product.Equals(data.Product)).ToList();
                                corsallist = new List<decimal>();
                                corsallist = tempList2.Select(x => x.Rate).Distinct().ToList();
                                if (corsallist != null && corsallist.Count() > 0)
                                {
                                    foreach (var rate in corsallist)
                                    {
                                        sq = 0; sr = 0; sv = 0;
                                        str = string.Empty;
                                        // Same per-rate grouping as in the six-list overload: the
                                        // quantity is summed, the rate is recomputed as gross over
                                        // quantity, and a "qty,rate,value" entry is appended while
                                        // the totals accumulate on the row.
                                        sq = salesList.Where(x => x.Product.Equals(data.Product) && x.Rate.Equals(rate)).Sum(x => x.SalQty);
                                        if (sq != 0)
                                            sr = salesList.Where(x => x.Product.Equals(data.Product) && x.Rate.Equals(rate)).Sum(x => x.Gross) / sq;
                                        sv = sq * sr;
                                        str = sq.ToString() + "," + sr.ToString() + "," + sv.ToString();
                                        data.RateSalesList.Add(str);
                                        data.SalQty = data.SalQty + sq;
                                        data.SalValue = data.SalValue + sv;
                                    }
                                }
                                else
                                {

                                    // Reached only when the product has no sales rows, so quantity
                                    // and value stay 0.
                                    data.SalQty = salesList.Where(x => x.Product.Equals(data.Product)).Sum(x => x.SalQty);
                                    if (data.SalQty != 0)
                                        data.SalRate = salesList.Where(x => x.Product.Equals(data.Product)).Sum(x => x.Gross) / data.SalQty;

                                    data.SalValue = data.SalQty * data.SalRate;
                                }
                                returnList.Add(data);

                            }
                        }
                }
            }
            
            return returnList;
        }
        /// <summary>
        /// Opening-balance-only version of the ledger. It runs the same opening purchase, opening
        /// discount and opening sales steps as the six-list overload and sets only OpenQty,
        /// OpenValue and OpenRate on each row in place. It returns list unchanged if any input list
        /// is null.
        /// </summary>
        public List<ProductionSalesReportData> GettingRemainingDataForRMandFGForOpening(List<ProductionSalesReportData> list,List<ProductionSalesReportData> purOpenList, List<ProductionSalesReportData> salesOpenList, List<ProductionSalesReportData> discList)
        {
            decimal openqty, openrate, openvalue,totqty, salesrate;
            decimal sum;
            List<ProductionSalesReportData> tempopensalslist;
            List<decimal> temppotorate;
            decimal sq, sr, sv;
            string str;
            if (list != null && purOpenList != null && salesOpenList != null && discList != null)
            {
                foreach (var data in list)
                {
                    openqty = 0;
                    openrate = 0;
                    openvalue = 0;
                    totqty = 0;
                    sum = 0;
                    salesrate = 0;

                    // Opening value is opening purchase NoMV less the "OpeningPurDisc" discount.
                    // data.Disc keeps that opening discount afterwards, since nothing overwrites
                    // it here.
                    sum = purOpenList.Where(x => x.Product.Equals(data.Product)).Sum(x => x.NoMV);
                    data.Disc = discList.Where(x => x.TransType.Equals("OpeningPurDisc") && x.Product.Equals(data.Product)).Sum(x => x.Disc);
                    sum = sum - data.Disc;
                    openqty = purOpenList.Where(x => x.Product.Equals(data.Product)).Sum(x => x.Qty);
                    if (openqty != 0)
                        openrate = sum / openqty;
                    tempopensalslist = new List<ProductionSalesReportData>();
                    tempopensalslist = salesOpenList.Where(x => x.Product.Equals(data.Product)).ToList();
                    temppotorate = new List<decimal>();
                    temppotorate = tempopensalslist.Select(x => x.Rate).Distinct().ToList();
                    // Opening sales are grouped by rate, and each group's gross-over-quantity rate
                    // times its quantity is added to the opening sales value.
                    if (temppotorate != null && temppotorate.Count() > 0)
                    {
                        foreach (var rate in temppotorate)
                        {
                            sq = 0; sr = 0; sv = 0;
                            str = string.Empty;
                            sq = salesOpenList.Where(x => x.Product.Equals(data.Product) && x.Rate.Equals(rate)).Sum(x => x.SalQty);
                            if (sq != 0)
                                sr = salesOpenList.Where(x => x.Product.Equals(data.Product) && x.Rate.Equals(rate)).Sum(x => x.Gross) / sq;
                            sv = sq * sr;
                            totqty += sq;
                            openvalue += sv;
                        }
                    }
                    else
                    {
                        totqty = salesOpenList.Where(x => x.Product.Equals(data.Product)).Sum(x => x.SalQty);
                        if (totqty != 0)
                            salesrate = salesOpenList.Where(x => x.Product.Equals(data.Product)).Sum(x => x.Gross) / totqty;
                        openvalue =  totqty* salesrate;
                    }

                    // Example: 200 units bought for 2000, no discount, 50 sold worth 600. This
                    // gives OpenQty 150, OpenValue 1400 and OpenRate about 9.3333.
                    data.OpenQty = openqty - totqty;
                    data.OpenValue = sum - openvalue;
                    if (data.OpenQty != 0)
                        data.OpenRate = data.OpenValue / data.OpenQty;

                                    }
            }

            return list;
        }
        /// <summary>
        /// Completes purchase rows in place. Each line gets its share of freight-type charges and
        /// service tax by its quantity within the voucher, then its landed cost, recoverable
        /// credits, net value (NoMV) and cost per unit.
        /// </summary>
        public List<ProductionSalesReportData> GettingRemainingDataForPurchase(List<ProductionSalesReportData> list)
        {
            decimal totqty;
            if (list != null)
            {
               
                foreach (var data in list)
                {
                    totqty = 0;
                    // Lines are grouped by VoucherNo. Every line of the same voucher number in the
                    // list, including this one, counts toward totqty.
                    totqty = list.Where(x => x.VoucherNo.Equals(data.VoucherNo)).Sum(x => x.Qty);
                    // With a non-positive voucher quantity the charges are left as they came.
                    if (totqty > 0)
                    {
                        // Each line's own TCCharges is scaled by Qty/totqty. This gives a
                        // proportional split when every line carries the whole voucher amount.
                        // Example: amount 100 on lines of qty 30 and 70 becomes 30 and 70.
                        data.TCCharges = (data.TCCharges / totqty) * data.Qty;
                        data.ServiceTax = (data.ServiceTax / totqty) * data.Qty;
                    }
                    // ServiceTax is added into Landed and also counted in Credits, so it cancels
                    // out of NoMV. NoMV ends up as Total plus charges less BED, EdCess, SHEdCess,
                    // VAT and CST.
                    data.Landed = data.Total + data.TCCharges + data.ServiceTax;
                    data.Credits = data.BED + data.EdCess + data.SHEdCess + data.VAT + data.CST + data.ServiceTax;
                    data.NoMV = data.Landed - data.Credits;
                    // CostPerKg is set only for positive quantities. Otherwise it keeps its prior
                    // value.
                    if (data.Qty > 0)
                        data.CostPerKg = data.NoMV / data.Qty;
                }
            }
            return list;
        }
        /// <summary>
        /// Cost-sheet version of the purchase completion. It starts from Net instead of Total,
        /// spreads both charges and deductions by quantity, and leaves ServiceTax and CST out of
        /// the credits.
        /// </summary>
        public List<ProductionSalesReportData> GettingRemainingDataForPurchaseForCostSheet(List<ProductionSalesReportData> list)
        {
            decimal totqty;
            if (list != null)
            {

                foreach (var data in list)
                {
                    totqty = 0;
                    totqty = list.Where(x => x.VoucherNo.Equals(data.VoucherNo)).Sum(x => x.Qty);
                    // Unlike the plain purchase version, the guards here test for non-zero, so a
                    // negative voucher quantity is still divided by.
                    if (totqty != 0)
                    {
                        data.TCCharges = (data.TCCharges / totqty) * data.Qty;
                        data.TCDeductions = (data.TCDeductions / totqty) * data.Qty;
                    }
                    // Example: Net 1000, charges share 50, deductions share 20, credits 120.
                    // Landed is 1030, NoMV 910, and at Qty 10 CostPerKg is 91.
                    data.Landed = data.Net + data.TCCharges - data.TCDeductions;
                    data.Credits = data.BED + data.EdCess + data.SHEdCess + data.VAT;
                    data.NoMV = data.Landed - data.Credits;
                    if (data.Qty != 0)
                        data.CostPerKg = data.NoMV / data.Qty;
                }
            }
            return list;
        }

        /// <summary>
        /// Explodes each sales row into one row per ingredient of the sold item, found by its
        /// SIProduct name. Each ingredient row carries its consumed quantity, its rate at the sale
        /// date and gross = rate × quantity. The new rows keep only the ingredient name, not the
        /// sold product or its date.
        /// </summary>
        public List<ProductionSalesReportData> GettingRemainingDataForSales(List<ProductionSalesReportData> list)
        {
            List<ProductionSalesReportData> returnList = new List<ProductionSalesReportData>();
            decimal totWt;
            ItemMstData tempData;
            ProductionSalesReportData tempItmData;
            
             if (list != null)
            {
                foreach (var data in list)
                {
                    totWt = 0;
                    tempData = new ItemMstData();
                    tempData = lh.GetItemMstDataByItemName(data.SIProduct);
                    // An item with no ingredients adds no rows, so its sale drops out of the
                    // result.
                    foreach (var temp in tempData.IngradientDataSource)
                    {
                        tempItmData = new ProductionSalesReportData();
                        // totWt is the sum of every ingredient's Percentage for the item. It is
                        // the same on every pass and is used only in the percentage branch.
                        totWt = tempData.IngradientDataSource.Sum(x => x.Percentage);
                        tempItmData.Product = temp.Ingradient.Name;
                        // Each ingredient is priced separately through the database at the sale's
                        // date. See GetRateOfRawMaterials for when this yields 0.
                        tempItmData.Rate = GetRateOfRawMaterials(temp.Ingradient.Id, data.Date);
                        // An explicit ingredient Qty wins. With a positive item Weight the
                        // multiply and divide by Weight cancel, so the result is ingredient Qty ×
                        // units sold. A non-positive Weight leaves SalQty at 0.
                        if (temp.Qty > 0)
                        {
                            if (tempData.Weight > 0)
                                tempItmData.SalQty = (temp.Qty * (data.Qty * tempData.Weight)) / tempData.Weight;
                        }
                        else
                        {
                            // Percentage branch: share of the item weight times units sold.
                            // Example: percentages 60 and 40 (totWt 100), Weight 2 and 10 sold
                            // give 60×2/100×10 = 12 and 8.
                            if (tempData.Weight > 0 && totWt > 0)
                                tempItmData.SalQty = temp.Percentage * tempData.Weight / totWt * (data.Qty * tempData.Weight) / tempData.Weight ;
                        }
                        tempItmData.Gross = tempItmData.Rate * tempItmData.SalQty;
                        returnList.Add(tempItmData);
                    }
                }

                        }
            return returnList;

        }

        /// <summary>
        /// Converts opening purchase rows into raw-material rows through the product's ingredient
        /// list, splitting each row's NoMV evenly across its ingredients. A row whose product has
        /// no master or no base-unit data is dropped. A row whose product has no ingredients passes
        /// through unchanged.
        /// </summary>
        public List<ProductionSalesReportData> GettingRemainingDataForOpenPurRMList(List<ProductionSalesReportData> list)
        {
            List<ProductionSalesReportData> returnList = new List<ProductionSalesReportData>();
            decimal totQty;
            CommonMstData tempData;
            MstBaseUnitData baseUnitData;
            List<ItemIngradientsData> ingrList;
            ProductionSalesReportData tempItmData;

            if (list != null)
            {
                foreach (var data in list)
                {
                    totQty = 0;
                    tempData = new CommonMstData();
                    // The product is looked up by name among product masters. A miss returns null,
                    // and the row is skipped entirely.
                    tempData = lh.GetMasterDataFromDataBaseUsingName(data.Product, Convert.ToInt32(LandevelEnums.MstTypeId.Product));
                    if (tempData != null)
                    {
                        baseUnitData = new MstBaseUnitData();
                        baseUnitData = (new MasterPropertiesHelper()).GetMstBaseUnitDataByGivenId(tempData.Id);
                        if (baseUnitData != null)
                        {
                            // For a base unit flagged IsNonInventory = 1, the id stored in
                            // IsSerialNoProduct is followed to another master. That master's unit
                            // data and ingredients are used instead. If it cannot be found, the
                            // row is dropped.
                            if (baseUnitData.IsNonInventory == 1)
                            {
                                tempData = lh.GetMasterDataFromDataBaseUsingMstId(baseUnitData.IsSerialNoProduct.ToString());
                                if (tempData != null)
                                    baseUnitData = (new MasterPropertiesHelper()).GetMstBaseUnitDataByGivenId(tempData.Id);
                                else
                                    baseUnitData = null;
                            }
                            if (baseUnitData != null)
                            {
                                ingrList = new List<ItemIngradientsData>();
                                ingrList = (new MasterPropertiesHelper()).GetMstIngradientsDataByGivenId(tempData.Id);
                                if (ingrList != null && ingrList.Count() > 0)
                                {
                                    foreach (var temp in ingrList)
                                    {
                                        tempItmData = new ProductionSalesReportData();
                                        totQty = ingrList.Sum(x => x.Percentage);
                                        tempItmData.Product = temp.Ingradient.Name;

                                        // Quantity rules are the same as in
                                        // GettingRemainingDataForSales: an explicit ingredient Qty
                                        // times units, else the percentage share of Weight times
                                        // units. The result is written to Qty here.
                                        if (temp.Qty > 0)
                                        {
                                            if (baseUnitData.Weight > 0)
                                                tempItmData.Qty = (temp.Qty * (data.Qty * baseUnitData.Weight)) / baseUnitData.Weight;
                                        }
                                        else
                                        {
                                            if (baseUnitData.Weight > 0 && totQty > 0)
                                                tempItmData.Qty = (temp.Percentage * baseUnitData.Weight / totQty) * (data.Qty * baseUnitData.Weight) / baseUnitData.Weight;
                                        }
                                        // Value is divided evenly by ingredient count, not by
                                        // quantity share. Example: NoMV 900 with 3 ingredients
                                        // gives 300 on each row whatever their quantities.
                                        tempItmData.NoMV = data.NoMV / Convert.ToDecimal(ingrList.Count());
                                        returnList.Add(tempItmData);
                                    }
                                }
                                else
                                {
                                    returnList.Add(data);
                                }


                            }
                        }
                    }
                }

            }
            return returnList;

        }
        /// <summary>
        /// Converts opening stock rows into raw-material rows the same way as the opening purchase
        /// version. Each resulting row is valued at the latest raw-material rate from
        /// GetTop1RateOfRawMaterials, with NoMV = Qty × Rate, instead of splitting the original
        /// value.
        /// </summary>
        public List<ProductionSalesReportData> GettingRemainingDataForOpenStockRMList(List<ProductionSalesReportData> list)
        {
            List<ProductionSalesReportData> returnList = new List<ProductionSalesReportData>();
            decimal totQty;
            CommonMstData tempData;
            MstBaseUnitData baseUnitData;
            List<ItemIngradientsData> ingrList;
            ProductionSalesReportData tempItmData;

            if (list != null)
            {
                foreach (var data in list)
                {
                    totQty = 0;
                    tempData = new CommonMstData();
                    tempData = lh.GetMasterDataFromDataBaseUsingName(data.Product, Convert.ToInt32(LandevelEnums.MstTypeId.Product));
                    if (tempData != null)
                    {
                        baseUnitData = new MstBaseUnitData();
                        baseUnitData = (new MasterPropertiesHelper()).GetMstBaseUnitDataByGivenId(tempData.Id);
                        if (baseUnitData != null)
                        {
                            if (baseUnitData.IsNonInventory == 1)
                            {
                                tempData = lh.GetMasterDataFromDataBaseUsingMstId(baseUnitData.IsSerialNoProduct.ToString());
                                if (tempData != null)
                                    baseUnitData = (new MasterPropertiesHelper()).GetMstBaseUnitDataByGivenId(tempData.Id);
                                else
                                    baseUnitData = null;
                            }
                            if (baseUnitData != null)
                            {
                                ingrList = new List<ItemIngradientsData>();
                                ingrList = (new MasterPropertiesHelper()).GetMstIngradientsDataByGivenId(tempData.Id);
                                if (ingrList != null && ingrList.Count() > 0)
                                {
                                    foreach (var temp in ingrList)
                                    {
                                        tempItmData = new ProductionSalesReportData();
                                        totQty = ingrList.Sum(x => x.Percentage);
                                        tempItmData.Product = temp.Ingradient.Name;
                                        // The rate does not depend on any date or price list
                                        // selection. See GetTop1RateOfRawMaterials.
                                        tempItmData.Rate = GetTop1RateOfRawMaterials(temp.Ingradient.Id);

                                        if (temp.Qty > 0)
                                        {
                                            if (baseUnitData.Weight > 0)
                                                tempItmData.Qty = (temp.Qty * (data.Qty * baseUnitData.Weight)) / baseUnitData.Weight;
                                        }
                                        else
                                        {
                                            if (baseUnitData.Weight > 0 && totQty > 0)
                                                tempItmData.Qty = (temp.Percentage * baseUnitData.Weight / totQty) * (data.Qty * baseUnitData.Weight) / baseUnitData.Weight;
                                        }
                                        // Example: ingredient quantity 12 at rate 45 gives NoMV
                                        // 540.
                                        tempItmData.NoMV = tempItmData.Qty * tempItmData.Rate;
                                        returnList.Add(tempItmData);
                                    }
                                }
                                else
                                {
                                    // With no ingredients, the row is repriced by its own product
                                    // name, not by the redirected master. Its NoMV becomes Qty ×
                                    // that rate, and the original row object is returned changed.
                                    tempData = lh.GetMasterDataFromDataBaseUsingName(data.Product, Convert.ToInt32(LandevelEnums.MstTypeId.Product));
                                    if (tempData != null)
                                    {
                                        // If the second lookup misses, data.Rate keeps its
                                        // incoming value and NoMV is computed from it.
                                        data.Rate = GetTop1RateOfRawMaterials(tempData.Id);
                                    }
                                    data.NoMV = data.Qty * data.Rate;
                                    returnList.Add(data);
                                }


                            }
                        }
                    }
                }

            }
            return returnList;

        }
        /// <summary>
        /// Cost-sheet version of the sales explosion. It resolves the sold product through the
        /// master and base-unit data, and follows the IsNonInventory redirect like the opening
        /// methods. It emits one priced row per ingredient, tagged with whether the sale went
        /// through that redirect.
        /// </summary>
        public List<ProductionSalesReportData> GettingRemainingDataForSalesForCostSheet(List<ProductionSalesReportData> list)
        {
            List<ProductionSalesReportData> returnList = new List<ProductionSalesReportData>();
            bool isScrap = false;
            decimal totWt;
            CommonMstData tempData;
            MstBaseUnitData baseUnitData;
            List<ItemIngradientsData> ingrList;
            ProductionSalesReportData tempItmData;

            if (list != null)
            {
                foreach (var data in list)
                {
                    // isScrap is reset for every sale, so only sales whose own product went
                    // through the redirect are tagged.
                    isScrap = false;
                    totWt = 0;
                    tempData = new CommonMstData();
                    tempData = lh.GetMasterDataFromDataBaseUsingName(data.SIProduct, Convert.ToInt32(LandevelEnums.MstTypeId.Product));
                    if (tempData != null)
                    {
                        baseUnitData = new MstBaseUnitData();
                        baseUnitData = (new MasterPropertiesHelper()).GetMstBaseUnitDataByGivenId(tempData.Id);
                        if (baseUnitData != null)
                        {
                            if (baseUnitData.IsNonInventory == 1)
                            {
                                // Reaching the redirect marks the exploded rows as scrap-related.
                                // The six-list GettingRemainingDataForRMandFG uses that flag to
                                // split sales into scrap and finished-goods buckets.
                                isScrap = true;
                                tempData = lh.GetMasterDataFromDataBaseUsingMstId(baseUnitData.IsSerialNoProduct.ToString());
                                if (tempData != null)
                                    baseUnitData = (new MasterPropertiesHelper()).GetMstBaseUnitDataByGivenId(tempData.Id);
                                else
                                    baseUnitData = null;
                            }
                            if (baseUnitData != null)
                            {
                                ingrList = new List<ItemIngradientsData>();
                                ingrList = (new MasterPropertiesHelper()).GetMstIngradientsDataByGivenId(tempData.Id);
                                // Sales whose resolved product has no ingredients add nothing
                                // here. This differs from the opening methods, which pass such
                                // rows through.
                                if (ingrList != null && ingrList.Count() > 0)
                                {
                                    foreach (var temp in ingrList)
                                    {
                                        tempItmData = new ProductionSalesReportData();
                                        tempItmData.IsScrapReleated = isScrap;
                                        totWt = ingrList.Sum(x => x.Percentage);
                                        tempItmData.Product = temp.Ingradient.Name;
                                        // Ingredients are priced at the sale date through
                                        // GetRateOfRawMaterialsForCostSheet.
                                        tempItmData.Rate = GetRateOfRawMaterialsForCostSheet(temp.Ingradient.Id, data.Date);
                                        if (temp.Qty > 0)
                                        {
                                            if (baseUnitData.Weight > 0)
                                                tempItmData.SalQty = (temp.Qty * (data.Qty * baseUnitData.Weight)) / baseUnitData.Weight;
                                        }
                                        else
                                        {
                                            if (baseUnitData.Weight > 0 && totWt > 0)
                                                tempItmData.SalQty = (temp.Percentage * baseUnitData.Weight / totWt) * (data.Qty * baseUnitData.Weight) / baseUnitData.Weight;
                                        }
                                        // Gross is the priced consumption, e.g. SalQty 12 at rate
                                        // 45 gives 540. This is the value later summed per rate as
                                        // sales value.
                                        tempItmData.Gross = tempItmData.Rate * tempItmData.SalQty;
                                        returnList.Add(tempItmData);
                                    }
                                }

                            }
                        }
                    }

                }

            }
            return returnList;

        }
        /// <summary>
        /// Asks the FG-costing stored procedure for one product's rate under the selected sales
        /// price list on a given date. A missing date, a product id of 0 or below, an empty result,
        /// or a result that does not parse as a decimal all give 0.
        /// </summary>
        public decimal GetRateOfRawMaterialsForCostSheet(long rawMatId, string date)
        {
            decimal rate = 0;
            if (!string.IsNullOrEmpty(date) && rawMatId > 0)
            {
                XElement reportDataXEle = new XElement("ReportData");
                
                XElement optionsXEle = new XElement("Options",
                                        new XAttribute("PriceListId", this._summaryData.PriceListList.Id),
                                        new XAttribute("Date", Convert.ToDateTime(date).ToString("yyyy-MM-dd")),
                                        new XAttribute("ProductId", rawMatId));
                reportDataXEle.Add(optionsXEle);

                string resultStr = new DataConnHelper().GetResultFromDataBase(LandevelEnums.SPName.SSP_ReportTypesDataFor_FG_Costing_0002.ToString(),
                                                                    reportDataXEle,
                                                                    Convert.ToString(LandevelEnums.TransType.CheckPrice39));

                if (!string.IsNullOrEmpty(resultStr))
                {
                    try
                    {
                        // The procedure returns its answer as text. Any conversion failure is
                        // swallowed and reported as rate 0.
                        rate = Convert.ToDecimal(resultStr);
                    }
                    catch
                    {
                        return rate;
                    }
                }
            }
            return rate;
        }

        /// <summary>
        /// Sends exactly the same request and handles the result the same way as
        /// GetRateOfRawMaterialsForCostSheet. It is the rate lookup used by the plain sales
        /// explosion.
        /// </summary>
        public decimal GetRateOfRawMaterials(long rawMatId, string date)
        {
            decimal rate = 0;
            if (!string.IsNullOrEmpty(date) && rawMatId > 0)
            {
                XElement reportDataXEle = new XElement("ReportData");

                XElement optionsXEle = new XElement("Options",
                                        new XAttribute("PriceListId", this._summaryData.PriceListList.Id),
                                        new XAttribute("Date", Convert.ToDateTime(date).ToString("yyyy-MM-dd")),
                                        new XAttribute("ProductId", rawMatId));
                reportDataXEle.Add(optionsXEle);

                string resultStr = new DataConnHelper().GetResultFromDataBase(LandevelEnums.SPName.SSP_ReportTypesDataFor_FG_Costing_0002.ToString(),
                                                                    reportDataXEle,
                                                                    Convert.ToString(LandevelEnums.TransType.CheckPrice39));

                if (!string.IsNullOrEmpty(resultStr))
                {
                    try
                    {
                        rate = Convert.ToDecimal(resultStr);
                    }
                    catch
                    {
                        return rate;
                    }
                }
            }
            return rate;
        }
        /// <summary>
        /// Master-batch rate lookup with the same request shape as the raw-material lookups. It
        /// checks only the date, so ids of 0 or below are still sent to the procedure.
        /// </summary>
        public decimal GetRateOfMasterBatch(long rawMatId, string date)
        {
            decimal rate = 0;
            if (!string.IsNullOrEmpty(date))
            {
                XElement reportDataXEle = new XElement("ReportData");

                XElement optionsXEle = new XElement("Options",
                                        new XAttribute("PriceListId", this._summaryData.PriceListList.Id),
                                        new XAttribute("Date", Convert.ToDateTime(date).ToString("yyyy-MM-dd")),
                                        new XAttribute("ProductId", rawMatId));
                reportDataXEle.Add(optionsXEle);

                string resultStr = new DataConnHelper().GetResultFromDataBase(LandevelEnums.SPName.SSP_ReportTypesDataFor_FG_Costing_0002.ToString(),
                                                                    reportDataXEle,
                                                                    Convert.ToString(LandevelEnums.TransType.CheckPrice39));

                if (!string.IsNullOrEmpty(resultStr))
                {
                    try
                    {
                        rate = Convert.ToDecimal(resultStr);
                    }
                    catch
                    {
                        return rate;
                    }
                } 
            }
            return rate;
        }
        /// <summary>
        /// Fetches a raw material's rate with no date and no price list. It sends a fixed menu item
        /// id and a different transaction type from the dated lookups, so it does not depend on
        /// _summaryData. A product id of 0 or below, an empty result or an unparsable result all
        /// give 0.
        /// </summary>
        public decimal GetTop1RateOfRawMaterials(long rawMatId)
        {
            decimal rate = 0;
            if (rawMatId > 0)
            {
                XElement reportDataXEle = new XElement("ReportData");

                XElement optionsXEle = new XElement("Options",
                                        new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.CheckPriceofItems_Ok_2351)),
                                        new XAttribute("ProductId", rawMatId));
                reportDataXEle.Add(optionsXEle);

                string resultStr = new DataConnHelper().GetResultFromDataBase(LandevelEnums.SPName.SSP_ReportTypesDataFor_FG_Costing_0002.ToString(),
                                                                    reportDataXEle,
                                                                    Convert.ToString(LandevelEnums.TransType.CheckPrice201));
             

                if (!string.IsNullOrEmpty(resultStr))
                {
                    try
                    {
                        rate = Convert.ToDecimal(resultStr);
                    }
                    catch
                    {
                        return rate;
                    }
                }
            }
            return rate;
        }

        /// <summary>
        /// Builds per-group costing from closing stock rates. Step one prices BOM rows in classList
        /// from each product's CloBalRate in list. Step two rolls those costs up per product group.
        /// Step three applies tax rates to each row's group value. It changes classList in place
        /// and returns it. A null list returns classList untouched.
        /// </summary>
        public List<ProductionSalesReportData> GettingRemainingData(List<ProductionSalesReportData> list, List<ProductionSalesReportData> classList)
        {
            if (list != null)
            {
                foreach (var data in list)
                {
                    // Select with a side-effecting lambda only runs because ToList forces it.
                    // Non-master-batch rows of RMType 1 get RMCost = RMQty × closing rate, rounded
                    // to 6 places. Example: RMQty 60 at rate 10 gives 600.
                    classList.Where(x => x.RawMaterial.Equals(data.Product) && x.RMType.Equals(1) && x.IsMasterBatch.Equals(0)).Select(x => { x.RMCost = Math.Round(x.RMQty * data.CloBalRate, 6); return x; }).ToList();
                    // Master-batch rows of RMType 1 are priced per weight instead, with CostPerKg
                    // = Weight × closing rate.
                    classList.Where(x => x.RawMaterial.Equals(data.Product) && x.RMType.Equals(1) && x.IsMasterBatch.Equals(1)).Select(x => { x.CostPerKg = Math.Round(x.Weight * data.CloBalRate,6); return x; }).ToList();
                }
                foreach (var data in classList)
                {
                    if (data.Type != null && data.RMType == 1 && data.IsMasterBatch == 0)
                    {
                        // RMType 1 rows: AVForED sums the group's RMCost and divides by 100,
                        // treating RMQty as percent shares, giving cost per unit weight. Example:
                        // 600 and 800 give 14, and Weight 2 makes CostPerKg 28.
                        data.AVForED = Math.Round(classList.Where(x => x.ProductGroup.Equals(data.ProductGroup) && x.RMType.Equals(1) && x.IsMasterBatch.Equals(0)).Sum(x => x.RMCost)/100, 3);
                        data.CostPerKg = data.AVForED * data.Weight;
                    }
                    else if (data.Type != null && data.RMType == 0 && data.IsMasterBatch == 0)
                    {
                        // RMType 0 rows take the group's summed RMQty, rounded to 3 places, as
                        // both CostPerKg and Rate.
                        data.CostPerKg = Math.Round(classList.Where(x => x.ProductGroup.Equals(data.ProductGroup) && x.RMType.Equals(0) && x.IsMasterBatch.Equals(0)).Sum(x => x.RMQty),3);
                        data.Rate = Math.Round(classList.Where(x => x.ProductGroup.Equals(data.ProductGroup) && x.RMType.Equals(0) && x.IsMasterBatch.Equals(0)).Sum(x => x.RMQty),3);
                    }
                    // Every row, including ones with a null Type, gets TotValue. It is the sum of
                    // CostPerKg over its group and is copied onto every row of the group. Later
                    // rows of the same group recompute and overwrite it again.
                    data.TotValue = classList.Where(x => x.ProductGroup.Equals(data.ProductGroup)).Sum(x => x.CostPerKg);
                    classList.Where(x => x.ProductGroup.Equals(data.ProductGroup)).Select(x => { x.TotValue = data.TotValue; return x; }).ToList();
                }
                foreach (var data in classList)
                {
                    // Tax rates are looked up per row from its RawMaterialId before any tax amount
                    // is computed. The amounts below depend on them.
                    SetTaxRates(data);
                    // Tax chain on TotValue, each rounded to 3 places. Example: 100 with BED 10%,
                    // EDM 0%, EdCess 2%, SHEdCess 1% and VAT 5% gives BED 10, cesses 0.2 and 0.1,
                    // TotalTaxes 10.3, VAT 5.515 and Total 115.815.
                    data.BED = Math.Round(data.TotValue * data.BEDRate / 100, 3);
                    data.EDM = Math.Round(data.BED * data.EDMRate / 100, 3);
                    data.EdCess = Math.Round((data.BED + data.EDM) * data.EdCessRate / 100, 3);
                    data.SHEdCess = Math.Round((data.BED + data.EDM) * data.SHEdCessRate / 100, 3);
                    data.TotalTaxes = data.BED + data.EDM + data.EdCess + data.SHEdCess;
                    // VAT is charged on the value plus the duties, so a change in any duty rate
                    // also changes VAT.
                    data.VAT = Math.Round((data.TotValue + data.TotalTaxes) * data.VATRate / 100, 3);
                    data.Total = data.TotValue + data.TotalTaxes + data.VAT;
                }

            }
            return classList;
        }
        /// <summary>
        /// Sets the VAT, CST, BED, EdCess and SHEdCess rates on a row for the tax class and from
        /// date chosen in _summaryData, which must be non-null. With tax class id 0 or below the
        /// rates are zeroed. Otherwise the product's own tax entries are tried first. If the
        /// group-wise option is on, the entries of its parent (ParentId) are tried next. Otherwise
        /// the rates are zeroed.
        /// </summary>
        public void SetTaxRates(ProductionSalesReportData data)
        {
            DateTime headerDate = _summaryData.FromDate;
            CommonMstData taxClass = _summaryData.TaxClassList;
            if (taxClass.Id > 0)
            {
                // Tax entries are fetched by RawMaterialId, so rows are expected to carry that id.
                var taxesDataSource = (new MasterPropertiesHelper()).GetMstTaxesDataByGivenId(data.RawMaterialId);
                if (taxesDataSource != null && taxesDataSource.Count > 0)
                {
                    SetProductTaxes(headerDate, taxClass, taxesDataSource,data);
                }
                else
                {
                    // The group fallback applies only when the session option
                    // CalculateProductGroupWiseTaxes is on.
                    if (LoginUserOptions.CalculateProductGroupWiseTaxes)
                    {
                        CommonMstData product = lh.GetMasterDataFromDataBaseUsingMstId((data.RawMaterialId).ToString());
                        // If the product master for RawMaterialId is not found, no branch assigns
                        // rates and the row keeps the rates it already had.
                        if (product != null)
                        {
                            taxesDataSource = (new MasterPropertiesHelper()).GetMstTaxesDataByGivenId(product.ParentId);
                            if (taxesDataSource != null && taxesDataSource.Count > 0)
                            {
                                SetProductTaxes(headerDate, taxClass, taxesDataSource,data);
                            }
                            else
                            {
                                data.VATRate = 0;
                                data.CSTRate = 0;
                                data.BEDRate = 0;
                                data.EdCessRate = 0;
                                data.SHEdCessRate = 0;
                            }
                        }
                    }
                    else
                    {
                        data.VATRate = 0;
                        data.CSTRate = 0;
                        data.BEDRate = 0;
                        data.EdCessRate = 0;
                        data.SHEdCessRate = 0;
                    }
                }
            }
            else
            {
                data.VATRate = 0;
                data.CSTRate = 0;
                data.BEDRate = 0;
                data.EdCessRate = 0;
                data.SHEdCessRate = 0;
            }
        }

        /// <summary>
        /// Picks the newest tax entry of the chosen class that is effective on or before
        /// headerDate, and copies its rates from the session's cached tax-rate list. Example:
        /// entries effective in January and April with a May header date use April's. EDMRate is
        /// filled only when a match is found, from AddlDutyRate.
        /// </summary>
        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<ItemTaxesData> taxesDataSource,ProductionSalesReportData data)
        {
            // The Where filters keep the descending EffectiveFrom order, so taxList[0] is the
            // latest entry that qualifies.
            var temp = taxesDataSource
                        .OrderByDescending(vd => vd.EffectiveFrom)
                        .Where(vd => vd.EffectiveFrom <= headerDate)
                        .Where(vd => vd.TaxClass.Id.Equals(taxClass.Id));

            var taxList = temp.ToList();

            // An empty cached tax-rate list zeroes the rates even when a matching entry exists.
            if (taxList != null && taxList.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
            {
                var tempTaxes = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();
                if (tempTaxes.Count > 0)
                {
                    TalleTor.DataModel.TaxRatesData taxRates = tempTaxes[0];
                    data.VATRate = taxRates.VATRate;
                    data.CSTRate = taxRates.CSTRate;
                    data.BEDRate = taxRates.BEDRate;
                    data.EdCessRate = taxRates.EdCessRate;
                    data.SHEdCessRate = taxRates.SHEdCessRate;
                    data.EDMRate = taxRates.AddlDutyRate;
                }
                else
                {
                    data.VATRate = 0;
                    data.CSTRate = 0;
                    data.BEDRate = 0;
                    data.EdCessRate = 0;
                    data.SHEdCessRate = 0;
                }
            }
            else
            {
                data.VATRate = 0;
                data.CSTRate = 0;
                data.BEDRate = 0;
                data.EdCessRate = 0;
                data.SHEdCessRate = 0;
            }
        }
        /// <summary>
        /// Flattens each ledger row filled by GettingRemainingDataForRMandFG into labelled display
        /// rows per product. The rows are opening balance, purchases, purchase discount, total,
        /// finished-goods sales, scrap sales, all sales and closing balance. The numeric prefixes
        /// in TransType give the kinds a fixed order.
        /// </summary>
        public List<ProductionSalesReportData> GettingRemainingData(List<ProductionSalesReportData> list)
        {
            List<ProductionSalesReportData> returnList = new List<ProductionSalesReportData>();
            ProductionSalesReportData tempdata;
            if (list != null)
            {
                foreach (var data in list)
                {

                    tempdata = new ProductionSalesReportData();
                    tempdata.TransType = "1) Opening Balance";
                    tempdata.Product = data.Product;
                    tempdata.Qty = data.OpenQty;
                    tempdata.Rate = data.OpenRate;
                    tempdata.Value = data.OpenValue;
                    returnList.Add(tempdata);

                    // The purchases row shows the pre-discount PVDisc figures. The discount
                    // follows as its own value-only row, so the two add up to the net purchases
                    // inside "4) Total".
                    tempdata = new ProductionSalesReportData();
                    tempdata.TransType = "2) Purchases";
                    tempdata.Product = data.Product;
                    tempdata.Qty = data.PVDiscQty;
                    tempdata.Rate = data.PVDiscRate;
                    tempdata.Value = data.PVDiscValue;
                    returnList.Add(tempdata);


                    tempdata = new ProductionSalesReportData();
                    tempdata.TransType = "3) Purchases Disc";
                    tempdata.Product = data.Product;
                    tempdata.Qty = 0;
                    tempdata.Rate = 0;
                    tempdata.Value = data.Disc;
                    returnList.Add(tempdata);

                    tempdata = new ProductionSalesReportData();
                    tempdata.TransType = "4) Total";
                    tempdata.Product = data.Product;
                    tempdata.Qty = data.TotQty;
                    tempdata.Rate = data.TotRate;
                    tempdata.Value = data.TotValue;
                    returnList.Add(tempdata);


                    // With more than one rate entry, each is labelled with R and a 1-based index,
                    // e.g. "5) Sales FGR1" and "5) Sales FGR2". A single entry keeps the plain
                    // label.
                    if (data.RateSalesListFG != null && data.RateSalesListFG.Count() > 0)
                    {
                        if (data.RateSalesListFG.Count() > 1)
                        {
                            int i = 0;
                           

                            foreach (var temp in data.RateSalesListFG)
                            {
                                i++;
                                // Each entry is "qty,rate,value" text written by the ledger
                                // method. An entry that splits into fewer than three parts is
                                // skipped, so it produces no row.
                                var tempdatarate = temp.Split(new char[] { ',' });
                                if (tempdatarate != null && tempdatarate.Count() > 2)
                                {
                                    tempdata = new ProductionSalesReportData();
                                    tempdata.TransType = "5) Sales FGR" + i;
                                    tempdata.Product = data.Product;
                                    // Convert.ToDecimal parses with the current culture, the same
                                    // one the ledger's ToString used to write the text.
                                    tempdata.Qty = Convert.ToDecimal(tempdatarate[0]);
                                    tempdata.Rate = Convert.ToDecimal(tempdatarate[1]);
                                    tempdata.Value = Convert.ToDecimal(tempdatarate[2]);
                                    returnList.Add(tempdata);
                                }
                            }
                        }
                        else
                        {
                            foreach (var temp in data.RateSalesListFG)
                            {
                               var tempdatarate = temp.Split(new char[] { ',' });
                                if (tempdatarate != null && tempdatarate.Count() > 2)
                                {
                                    tempdata = new ProductionSalesReportData();
                                    tempdata.TransType = "5) Sales FG";
                                    tempdata.Product = data.Product;
                                    tempdata.Qty = Convert.ToDecimal(tempdatarate[0]);
                                    tempdata.Rate = Convert.ToDecimal(tempdatarate[1]);
                                    tempdata.Value = Convert.ToDecimal(tempdatarate[2]);
                                    returnList.Add(tempdata);
                                }
                            }
                        }
                    }
                    else
                    {
                        // When there are no rate entries, the single row falls back to the
                        // aggregate SalQtyFG, SalRateFG and SalValueFG fields.
                        tempdata = new ProductionSalesReportData();
                        tempdata.TransType = "5) Sales FG";
                        tempdata.Product = data.Product;
                        tempdata.Qty = data.SalQtyFG;
                        tempdata.Rate = data.SalRateFG;
                        tempdata.Value = data.SalValueFG;
                        returnList.Add(tempdata);
                    }


                    // Scrap sales are expanded exactly like the finished-goods sales, with "6)
                    // Sales Scrap" labels and an R index when there is more than one rate.
                    if (data.RateSalesListScrap != null && data.RateSalesListScrap.Count() > 0)
                    {
                        if (data.RateSalesListScrap.Count() > 1)
                        {
                            int i = 0;
                            foreach (var temp in data.RateSalesListScrap)
                            {
                                i++;
                                 var tempdatarate = temp.Split(new char[] { ',' });
                                if (tempdatarate != null && tempdatarate.Count() > 2)
                                {
                                    tempdata = new ProductionSalesReportData();
                                    tempdata.TransType = "6) Sales ScrapR" + i;
                                    tempdata.Product = data.Product;
                                    tempdata.Qty = Convert.ToDecimal(tempdatarate[0]);
                                    tempdata.Rate = Convert.ToDecimal(tempdatarate[1]);
                                    tempdata.Value = Convert.ToDecimal(tempdatarate[2]);
                                    returnList.Add(tempdata);
                                }
                            }
                        }
                        else
                        {
                            foreach (var temp in data.RateSalesListScrap)
                            {
                                var tempdatarate = temp.Split(new char[] { ',' });
                                if (tempdatarate != null && tempdatarate.Count() > 2)
                                {
                                    tempdata = new ProductionSalesReportData();
                                    tempdata.TransType = "6) Sales Scrap";
                                    tempdata.Product = data.Product;
                                    tempdata.Qty = Convert.ToDecimal(tempdatarate[0]);
                                    tempdata.Rate = Convert.ToDecimal(tempdatarate[1]);
                                    tempdata.Value = Convert.ToDecimal(tempdatarate[2]);
                                    returnList.Add(tempdata);
                                }
                            }
                        }
                    }
                    else
                    {
                        tempdata = new ProductionSalesReportData();
                        tempdata.TransType = "6) Sales Scrap";
                        tempdata.Product = data.Product;
                        tempdata.Qty = data.SalQtyScrap;
                        tempdata.Rate = data.SalRateScrap;
                        tempdata.Value = data.SalValueScrap;
                        returnList.Add(tempdata);
                    }
                    // Combined sales are expanded the same way under "7) Sales". When produced by
                    // the ledger method, this list has as many entries as the FG and scrap lists,
                    // one per distinct rate.
                    if (data.RateSalesList != null && data.RateSalesList.Count() > 0)
                    {
                        if (data.RateSalesList.Count() > 1)
                        {
                            int i = 0;
                            foreach (var temp in data.RateSalesList)
                            {
                                i++;
                                var tempdatarate = temp.Split(new char[] { ',' });
                                if (tempdatarate != null && tempdatarate.Count() > 2)
                                {
                                    tempdata = new ProductionSalesReportData();
                                    tempdata.TransType = "7) SalesR" + i;
                                    tempdata.Product = data.Product;
                                    tempdata.Qty = Convert.ToDecimal(tempdatarate[0]);
                                    tempdata.Rate = Convert.ToDecimal(tempdatarate[1]);
                                    tempdata.Value = Convert.ToDecimal(tempdatarate[2]);
                                    returnList.Add(tempdata);
                                }
                            }
                        }
                        else
                        {
                            foreach (var temp in data.RateSalesList)
                            {
                                var tempdatarate = temp.Split(new char[] { ',' });
                                if (tempdatarate != null && tempdatarate.Count() > 2)
                                {
                                    tempdata = new ProductionSalesReportData();
                                    tempdata.TransType = "7) Sales";
                                    tempdata.Product = data.Product;
                                    tempdata.Qty = Convert.ToDecimal(tempdatarate[0]);
                                    tempdata.Rate = Convert.ToDecimal(tempdatarate[1]);
                                    tempdata.Value = Convert.ToDecimal(tempdatarate[2]);
                                    returnList.Add(tempdata);
                                }
                            }
                        }
                    }
                    else
                    {
                        tempdata = new ProductionSalesReportData();
                        tempdata.TransType = "7) Sales";
                        tempdata.Product = data.Product;
                        tempdata.Qty = data.SalQty;
                        tempdata.Rate = data.SalRate;
                        tempdata.Value = data.SalValue;
                        returnList.Add(tempdata);
                    }

                    // The closing row ends each product's block. Its quantity and value already
                    // subtract all sales.
                    tempdata = new ProductionSalesReportData();
                    tempdata.TransType = "8) Closing Balance";
                    tempdata.Product = data.Product;
                    tempdata.Qty = data.CloBalQty;
                    tempdata.Rate = data.CloBalRate;
                    tempdata.Value = data.CloBalValue;
                    returnList.Add(tempdata);
                }
            }
            return returnList;
        }
        /// <summary>
        /// Pivots bill-of-material rows into one row per Product with up to eight raw-material
        /// quantity columns, RM1Qty to RM8Qty. Each raw material's column is its position among
        /// newBomList's non-master-batch entries. Master-batch rows in list are ignored. Both
        /// inputs must be non-null, or an empty list is returned.
        /// </summary>
        public List<ProductionSalesReportData> GettingRemainingDataForCostSheetComparison(List<ProductionSalesReportData> list, List<ProductionSalesReportData> newBomList)
        {
            List<ProductionSalesReportData> returnList = new List<ProductionSalesReportData>();
            List<ProductionSalesReportData> tempList1, tempList2;
            ProductionSalesReportData newTempData;
            if (list != null && newBomList != null)
            {
                // tempList1 fixes the column order. The first non-master-batch entry maps to
                // RM1Qty, the second to RM2Qty, and so on up to eight. Later positions get no
                // column.
                tempList1 = newBomList.Where(x => x.IsMasterBatch.Equals(0)).ToList();
                if (tempList1 != null && tempList1.Count() > 0)
                {
                    foreach (var data in list)
                    {
                        if (data.IsMasterBatch == 0)
                        {
                                // A product already in returnList gets this raw material's
                                // MBPercentage filled into its column. Otherwise a new pivot row
                                // is created.
                                tempList2 = returnList.Where(x => x.Product.Equals( data.Product)).ToList();
                                if (tempList2 != null && tempList2.Count() > 0)
                                {
                                    if (tempList1.Count() > 0)
                                    {
                                        // The nested checks walk the positions in order, so a raw
                                        // material is written to the first column whose BOM entry
                                        // matches. A raw material not in the first eight entries
                                        // changes nothing.
                                        if (tempList1[0].RawMaterial == data.RawMaterial)
                                            tempList2[0].RM1Qty = data.MBPercentage;
                                        else if (tempList1.Count() > 1)
                                        {
                                            if (tempList1[1].RawMaterial == data.RawMaterial)
                                                tempList2[0].RM2Qty = data.MBPercentage;
                                            else if (tempList1.Count() > 2)
                                            {
                                                if (tempList1[2].RawMaterial == data.RawMaterial)
                                                    tempList2[0].RM3Qty = data.MBPercentage;
                                                else if (tempList1.Count() > 3)
                                                {
                                                    if (tempList1[3].RawMaterial == data.RawMaterial)
                                                        tempList2[0].RM4Qty = data.MBPercentage;
                                                    else if (tempList1.Count() > 4)
                                                    {
                                                        if (tempList1[4].RawMaterial == data.RawMaterial)
                                                            tempList2[0].RM5Qty = data.MBPercentage;
                                                        else if (tempList1.Count() > 5)
                                                        {
                                                            if (tempList1[5].RawMaterial == data.RawMaterial)
                                                                tempList2[0].RM6Qty = data.MBPercentage;
                                                            else if (tempList1.Count() > 6)
                                                            {
                                                                if (tempList1[6].RawMaterial == data.RawMaterial)
                                                                    tempList2[0].RM7Qty = data.MBPercentage;
                                                                else if (tempList1.Count() > 7)
                                                                {
                                                                    if (tempList1[7].RawMaterial == data.RawMaterial)
                                                                        tempList2[0].RM8Qty = data.MBPercentage;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // The total is recomputed after every filled column, so it
                                    // always equals the sum of the eight columns so far. Example:
                                    // columns 60 and 40 give 100.
                                    tempList2[0].RMTotalQty = tempList2[0].RM1Qty +
                                                              tempList2[0].RM2Qty +
                                                              tempList2[0].RM3Qty +
                                                              tempList2[0].RM4Qty +
                                                              tempList2[0].RM5Qty +
                                                              tempList2[0].RM6Qty +
                                                              tempList2[0].RM7Qty +
                                                              tempList2[0].RM8Qty;
                                }
                                else
                                {
                                    // A new pivot row copies only the group, product, raw material
                                    // id, rate, weight and the inside and outside rates from the
                                    // first BOM row seen for this product.
                                    newTempData = new ProductionSalesReportData();
                                    newTempData.ProductGroup = data.ProductGroup;
                                    newTempData.Product = data.Product;
                                    newTempData.RawMaterialId = data.RawMaterialId;
                                    newTempData.Rate = data.Rate;
                                    newTempData.Weight = data.Weight;
                                    newTempData.InSideRate = data.InSideRate;
                                    newTempData.OutSideRate = data.OutSideRate;
                                    if (tempList1.Count() > 0)
                                    {
                                        if (tempList1[0].RawMaterial == data.RawMaterial)
                                            newTempData.RM1Qty = data.MBPercentage;
                                        else if (tempList1.Count() > 1)
                                        {
                                            if (tempList1[1].RawMaterial == data.RawMaterial)
                                                newTempData.RM2Qty = data.MBPercentage;
                                            else if (tempList1.Count() > 2)
                                            {
                                                if (tempList1[2].RawMaterial == data.RawMaterial)
                                                    newTempData.RM3Qty = data.MBPercentage;
                                                else if (tempList1.Count() > 3)
                                                {
                                                    if (tempList1[3].RawMaterial == data.RawMaterial)
                                                        newTempData.RM4Qty = data.MBPercentage;
                                                    else if (tempList1.Count() > 4)
                                                    {
                                                        if (tempList1[4].RawMaterial == data.RawMaterial)
                                                            newTempData.RM5Qty = data.MBPercentage;
                                                        else if (tempList1.Count() > 5)
                                                        {
                                                            if (tempList1[5].RawMaterial == data.RawMaterial)
                                                                newTempData.RM6Qty = data.MBPercentage;
                                                            else if (tempList1.Count() > 6)
                                                            {
                                                                if (tempList1[6].RawMaterial == data.RawMaterial)
                                                                    newTempData.RM7Qty = data.MBPercentage;
                                                                else if (tempList1.Count() > 7)
                                                                {
                                                                    if (tempList1[7].RawMaterial == data.RawMaterial)
                                                                        newTempData.RM8Qty = data.MBPercentage;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    newTempData.RMTotalQty = newTempData.RM1Qty +
                                                              newTempData.RM2Qty +
                                                              newTempData.RM3Qty +
                                                              newTempData.RM4Qty +
                                                              newTempData.RM5Qty +
                                                              newTempData.RM6Qty +
                                                              newTempData.RM7Qty +
                                                              newTempData.RM8Qty;
                                    returnList.Add(newTempData);
                                }
                        }

                    }
                }
            }
            return returnList;
        }
        /// <summary>
        /// Fills packing-material cost columns PM1Cost to PM8Cost on each row in list from the ad
        /// hoc rates for its RawMaterialId. Each rate's column is the position of its Component in
        /// adhocList, up to eight. It changes list in place and returns it. If any input is null,
        /// list is returned unchanged.
        /// </summary>
        public List<ProductionSalesReportData> GettingRemainingDataForCostSheetComparisonPackingMaterial(List<ProductionSalesReportData> list, List<ProductionSalesReportData> adhocRatesList,List<ProductionSalesReportData> adhocList)
        {
            List<ProductionSalesReportData> templist;
            if (list != null && adhocRatesList != null && adhocList != null)
            {
                // The eight PM cost slots on _summaryData are zeroed before the rows are
                // processed.
                _summaryData.PM1Cost = 0;
                _summaryData.PM2Cost = 0;
                _summaryData.PM3Cost = 0;
                _summaryData.PM4Cost = 0;
                _summaryData.PM5Cost = 0;
                _summaryData.PM6Cost = 0;
                _summaryData.PM7Cost = 0;
                _summaryData.PM8Cost = 0;
                foreach (var data in list)
                {
                    // All ad hoc rate rows for this raw material are applied in turn. If two rates
                    // share a component, the later one overwrites the earlier column value.
                    templist = adhocRatesList.Where(x => x.RawMaterialId==data.RawMaterialId).ToList();
                    if (templist != null && templist.Count() > 0)
                    {
                        foreach (var tempData in templist)
                        {
                            if (adhocList.Count() > 0)
                            {
                                // The column is chosen by the first matching position in
                                // adhocList. A component beyond the eighth entry or absent from
                                // adhocList sets nothing.
                                if (adhocList[0].Component == tempData.Component)
                                    data.PM1Cost = tempData.Rate;
                                else if (adhocList.Count() > 1)
                                {
                                    if (adhocList[1].Component == tempData.Component)
                                        data.PM2Cost = tempData.Rate;
                                    else if (adhocList.Count() > 2)
                                    {
                                        if (adhocList[2].Component == tempData.Component)
                                            data.PM3Cost = tempData.Rate;
                                        else if (adhocList.Count() > 3)
                                        {
                                            if (adhocList[3].Component == tempData.Component)
                                                data.PM4Cost = tempData.Rate;
                                            else if (adhocList.Count() > 4)
                                            {
                                                if (adhocList[4].Component == tempData.Component)
                                                    data.PM5Cost = tempData.Rate;
                                                else if (adhocList.Count() > 5)
                                                {
                                                    if (adhocList[5].Component == tempData.Component)
                                                        data.PM6Cost = tempData.Rate;
                                                    else if (adhocList.Count() > 6)
                                                    {
                                                        if (adhocList[6].Component == tempData.Component)
                                                            data.PM7Cost = tempData.Rate;
                                                        else if (adhocList.Count() > 7)
                                                        {
                                                            if (adhocList[7].Component == tempData.Component)
                                                                data.PM8Cost = tempData.Rate;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            
                        }
                        // PMTotalCost is recomputed only for rows that had at least one matching
                        // rate. Example: PM1Cost 2.5 and PM3Cost 1.5 give 4.
                        data.PMTotalCost = data.PM1Cost +
                                                   data.PM2Cost +
                                                  data.PM3Cost +
                                                  data.PM4Cost +
                                                  data.PM5Cost +
                                                  data.PM6Cost +
                                                  data.PM7Cost +
                                                  data.PM8Cost;
                    }
                   
                }
            }
            return list;
        }

        /// <summary>
        /// Loads opening rates into the shared _summaryData slots used by
        /// GettingCostSheetRMCostValueComparison, so it has to run first. For each opening-rate
        /// row, its OpenRate goes into the RM slot at the position of its product among the
        /// non-master-batch BOM entries. Master-batch products add OpenRate/100 to MBCost.
        /// </summary>
        public void GettingRemainingDataForCostSheetOpeningRates(List<ProductionSalesReportData> openingRateslist, List<ProductionSalesReportData> newBomList)
        {
            if (openingRateslist != null && newBomList != null)
            {
                // The slots are reset on every call, so rates from a previous run do not linger.
                // This happens only when both inputs are non-null.
                _summaryData.RM1Qty = 0;
                _summaryData.RM2Qty = 0;
                    _summaryData.RM3Qty = 0;
                    _summaryData.RM4Qty = 0;
                    _summaryData.RM5Qty = 0;
                    _summaryData.RM6Qty = 0;
                    _summaryData.RM7Qty = 0;
                    _summaryData.RM8Qty = 0;
                _summaryData.MBCost = 0;
                var templist = newBomList.Where(x => x.IsMasterBatch.Equals(0)).ToList();
                if (templist != null && templist.Count() > 0)
                {
                    foreach (var data in openingRateslist)
                    {
                        if (templist.Count() > 0)
                        {
                            // The RMnQty slots here hold the opening rate, not a quantity.
                            // Position 0 maps to slot 1, and products past the eighth BOM entry
                            // are ignored.
                            if (templist[0].RawMaterial == data.Product)
                                _summaryData.RM1Qty = data.OpenRate;
                            else if (templist.Count() > 1)
                            {
                                if (templist[1].RawMaterial == data.Product)
                                    _summaryData.RM2Qty = data.OpenRate;
                                else if (templist.Count() > 2)
                                {
                                    if (templist[2].RawMaterial == data.Product)
                                        _summaryData.RM3Qty = data.OpenRate;
                                    else if (templist.Count() > 3)
                                    {
                                        if (templist[3].RawMaterial == data.Product)
                                            _summaryData.RM4Qty = data.OpenRate;
                                        else if (templist.Count() > 4)
                                        {
                                            if (templist[4].RawMaterial == data.Product)
                                                _summaryData.RM5Qty = data.OpenRate;
                                            else if (templist.Count() > 5)
                                            {
                                                if (templist[5].RawMaterial == data.Product)
                                                    _summaryData.RM6Qty = data.OpenRate;
                                                else if (templist.Count() > 6)
                                                {
                                                    if (templist[6].RawMaterial == data.Product)
                                                        _summaryData.RM7Qty = data.OpenRate;
                                                    else if (templist.Count() > 7)
                                                    {
                                                        if (templist[7].RawMaterial == data.Product)
                                                            _summaryData.RM8Qty = data.OpenRate;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // A product can both fill an RM slot and add to MBCost if it appears in
                        // the BOM with both master-batch flags.
                        if (newBomList.Where(x => x.RawMaterial.Equals(data.Product)&& x.IsMasterBatch.Equals(1)).Count() > 0)
                        {
                            // Rates are divided by 100 and summed, treating master batch as a
                            // percent share. Example: opening rates 200 and 300 give MBCost 5.
                            _summaryData.MBCost = (data.OpenRate / 100) + _summaryData.MBCost;
                        }
                    }
                }


                

            }
        }
        /// <summary>
        /// Prices each pivot row from GettingRemainingDataForCostSheetComparison using the rates
        /// GettingRemainingDataForCostSheetOpeningRates stored on _summaryData. It then adds
        /// manufacturing, packing and master-batch costs per weight, compares the basic price with
        /// OutSideRate and applies the tax chain. Rows are changed in place and the same list is
        /// returned.
        /// </summary>
        public List<ProductionSalesReportData> GettingCostSheetRMCostValueComparison(List<ProductionSalesReportData> list)
        {
            if (list != null)
            {
                foreach (var data in list)
                {
                    // Each column multiplies the row's percent share by the slot's opening rate.
                    // Example: RM1Qty 60 at 100 and RM2Qty 40 at 50 give 6000 and 2000.
                    data.RM1Cost = data.RM1Qty * _summaryData.RM1Qty;
                    data.RM2Cost = data.RM2Qty * _summaryData.RM2Qty;
                    data.RM3Cost = data.RM3Qty * _summaryData.RM3Qty;
                    data.RM4Cost = data.RM4Qty * _summaryData.RM4Qty;
                    data.RM5Cost = data.RM5Qty * _summaryData.RM5Qty;
                    data.RM6Cost = data.RM6Qty * _summaryData.RM6Qty;
                    data.RM7Cost = data.RM7Qty * _summaryData.RM7Qty;
                    data.RM8Cost = data.RM8Qty * _summaryData.RM8Qty;
                    // Dividing the summed costs by 100 turns percent shares into cost per unit
                    // weight. With the example, 8000/100 = 80, and Weight 0.5 makes RMCost 40.
                    data.RMAVGCost = (data.RM1Cost + data.RM2Cost + data.RM3Cost + data.RM4Cost + data.RM5Cost + data.RM6Cost + data.RM7Cost + data.RM8Cost) / 100;
                    data.RMCost = data.Weight*data.RMAVGCost;
                    // MFG and MBCost are per-weight rates on _summaryData, scaled by the row's
                    // Weight. MFG must already have been set on _summaryData.
                    data.MFG = data.Weight *  _summaryData.MFG;
                    data.MBCost = data.Weight * _summaryData.MBCost;
                    // Basic price adds raw material, manufacturing, the row's packing total and
                    // master batch. DiffRate is the gap to OutSideRate, positive when the computed
                    // price is higher.
                    data.BasicPrice = data.RMCost + data.MFG + data.PMTotalCost + data.MBCost;
                    data.DiffRate = data.BasicPrice - data.OutSideRate;
                    // Taxes follow the same chain as in GettingRemainingData with two arguments,
                    // applied to BasicPrice, with each amount rounded to 3 places.
                    SetTaxRates(data);
                    data.BED = Math.Round(data.BasicPrice * data.BEDRate / 100, 3);
                    data.EDM = Math.Round(data.BED * data.EDMRate / 100, 3);
                    data.EdCess = Math.Round((data.BED + data.EDM) * data.EdCessRate / 100, 3);
                    data.SHEdCess = Math.Round((data.BED + data.EDM) * data.SHEdCessRate / 100, 3);
                    data.TotalTaxes = data.BED + data.EDM + data.EdCess + data.SHEdCess;
                    data.VAT = Math.Round((data.BasicPrice + data.TotalTaxes) * data.VATRate / 100, 3);
                    data.Total = data.BasicPrice + data.TotalTaxes + data.VAT;

                }
            }
            return list;
        }

        /// <summary>
        /// Reconciles master-batch use against sales. Each sold product is expanded into one row
        /// per master-batch ingredient, with that ingredient's kilograms, its priced cost, its cost
        /// at the given yield rate, the difference, and that difference per unit sold.
        /// </summary>
        public List<ProductionSalesReportData> GettingRemainingDataForMBReconsilation(List<ProductionSalesReportData> list, decimal yieldRate)
        {
            List<ProductionSalesReportData> returnList = new List<ProductionSalesReportData>();
            ProductionSalesReportData tempItmData;
            CommonMstData tempData;
            List<ItemIngradientsData> ingrList;
            decimal totQty;
            if (list != null)
            {
                foreach (var data in list)
                {

                    // A new row object is made for each master-batch ingredient of a sold
                    // product. A product name not
                    // found in the master makes tempData null and throws.
                    tempItmData = new ProductionSalesReportData();
                    tempData = lh.GetMasterDataFromDataBaseUsingName(data.Product, Convert.ToInt32(LandevelEnums.MstTypeId.Product));
                    ingrList = (new MasterPropertiesHelper()).GetMstIngradientsDataByGivenId(tempData.Id);
                    if (ingrList != null && ingrList.Count > 0)
                    {
                        foreach (var temp in ingrList)
                        {
                            // Only ingredients flagged IsMasterBatch = 1 produce rows. Products
                            // without one add nothing.
                            if (temp.IsMasterBatch == 1)
                            {
                                tempItmData = new ProductionSalesReportData();

                                // totQty sums all ingredient percentages of the product, master
                                // batch or not.
                                totQty = ingrList.Sum(x => x.Percentage);
                                tempItmData.SIProduct = temp.Ingradient.Name;
                                tempItmData.ProductGroup = temp.Ingradient.Group.Name;
                                tempItmData.SalProductId = temp.Ingradient.Id;
                                tempItmData.Product = data.Product;
                                tempItmData.Qty = data.Qty;
                                tempItmData.Weight = data.Weight;
                                // Total is units sold × unit weight, i.e. the total weight sold.
                                tempItmData.Total = tempItmData.Qty * tempItmData.Weight;
                                tempItmData.FromDate = Convert.ToDateTime(data.Date);


                                // EDM carries the ingredient's raw percentage on this row, not a
                                // duty amount.
                                tempItmData.EDM = temp.Percentage;
                                if (totQty > 0)
                                    tempItmData.MBPercentage = (tempItmData.Total / totQty) * temp.Percentage;
                                // The master-batch rate is looked up at the sale's own date, so
                                // rows of different dates can carry different rates.
                                tempItmData.CostPerKg = GetRateOfMasterBatch(tempItmData.SalProductId, data.Date);
                                tempItmData.TotCost = tempItmData.MBPercentage * tempItmData.CostPerKg;
                                // RMCost here is the yield rate applied to the same master-batch
                                // weight. Net is the priced cost less that figure.
                                tempItmData.RMCost = yieldRate * tempItmData.MBPercentage;
                                tempItmData.Net = tempItmData.TotCost - tempItmData.RMCost;
                                // Value is Net per unit of total weight. A row with zero Qty or
                                // Weight makes Total 0, and this decimal division throws
                                // DivideByZeroException.
                                tempItmData.Value = tempItmData.Net / tempItmData.Total;

                                returnList.Add(tempItmData);
                            }
                        }
                    }
                }

            }
            return returnList;

        }
    }
}
