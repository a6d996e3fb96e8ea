/*
 * Builds the XML fragments that save a production purchase order, and rebuilds the grid rows from
 * previously saved XML. The builders read `_bodyDataSource` rows and header fields and stamp
 * `_transId` on every element. The product builder writes each included row's `RNo` back onto the
 * row. The pending builder advances the shared `_pendingId` counter. On the reload path,
 * `FillingValuesForClientSystemsRSRB` sorts an edited document's sections and hands Products plus
 * the Pending, Voucher and optional Header sections to `BodyFillingValuesForRSRB`, which recreates
 * rows with pending links and balances. `GetTotalValuesOfOtherCostsAndLandedCostPerUnit` fills the
 * totals that the line-wise cost builder later serialises.
 */
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class ProductionFENTAZAPurchaseViewModel
    {
        /// <summary>
        /// Produces one `ProductsData` element per body row that orders a positive quantity for the
        /// given branch and vendor. The rows are numbered from 1 in grid order, so the same filter
        /// in `GetPendingDataXElementForPOH` yields matching `RNo` values for the pending records.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForPOH(CommonMstData branch, CommonMstData party) 
        {
            XElement prodcutsXEle = new XElement("Products");

            // Counts only the rows that pass the filter, so `RNo` has no gaps. For example, if
            // rows 1 and 3 qualify, they get 1 and 2.
            int countVariable = 0;
            foreach (ProductionFENTAZAPurchaseBodyData rowData in _bodyDataSource)
            {
                // Rows with zero or negative `POQty` are skipped whatever their branch or vendor,
                // so a call can return an empty Products element.
                if (rowData.POQty > 0 &&
                    rowData.Branch.Id.Equals(branch.Id) &&
                    rowData.vendor.Id.Equals(party.Id))
                {
                    countVariable++;
                    // The row's own `RNo` is overwritten, so after the call it holds the row's
                    // position within this branch/vendor group. Rows that fail the filter keep
                    // whatever `RNo` they had before.
                    rowData.RNo = countVariable;

                    // Values not taken from the row or header are fixed zeros or empty strings.
                    // Agent and transporter come from the header, so they are the same on every
                    // row. Date1 to Date3 are today's local date in yyyy-MM-dd form, so two calls
                    // on different days produce different output.
                    XElement prodcutsDataXEle = new XElement("ProductsData",
                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.FENTAZAPurchaseOrder)),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", countVariable),
                            new XAttribute("PendingId", rowData.PendingId),
                            new XAttribute("ProductId", rowData.Product.Id),
                            new XAttribute("ContraAccountId", rowData.ContraAccount.Id),
                            new XAttribute("UnitId", rowData.Unit.Id),
                            new XAttribute("Qty", rowData.POQty),
                            new XAttribute("CF", rowData.CF),
                            new XAttribute("FreeUnitId", 0),
                            new XAttribute("FreeQty", 0),
                            new XAttribute("FreeCF", 0),
                            new XAttribute("MRP", rowData.MRP),
                            new XAttribute("MRPAmount", rowData.MRPAmount),
                            new XAttribute("Rate", rowData.Rate),
                            new XAttribute("Gross", rowData.Gross),
                            new XAttribute("DiscRate", rowData.DiscRate),
                            new XAttribute("Disc", rowData.Disc),
                            new XAttribute("AddlDiscRate", 0d),
                            new XAttribute("AddlDisc", 0d),
                            new XAttribute("GrossMinusDisc", rowData.GrossMinusDisc),
                            new XAttribute("AssVal", rowData.AssVal),
                            new XAttribute("ServiceTaxRate", rowData.STRate),
                            new XAttribute("ServiceTax", rowData.ST),
                            new XAttribute("BEDRate", 0d), 
                            new XAttribute("BED", 0d),
                            new XAttribute("EdCessRate", rowData.EdCessRate),
                            new XAttribute("EdCess", rowData.EdCess),
                            new XAttribute("SHEdCessRate", rowData.SHEdCessRate),
                            new XAttribute("SHEdCess", rowData.SHEdCess),
                            new XAttribute("CSTRate", rowData.CSTRate),
                            new XAttribute("CST", rowData.CST),
                            new XAttribute("VATRate", rowData.VATRate),
                            new XAttribute("VAT", rowData.VAT),
                            new XAttribute("Net", rowData.Net),
                            new XAttribute("LocationId", rowData.Location.Id),
                            new XAttribute("WarehouseId", 0),
                            new XAttribute("AgentId", _headerData.Agent.Id),
                            new XAttribute("TransporterId", _headerData.Transporter.Id),
                            new XAttribute("ExecutiveId", rowData.Executive.Id),
                            new XAttribute("DepartmentId", 0),
                            new XAttribute("DivisionId", 0),
                            new XAttribute("ProjectId", 0),
                            new XAttribute("ProfitCentreId", 0),
                            new XAttribute("CostCentreId", 0),
                            new XAttribute("BinId", 0),
                            new XAttribute("AreaId", 0),
                            new XAttribute("BeatId", 0),
                            new XAttribute("RouteId", 0),
                            new XAttribute("LineInfo", rowData.LineInfo),
                            new XAttribute("SizeId", rowData.Size.Id),
                            new XAttribute("DueDate", rowData.DueDateAsString),
                            new XAttribute("ColorId", rowData.Color.Id),
                            new XAttribute("Narration1", rowData.Narration1),
                            new XAttribute("Narration2", string.Empty),
                            new XAttribute("Narration3", string.Empty),
                            new XAttribute("Narration4", string.Empty),
                            new XAttribute("Narration5", string.Empty),
                            new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("CustomsDutyRate", decimal.Zero),
                            new XAttribute("CustomsDuty", decimal.Zero),
                            new XAttribute("AddlDutyRate", decimal.Zero),
                            new XAttribute("AddlDuty", decimal.Zero),
                            new XAttribute("TypeId", 0),
                            new XAttribute("SubTypeId", 0),

                            new XAttribute("StyleId", 0),
                            new XAttribute("VariantId", 0),
                            new XAttribute("MarginRate", decimal.Zero),
                            new XAttribute("SDiscRate", decimal.Zero),
                            new XAttribute("RackId", 0),
                            new XAttribute("StyleNo", string.Empty),
                            new XAttribute("UPLUG", 0));
                    // Elements are appended in grid order, so document order matches ascending
                    // `RNo`.
                    prodcutsXEle.Add(prodcutsDataXEle);
                }
            }

            return prodcutsXEle;
        }

        /// <summary>
        /// Builds one Pending record per included row. Rows are filtered by branch, vendor and
        /// positive PO quantity, as the product rows are.
        /// </summary>
        public XElement GetPendingDataXElementForPOH(PendingType pendingType, CommonMstData branch, CommonMstData party)
        {
            XElement pendingXEle = new XElement("Pending");

            int countVariable = 0;
            foreach (ProductionFENTAZAPurchaseBodyData rowData in _bodyDataSource)
            {
                if (rowData.POQty > 0 &&
                    rowData.Branch.Id.Equals(branch.Id) &&
                    rowData.Vendor.Id.Equals(party.Id))
                {
                    countVariable++;
                    // `_pendingId` is a field and is never reset here. Each included row takes the
                    // next value, and repeated calls for several branch/vendor pairs keep counting
                    // upward. For example, if it starts at 10 and two rows qualify, they get 11
                    // and 12 and the field ends at 12.
                    _pendingId++;

                    XElement pendingDataXEle = new XElement("PendingData",
                        new XAttribute("PendingId", _pendingId),
                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.FENTAZAPurchaseOrder)),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", countVariable),
                        new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                        new XAttribute("PendingBranchId", branch.Id),
                        new XAttribute("PendingBaseId", party.Id),
                        new XAttribute("PendingItemId", rowData.Product.Id),
                        new XAttribute("PendingValue", rowData.POQty),
                        new XAttribute("PendingToBranchId", 0));
                    // The pending value recorded is the ordered quantity `POQty`, tagged with the
                    // caller's `pendingType`.
                    pendingXEle.Add(pendingDataXEle);
                }
            }

            return pendingXEle;
        }

        /// <summary>
        /// Emits one `PendingSetoffData` element per row linked to an earlier pending record, for a
        /// single vendor. Unlike the product and pending builders, this one does not filter by
        /// branch.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForPOH(CommonMstData party)
        {
            XElement pendingSetoffXEle = new XElement("PendingSetoff");

            int countVariable = 0;
            foreach (ProductionFENTAZAPurchaseBodyData rowData in _bodyDataSource)
            {
                // A row qualifies only if it already carries a `PendingId` and has a positive
                // `PendingPRQty`. Rows created fresh on this order have no pending link and are
                // excluded.
                if (rowData.PendingId > 0 &&
                    rowData.PendingPRQty > decimal.Zero &&
                    rowData.vendor.Id.Equals(party.Id))
                {
                    countVariable++;

                    // The set-off amount written is the row's `POQty`, not `PendingPRQty`;
                    // `PendingPRQty` only decides whether the row is included.
                    XElement pendingSetoffDataXEle = new XElement("PendingSetoffData",
                        new XAttribute("PendingId", rowData.PendingId),
                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.FENTAZAPurchaseOrder)),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", countVariable),
                        new XAttribute("PendingSetoffValue", rowData.POQty));
                    pendingSetoffXEle.Add(pendingSetoffDataXEle);
                }
            }

            return pendingSetoffXEle;
        }

        /// <summary>
        /// Lists every vendor attached to every product row, with lead days and a due date,
        /// ignoring the PO quantity.
        /// </summary>
        public XElement GetVendorDataXElementRowWise()
        {
            XElement vendorXEle = new XElement("Vendor");

            foreach (ProductionFENTAZAPurchaseBodyData rowData in _bodyDataSource)
            {
                // The counter restarts for each product row, so `RNo` here numbers vendors within
                // one product. Two products with three vendors each both produce `RNo` 1 to 3.
                int countVariable = 0;
                // Rows without a product are skipped along with all their vendor entries.
                if (rowData.Product.Id > 0)
                {
                    foreach (ProductionFENTAZAPurchaseHeaderData vendorRowData in rowData._vendorDataSource)
                    {
                        if (vendorRowData.Party.Id > 0)
                        {                            
                            countVariable++;
                            // The row's `RNo` is overwritten on each vendor, so it ends holding
                            // the count of vendors written for that product.
                            rowData.RNo = countVariable;

                            // The due date is the header date moved forward by the vendor's lead
                            // time in days. With a lead time of 7, the due date is seven days
                            // after the header date.
                            string dueDateAsString = _headerData.Date.AddDays(vendorRowData.LeadTime).ToString("yyyy-MM-dd");
                            // `MenuItemId` here is the `_menuItemId` field, whereas the product,
                            // pending and set-off builders write the fixed purchase-order menu
                            // item.
                            XElement vendorDataXEle = new XElement("VendorData",
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("TransId", _transId),
                                new XAttribute("RNo", countVariable),
                                new XAttribute("ProductId", rowData.Product.Id),
                                new XAttribute("VendorId", vendorRowData.Party.Id),
                                new XAttribute("LeadDays", vendorRowData.LeadTime),
                                new XAttribute("BranchId", _headerData.Branch.Id),
                                new XAttribute("DueDate", dueDateAsString));
                            vendorXEle.Add(vendorDataXEle);
                        }
                    }
                }

            }

            return vendorXEle;
        }

        #region OtherCostsData

        /// <summary>
        /// Serialises the allocated cost figures per line. `TotalValue` and the landed-cost fields
        /// are the values last stored on each row by
        /// `GetTotalValuesOfOtherCostsAndLandedCostPerUnit`, so that method needs to run after
        /// allocations change.
        /// </summary>
        public XElement GetLinewiseOtherCostsDataXEle()
        {
            XElement linewiseOtherCostsXEle = new XElement("LineWiseOtherCosts");

            int countVariable = 0;
            foreach (ProductionFENTAZAPurchaseBodyData rowData in _bodyDataSource)
            {
                // This filter uses `Qty`, not `POQty`, and checks `Product` for null before
                // reading its `Id`, so rows without a product cannot throw here.
                if (rowData.Product != null &&
                    rowData.Product.Id > 0 &&
                    rowData.Qty > decimal.Zero)
                {
                    // `RNo` counts only the lines written here, so it can differ from the `RNo`
                    // assigned by the product builder when the two filters select different rows.
                    countVariable++;
                    XElement linewiseOtherCostsDataXEle = new XElement("LineWiseOtherCostsData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", countVariable),
                            new XAttribute("AlcTaxes", rowData.AllocatedTaxes),
                            new XAttribute("AlcTaxesInCC", rowData.AllocatedTaxesInCC),
                            new XAttribute("AlcCharges", rowData.AllocatedCharges),
                            new XAttribute("AlcChargesInCC", rowData.AllocatedChargesInCC),
                            new XAttribute("AlcDeduction", rowData.AllocatedDeduction),
                            new XAttribute("AlcDeductionInCC", rowData.AllocatedDeductionInCC),
                            new XAttribute("AlcOtherCost", rowData.AllocatedOtherCost),
                            new XAttribute("AlcOtherCostInCC", rowData.AllocatedOtherCostInCC),
                            new XAttribute("TotalValue", rowData.TotalValue),
                            new XAttribute("TotalValueInCC", rowData.TotalValueInCC),
                            new XAttribute("LCPerUnit", rowData.LandedCostPerUnit),
                            new XAttribute("LCPerUnitInCC", rowData.LandedCostPerUnitInCC));
                    linewiseOtherCostsXEle.Add(linewiseOtherCostsDataXEle);
                }
            }

            return linewiseOtherCostsXEle;
        }

        /// <summary>
        /// Always returns exactly one data element, recording how charges/deductions and other
        /// costs are apportioned (by value and by quantity). The flags come from the two header
        /// data objects.
        /// </summary>
        public XElement GetAddToCostValuesDataXEle()
        {
            XElement addToCostValuesXEle = new XElement("AddToCostValues");

            XElement addToCostValuesDataXEle = new XElement("AddToCostValuesData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("CDByValue", _chargesDeductionHeaderData.ByValue),
                    new XAttribute("CDByQty", _chargesDeductionHeaderData.ByQty),
                    new XAttribute("OCByValue", _otherCostsHeaderData.ByValue),
                    new XAttribute("OCByQty", _otherCostsHeaderData.ByQty));
            addToCostValuesXEle.Add(addToCostValuesDataXEle);

            return addToCostValuesXEle;
        }

        #endregion

        #region RSRBFillingValues

        /// <summary>
        /// Splits a saved or edited document into sections. Header, Pending and Voucher are
        /// gathered into one container, and the body is then rebuilt from the Products section.
        /// Elements with any other name are ignored.
        /// </summary>
        public void FillingValuesForClientSystemsRSRB(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            XElement editedOnlyDataXEle = new XElement("Data");
            XElement productsXEle = null;
            // `XContainer.Add` copies an element that already has a parent, so collecting sections
            // below leaves `editedDataXEle` unchanged.
            foreach (XElement element in editedDataXEle.Elements())
            {
                if (element.Name.ToString() == "Header")
                {
                    // Header data is passed on only when the grid is being fully cleared. It
                    // supplies `TransitBin` and `TransferedLocation` in
                    // `BodyFillingValuesForRSRB`, so without it those fields are not set.
                    if (requiredClear)
                    {
                        editedOnlyDataXEle.Add(element);
                    }
                }
                else if (element.Name.ToString() == "Products")
                {
                    #region Products

                    // Rows are rebuilt below, once Pending and Voucher elements after Products
                    // are collected.
                    productsXEle = element;

                    #endregion
                }
                else if (element.Name.ToString() == "Pending")
                {
                    #region Pending

                    // Pending records are matched to product rows later by `RNo` and `TransId`.
                    editedOnlyDataXEle.Add(element);

                    #endregion
                }
                else if (element.Name.ToString() == "Voucher")
                {
                    #region Voucher

                    // Voucher records supply the displayed pending voucher number for each product
                    // row, matched by `TransId`.
                    editedOnlyDataXEle.Add(element);

                    #endregion
                }
            }
            // Without a Products section the grid and footer are left untouched. If several
            // Products sections appear, only the last one is used.
            if (productsXEle != null)
            {
                BodyFillingValuesForRSRB(productsXEle, editedOnlyDataXEle, requiredClear);

                // Footer totals are recomputed only after all rows are rebuilt.
                UpdateFooterData();
            }
        }

        /// <summary>
        /// Recreates body rows from `ProductsData` elements and resolves each row's pending link
        /// and open balance. Every attribute read here must be present; `Attribute` returns null
        /// for a missing one, and reading `.Value` then throws.
        /// </summary>
        public void BodyFillingValuesForRSRB(XElement productsXEle, XElement pendingXele, bool clearingRequired)
        {
            // Without clearing, only the last row is dropped before the new rows are appended, so
            // the list must hold at least one row or `RemoveAt(-1)` throws.
            if (clearingRequired) { this._bodyDataSource.Clear(); }
            else { this._bodyDataSource.RemoveAt(this._bodyDataSource.Count - 1); }

            foreach (XElement productsDataXEle in productsXEle.Elements())
            {
                if (productsDataXEle.Name.ToString() == "ProductsData")
                {
                    ProductionFENTAZAPurchaseBodyData bodyData = new ProductionFENTAZAPurchaseBodyData(this);

                    // If no product in `ProductList` has this id, `Product` keeps the value set by
                    // the constructor.
                    List<CommonMstData> productList = ProductList.Where(x => x.Id.Equals(Convert.ToInt64(productsDataXEle.Attribute("ProductId").Value))).ToList();
                    if (productList != null && productList.Count > 0)
                    {
                        bodyData.Product = productList[0];
                    }

                    // `TransId` identifies the source transaction and keys the voucher, header and
                    // pending lookups below.
                    long transId = Convert.ToInt64(productsDataXEle.Attribute("TransId").Value);
                    bodyData.RNo = Convert.ToInt32(productsDataXEle.Attribute("RNo").Value);

                    // The lookups run once per product row over all sections, so the cost grows
                    // with rows times section size.
                    if (pendingXele != null && pendingXele.HasElements)
                    {
                        foreach (XElement pendingSubElement in pendingXele.Elements())
                        {
                            if (pendingSubElement.Name.ToString() == "Voucher")
                            {
                                // Vouchers match on `TransId` alone. When several match, the last
                                // one's series and number win, joined by a space.
                                var result = pendingSubElement.Elements().Where(x => Convert.ToInt64(x.Attribute("TransId").Value).Equals(transId)).ToList();
                                if (result != null && result.Count > 0)
                                {
                                    foreach (XElement voucherEle in result)
                                    {
                                        bodyData.PendingVNo = voucherEle.Attribute("VS").Value + " " + voucherEle.Attribute("VN").Value.ToString();
                                    }
                                }
                            }

                            if (pendingSubElement.Name.ToString() == "Header")
                            {
                                var result = pendingSubElement.Elements().Where(x => Convert.ToInt64(x.Attribute("TransId").Value).Equals(transId)).ToList();
                                if (result != null && result.Count > 0)
                                {
                                    foreach (XElement headerEle in result)
                                    {
                                        // `RouteId` and `LocationId` from the matching header
                                        // become the row's transit bin and transferred location.
                                        // If several headers match, the last one wins.
                                        bodyData.TransitBin = lh.GetCommonMstData(headerEle.Attribute("RouteId").Value);
                                        bodyData.TransferedLocation = lh.GetCommonMstData(headerEle.Attribute("LocationId").Value);
                                    }
                                }
                            }

                            if (pendingSubElement.Name.ToString() == "Pending")
                            {
                                // Pending records must match both the row's `RNo` and `TransId`,
                                // because one transaction holds one pending record per row.
                                var result = pendingSubElement.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(bodyData.RNo) && Convert.ToInt64(x.Attribute("TransId").Value).Equals(transId)).ToList();
                                if (result != null && result.Count > 0)
                                {
                                    foreach (XElement pendingEle in result)
                                    {
                                        bodyData.PendingId = Convert.ToInt64(pendingEle.Attribute("PendingId").Value);
                                        // If no pending record matches, `PendingId` and
                                        // `PendingQty` keep their constructor values, and those
                                        // values drive the set-off lookup below.
                                        bodyData.PendingQty = Convert.ToDecimal(pendingEle.Attribute("PendingValue").Value);
                                    }
                                }
                            }
                        }
                    }

                    // Fetches every stored set-off against this pending id and sums their values.
                    // An empty result sums to zero.
                    var pendingSetoffDataXele = tvH.GetXElementListDataByGivenTableNameandAttribute("PendingSetoff.xml", "PendingId", bodyData.PendingId.ToString());
                    decimal pendingSetOffValue = pendingSetoffDataXele.Select(x => Convert.ToDecimal(x.Attribute("PendingSetoffValue").Value)).Sum();

                    // The open balance is the pending quantity minus all set-offs. For example,
                    // pending 100 with set-offs of 30 and 20 leaves 50.
                    bodyData.PendingBalanceQty = bodyData.PendingQty - pendingSetOffValue;

                    bodyData.Unit = lh.GetCommonMstData(productsDataXEle.Attribute("UnitId").Value);
                    // The new row's quantity is the remaining balance, not the quantity stored in
                    // the `ProductsData` element.
                    bodyData.Qty = bodyData.PendingBalanceQty;

                    bodyData.Executive = lh.GetCommonMstData(productsDataXEle.Attribute("ExecutiveId").Value);
                    // An `ExecutiveId` that resolves to id 0 falls back to the header's executive.
                    if (bodyData.Executive.Id == 0) { bodyData.Executive = _headerData.Executive; }

                    bodyData.LineInfo = productsDataXEle.Attribute("LineInfo").Value;

                    // Rows are appended in document order after any rows kept by the partial
                    // clear.
                    this._bodyDataSource.Add(bodyData);
                }
            }
        }

        #endregion

        #region OtherCostValus

        /// <summary>
        /// Computes each row's total value and landed cost per unit, in document and company
        /// currency, then refreshes the footer.
        /// </summary>
        public void GetTotalValuesOfOtherCostsAndLandedCostPerUnit()
        {
            foreach (ProductionFENTAZAPurchaseBodyData bodyData in _bodyDataSource)
            {
                // Deductions are subtracted and the other allocations are added. For example,
                // `AssVal` 1000, charges 50, deduction 20, other cost 30 and taxes 100 give 1160.
                bodyData.TotalValue = bodyData.AssVal +
                    bodyData.AllocatedCharges - bodyData.AllocatedDeduction + 
                    bodyData.AllocatedOtherCost + bodyData.AllocatedTaxes;

                // Company-currency figures multiply by the header exchange rate. With a rate of 2,
                // 1160 becomes 2320.
                bodyData.TotalValueInCC = _headerData.ExchangeRate * bodyData.TotalValue;

                // Decimal division by zero throws, so rows with zero or negative quantity get a
                // landed cost of zero instead. With quantity 10, 1160 gives 116 per unit, or 232
                // at rate 2.
                if (bodyData.Qty > decimal.Zero)
                {
                    bodyData.LandedCostPerUnit = bodyData.TotalValue / bodyData.Qty;
                    bodyData.LandedCostPerUnitInCC = _headerData.ExchangeRate * bodyData.LandedCostPerUnit;
                }
                else
                {
                    bodyData.LandedCostPerUnit = decimal.Zero;
                    bodyData.LandedCostPerUnitInCC = decimal.Zero;
                }
            }

            // Footer totals are refreshed once, after every row's values are updated.
            UpdateFooterData();
        }

        #endregion
    }
}
