/*
 * Computes footer totals for several voucher grids and builds summary-tab rows by grouping detail
 * rows. Each Update method sums numeric columns of one collection into _footerData, _headerData or
 * _summaryFooterData. AddingSummaryTabValuesForRetailPurchaseVouchers groups
 * _retailPurchaseVouchersProductsBodyDataSource into a "Summary" XML tree.
 * FillingSummaryTabValuesForPurchaseVouchers turns each "SummaryData" element into a summary row
 * with a running reference number, and AssignReferenceRowNoToDetailsTabForPurchaseVouchers then
 * copies that number back onto matching detail rows. AddingSummaryTabValues groups
 * _debodyDataSource by names instead of ids and hands the tree to FillingSummaryTabValues and
 * AssignReferenceRowNoToDetailsTab.
 */
using System;
using System.ComponentModel;
using System.Linq;
using BrivaVio;
using Newtonsoft.Json;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Input;
using System.Data;
using TalleTor.Helpers;


namespace PrivoLia
{
    public partial class RetailPurchaseVouchersABViewModel
    {
        /// <summary>
        /// Recomputes the footer from every row of _debodyDataSource, one full pass per column. Sum
        /// over an empty collection yields 0, so an empty grid zeroes all these totals. Gross is
        /// written twice, to the footer and to the header's TotalGross, so both always show the
        /// same figure after this call.
        /// </summary>
        public void UpdateSummaryDataForRetailPurchaseVouchersForPurchaseReturns()
        {
            _footerData.Qty = _debodyDataSource.Sum(x => x.Qty);
            _footerData.Gross = _debodyDataSource.Sum(x => x.Gross);
            _headerData.TotalGross = _debodyDataSource.Sum(x => x.Gross);
            _footerData.Disc = _debodyDataSource.Sum(x => x.Disc);
            _footerData.GrossMinusDisc = _debodyDataSource.Sum(x => x.GrossMinusDisc);
            _footerData.AssVal = _debodyDataSource.Sum(x => x.AssVal);
            _footerData.VAT = _debodyDataSource.Sum(x => x.VAT);
            _footerData.CST = _debodyDataSource.Sum(x => x.CST);
            _footerData.ST = _debodyDataSource.Sum(x => x.ST);
            _footerData.EdCess = _debodyDataSource.Sum(x => x.EdCess);
            _footerData.SHEdCess = _debodyDataSource.Sum(x => x.SHEdCess);
            _footerData.Net = _debodyDataSource.Sum(x => x.Net);
            _footerData.Add = _debodyDataSource.Sum(x => x.Add);
            _footerData.Less = _debodyDataSource.Sum(x => x.Less);
        }

        /// <summary>
        /// Footer totals for the _bodyDataSource grid, a smaller column set that includes SGross.
        /// Footer fields not listed here, such as Add or Less, keep whatever value they last had.
        /// </summary>
        public void UpdateSummaryDataForBranchTransffers()
        {
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _footerData.Disc = _bodyDataSource.Sum(x => x.Disc);
            _footerData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _footerData.ST = _bodyDataSource.Sum(x => x.ST);
            _footerData.Net = _bodyDataSource.Sum(x => x.Net);
            _footerData.SGross = _bodyDataSource.Sum(x => x.SGross);
        }

        /// <summary>
        /// Totals for the generic summary grid (_summaryDataSource) written into _summaryFooterData
        /// rather than _footerData, so the details footer is untouched.
        /// </summary>
        public void UpdateSummaryDataForSummaryTab()
        {
            _summaryFooterData.Qty = _summaryDataSource.Sum(x => x.Qty);
            _summaryFooterData.Disc = _summaryDataSource.Sum(x => x.Disc);
            _summaryFooterData.VAT = _summaryDataSource.Sum(x => x.VAT);
            _summaryFooterData.Add = _summaryDataSource.Sum(x => x.Add);
            _summaryFooterData.Less = _summaryDataSource.Sum(x => x.Less);
            _summaryFooterData.Gross = _summaryDataSource.Sum(x => x.Gross);
            _summaryFooterData.Net = _summaryDataSource.Sum(x => x.Net);
        }

        /// <summary>
        /// Totals for the retail purchase summary grid; it is called once per added row from
        /// FillingSummaryTabValuesForPurchaseVouchers, so the footer tracks the rows added so far
        /// and holds the full totals once the loop ends.
        /// </summary>
        public void UpdateSummaryDataForSummaryTabForRetailPurchaseVouchers()
        {
            _summaryFooterData.Qty = _retailPurchaseVouchersSummaryBodyDataSource.Sum(x => x.Qty);
            _summaryFooterData.Disc = _retailPurchaseVouchersSummaryBodyDataSource.Sum(x => x.Disc);
            _summaryFooterData.VAT = _retailPurchaseVouchersSummaryBodyDataSource.Sum(x => x.VAT);
            _summaryFooterData.ST = _retailPurchaseVouchersSummaryBodyDataSource.Sum(x => x.ST);
            _summaryFooterData.Cess = _retailPurchaseVouchersSummaryBodyDataSource.Sum(x => x.Cess);
            _summaryFooterData.CST = _retailPurchaseVouchersSummaryBodyDataSource.Sum(x => x.CST);
            _summaryFooterData.LBT = _retailPurchaseVouchersSummaryBodyDataSource.Sum(x => x.LBT);
            _summaryFooterData.Add = _retailPurchaseVouchersSummaryBodyDataSource.Sum(x => x.Add);
            _summaryFooterData.Less = _retailPurchaseVouchersSummaryBodyDataSource.Sum(x => x.Less);
            _summaryFooterData.Gross = _retailPurchaseVouchersSummaryBodyDataSource.Sum(x => x.Gross);
            _summaryFooterData.Net = _retailPurchaseVouchersSummaryBodyDataSource.Sum(x => x.Net);
        }

        #region "Summary Button and Functions For Details Tab"

        /// <summary>
        /// Rebuilds the summary tab from the product detail rows: group, fill summary rows, then
        /// link detail rows back to them.
        /// </summary>
        public void AddingSummaryTabValuesForRetailPurchaseVouchers()
        {
            // Old summary rows are dropped first so repeated calls do not pile up duplicates. When
            // the product list is empty nothing else runs, so the summary grid is left empty while
            // _summaryFooterData keeps its previous totals.
            _retailPurchaseVouchersSummaryBodyDataSource.Clear();
            if (_retailPurchaseVouchersProductsBodyDataSource != null && _retailPurchaseVouchersProductsBodyDataSource.Count > 0)
            {
                // Rows sharing every key field (ids, rates, style numbers, Add, Less and the other
                // listed columns) fall into one group. Only Qty, Add and Less are summed; every
                // other attribute is copied from the key. Because Add and Less are also key
                // fields, a group's Add is that shared value times the row count: two rows each
                // with Add 5 give Add 10. MRP, CST, cess and PartNo2 are part of this key but not
                // of the name-based key used in AddingSummaryTabValues.
                var summary = new
                XElement(
                    new XElement("Summary",
                        from t in _retailPurchaseVouchersProductsBodyDataSource
                        group t by new { product = t.Product.BaseData.Id, rate = t.SalesRate, size = t.SizeCommonmstData.Id, brand = t.Brand.Id, category = t.Category.Id, subCategory = t.SubCategory.Id, style = t.Style.Id, variant = t.Variant.Id, styleNo = t.StyleNo, partNo2 = t.PartNo2, type = t.Type.Id, subType = t.SubType.Id, color = t.Color.Id, margin = t.Margin, purchaseRate = t.Rate, mRP = t.MRP, discRate = t.DiscRate, vatrate = t.VATRate, strate = t.STRate, cstrate = t.CSTRate, cessrate = t.CessRate, add = t.Add, less = t.Less, sDiscRate = t.SDiscRate } into grp
                        select new XElement("SummaryData",
                        new XAttribute("Product", grp.Key.product),
                        new XAttribute("Qty", grp.Sum(c => Convert.ToDecimal(c.Qty))),
                        new XAttribute("SalesRate", grp.Key.rate),
                        new XAttribute("PurchaseRate", grp.Key.purchaseRate),
                        new XAttribute("MRP", grp.Key.mRP),
                        new XAttribute("DiscRate", grp.Key.discRate),
                        new XAttribute("VATRate", grp.Key.vatrate),
                        new XAttribute("STRate", grp.Key.strate),
                        new XAttribute("CSTRate", grp.Key.cstrate),
                        new XAttribute("CessRate", grp.Key.cessrate),
                        new XAttribute("Add", grp.Sum(c => Convert.ToDecimal(c.Add))),
                        new XAttribute("Less", grp.Sum(c => Convert.ToDecimal(c.Less))),
                        new XAttribute("Size", grp.Key.size),
                        new XAttribute("Brand", grp.Key.brand),
                        new XAttribute("Category", grp.Key.category),
                        new XAttribute("SubCategory", grp.Key.subCategory),
                        new XAttribute("Style", grp.Key.style),
                        new XAttribute("StyleNo", grp.Key.styleNo),
                        new XAttribute("PartNo2", grp.Key.partNo2),
                        new XAttribute("Type", grp.Key.type),
                        new XAttribute("SubType", grp.Key.subType),
                        new XAttribute("Color", grp.Key.color),
                        new XAttribute("Margin", grp.Key.margin),
                        new XAttribute("SDiscRate", grp.Key.sDiscRate),
                        new XAttribute("Variant", grp.Key.variant))));

                // HasElements is true once at least one group was produced. Filling must run
                // before assignment, because the assignment reads the ReferenceRNo values that the
                // fill step sets on the new summary rows.
                if (summary != null && summary.HasElements)
                {
                    FillingSummaryTabValuesForPurchaseVouchers(summary);
                    AssignReferenceRowNoToDetailsTabForPurchaseVouchers();
                }
            }
        }

        /// <summary>
        /// Turns each SummaryData element, in document order, into a RetailPurchaseVouchersBodyData
        /// row. Numeric attributes are parsed back with Convert.ToDecimal, and id attributes are
        /// passed to lh to get the row's related objects.
        /// </summary>
        private void FillingSummaryTabValuesForPurchaseVouchers(XElement data)
        {
            // Counts from zero and is incremented before use, so the first summary row gets
            // ReferenceRNo 1, the second 2, and so on.
            int runningNo = 0;
            foreach (XElement dr in data.Elements())
            {
                runningNo++;
                RetailPurchaseVouchersBodyData retailPurchaseVouchers = new RetailPurchaseVouchersBodyData(this);
                retailPurchaseVouchers.Product = lh.GetItemMstData(dr.Attribute("Product").Value);
                retailPurchaseVouchers.Qty = Convert.ToDecimal(dr.Attribute("Qty").Value);
                retailPurchaseVouchers.Rate = Convert.ToDecimal(dr.Attribute("PurchaseRate").Value);
                // MRP and PartNo2 are only read when their attribute is present. Every other
                // attribute is read directly and must exist in the element.
                if(dr.Attribute("MRP") != null)
                    retailPurchaseVouchers.MRP = Convert.ToDecimal(dr.Attribute("MRP").Value);
                retailPurchaseVouchers.DiscRate = Convert.ToDecimal(dr.Attribute("DiscRate").Value);
                retailPurchaseVouchers.VATRate = Convert.ToDecimal(dr.Attribute("VATRate").Value);
                retailPurchaseVouchers.STRate = Convert.ToDecimal(dr.Attribute("STRate").Value);
                retailPurchaseVouchers.CSTRate = Convert.ToDecimal(dr.Attribute("CSTRate").Value);
                retailPurchaseVouchers.CessRate = Convert.ToDecimal(dr.Attribute("CessRate").Value);
                retailPurchaseVouchers.Margin = Convert.ToDecimal(dr.Attribute("Margin").Value);
                retailPurchaseVouchers.SalesRate = Convert.ToDecimal(dr.Attribute("SalesRate").Value);
                retailPurchaseVouchers.SDiscRate = Convert.ToDecimal(dr.Attribute("SDiscRate").Value);
                retailPurchaseVouchers.Add = Convert.ToDecimal(dr.Attribute("Add").Value);
                retailPurchaseVouchers.Less = Convert.ToDecimal(dr.Attribute("Less").Value);
                retailPurchaseVouchers.Brand = lh.GetCommonMstData(dr.Attribute("Brand").Value);
                retailPurchaseVouchers.Category = lh.GetCommonMstData(dr.Attribute("Category").Value);
                retailPurchaseVouchers.SubCategory = lh.GetCommonMstData(dr.Attribute("SubCategory").Value);
                retailPurchaseVouchers.StyleNo = dr.Attribute("StyleNo").Value;
                if (dr.Attribute("PartNo2") != null)
                    retailPurchaseVouchers.PartNo2 = dr.Attribute("PartNo2").Value;
                retailPurchaseVouchers.Style = lh.GetCommonMstData(dr.Attribute("Style").Value);
                retailPurchaseVouchers.Variant = lh.GetCommonMstData(dr.Attribute("Variant").Value);
                // Both SizeCommonmstData and Size.BaseData are filled from the same Size
                // attribute. The grouping keys on SizeCommonmstData, while the back-reference
                // match compares Size.BaseData.
                retailPurchaseVouchers.SizeCommonmstData = lh.GetCommonMstData(dr.Attribute("Size").Value);
                retailPurchaseVouchers.Size.BaseData = lh.GetCommonMstData(dr.Attribute("Size").Value);
                retailPurchaseVouchers.Color = lh.GetCommonMstData(dr.Attribute("Color").Value);
                retailPurchaseVouchers.Type = lh.GetCommonMstData(dr.Attribute("Type").Value);
                retailPurchaseVouchers.SubType = lh.GetCommonMstData(dr.Attribute("SubType").Value);
                retailPurchaseVouchers.ReferenceRNo = runningNo;
                _retailPurchaseVouchersSummaryBodyDataSource.Add(retailPurchaseVouchers);
                // Refreshing inside the loop means the footer is recomputed once per row; only the
                // value after the last iteration covers every row.
                UpdateSummaryDataForSummaryTabForRetailPurchaseVouchers();
            }
        }
        /// <summary>
        /// Writes each summary row's ReferenceRNo onto the detail rows it matches. Nothing changes
        /// unless both the product list and the summary list are non-null and non-empty.
        /// </summary>
        public void AssignReferenceRowNoToDetailsTabForPurchaseVouchers()
        {
            if (_retailPurchaseVouchersProductsBodyDataSource != null && _retailPurchaseVouchersProductsBodyDataSource.Count > 0)
            {
                if (_retailPurchaseVouchersSummaryBodyDataSource != null && _retailPurchaseVouchersSummaryBodyDataSource.Count > 0)
                {
                    foreach (RetailPurchaseVouchersBodyData data in _retailPurchaseVouchersSummaryBodyDataSource)
                    {
                        // The match compares only a subset of the grouping key: product, size,
                        // brand, category, sub-category, purchase Rate, type, sub-type, style,
                        // variant, StyleNo and color. SalesRate, MRP, discount, tax rates, margin,
                        // Add, Less and PartNo2 are not compared. If two summary rows differ only
                        // in those fields, both match the same detail rows, and the later summary
                        // row's number overwrites the earlier one.
                        var lst = _retailPurchaseVouchersProductsBodyDataSource.Where(n => 
                        n.Product.BaseData.Id.Equals(data.Product.BaseData.Id)
                        && n.Size.BaseData.Id.Equals(data.Size.BaseData.Id)
                        && n.Brand.Id.Equals(data.Brand.Id)
                        && n.Category.Id.Equals(data.Category.Id)
                        && n.SubCategory.Id.Equals(data.SubCategory.Id)
                        && n.Rate.Equals(data.Rate)
                        && n.Type.Id.Equals(data.Type.Id)
                        && n.SubType.Id.Equals(data.SubType.Id)
                        && n.Style.Id.Equals(data.Style.Id)
                        && n.Variant.Id.Equals(data.Variant.Id)
                        && n.StyleNo.Equals(data.StyleNo)
                        && n.Color.Id.Equals(data.Color.Id)
                        ).ToList();

                        if (lst != null && lst.Count > 0)
                        {
                            // Each matching detail row is updated in place, so every detail row in
                            // a group carries the number of its summary row.
                            foreach (RetailPurchaseVouchersBodyData pro in lst)
                            {
                                pro.ReferenceRNo = data.ReferenceRNo;
                            }
                        }
                    }
                }
            }
        }

        #endregion


        #region "Summary Button and Functions For Details Tab"

        /// <summary>
        /// Name-based variant for _debodyDataSource that fills _summaryDataSource. The actual row
        /// creation and back-linking happen in FillingSummaryTabValues and
        /// AssignReferenceRowNoToDetailsTab.
        /// </summary>
        public void AddingSummaryTabValues()
        {
            _summaryDataSource.Clear();
            if (_debodyDataSource != null && _debodyDataSource.Count > 0)
            {
                // The grouping keys on display names (Product.BaseData.Name, Size.BaseData.Name,
                // Brand.Name and so on) rather than ids. Rows whose items share a name but have
                // different ids therefore merge into one group. NetMargin is part of this key, and
                // MRP and the CST, sales-tax and cess rates are not.
                var summary = new
                XElement(
                    new XElement("Summary",
                        from t in _debodyDataSource
                        group t by new { product = t.Product.BaseData.Name, rate = t.SalesRate, size = t.Size.BaseData.Name, brand = t.Brand.Name, category = t.Category.Name, subCategory = t.SubCategory.Name, style = t.Style.Name, variant = t.Variant.Name, styleNo = t.StyleNo, type = t.Type.Name, subType = t.SubType.Name, color = t.Color.Name, margin = t.Margin, netMargin = t.NetMargin, purchaseRate = t.Rate, discRate = t.DiscRate, vatrate = t.VATRate, add = t.Add, less = t.Less, sDiscRate = t.SDiscRate } into grp
                        select new XElement("SummaryData",
                        new XAttribute("Product", grp.Key.product),
                        new XAttribute("Qty", grp.Sum(c => Convert.ToDecimal(c.Qty))),
                        new XAttribute("SalesRate", grp.Key.rate),
                        new XAttribute("PurchaseRate", grp.Key.purchaseRate),
                        new XAttribute("DiscRate", grp.Key.discRate),
                        new XAttribute("VATRate", grp.Key.vatrate),
                        new XAttribute("Add", grp.Sum(c => Convert.ToDecimal(c.Add))),
                        new XAttribute("Less", grp.Sum(c => Convert.ToDecimal(c.Less))),
                        new XAttribute("Size", grp.Key.size),
                        new XAttribute("Brand", grp.Key.brand),
                        new XAttribute("Category", grp.Key.category),
                        new XAttribute("SubCategory", grp.Key.subCategory),
                        new XAttribute("Style", grp.Key.style),
                        new XAttribute("StyleNo", grp.Key.styleNo),
                        new XAttribute("Type", grp.Key.type),
                        new XAttribute("SubType", grp.Key.subType),
                        new XAttribute("Color", grp.Key.color),
                        new XAttribute("Margin", grp.Key.margin),
                        new XAttribute("NetMargin", grp.Key.netMargin),
                        new XAttribute("SDiscRate", grp.Key.sDiscRate),
                        new XAttribute("Variant", grp.Key.variant))));

                // Same order as the retail purchase path: fill the summary rows first, then assign
                // their reference numbers back to the detail rows.
                if (summary != null && summary.HasElements)
                {
                    FillingSummaryTabValues(summary);
                    AssignReferenceRowNoToDetailsTab();
                }
            }
        }
        #endregion
    }
}
