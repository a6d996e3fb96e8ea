/*
 * Turns the purchase voucher grid into XElement blocks for saving, and rebuilds grid rows from
 * saved XML. Each Get method walks _bodyDataSource, keeps only the rows that pass its filter,
 * numbers the kept rows with a running RNo and adds one child element per row under a named root.
 * The Products and Vendor builders also write that RNo back onto each row, and
 * GetLinewiseOtherCostsDataXEle later emits it. FillingValuesForClientSystemsRSRB splits an edited
 * document into its Products block and the surrounding Header, Pending and Voucher blocks.
 * BodyFillingValuesForRSRB then builds new rows from Products, joining them to those blocks by
 * TransId and RNo. GetTotalValuesOfOtherCostsAndLandedCostPerUnit recomputes per-row totals, and
 * the footer is refreshed after a rebuild or a recompute.
 */
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using TalleTor.LandevelEnums;
using System.Xml.Linq;
using System.Windows;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace PrivoLia.TransactionsModel
{
    #region PurchaseVouchersViewModel
    public partial class PurchaseVouchersViewModel
    {
        /// <summary>
        /// Builds the Products block for one branch and one vendor. A row is included only if its
        /// POQty is positive, its Branch Id equals branch.Id and its vendor Id equals party.Id.
        /// Many columns are written as fixed zeros or empty strings rather than taken from the row.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForPOH(CommonMstData branch, CommonMstData party)
        {
            XElement productsDataXEle = new XElement("Products");
            // RNo counts only the included rows. For example, three matching rows with POQty 5, 0
            // and 3 produce ProductsData with RNo 1 and 2, because the row with zero quantity is
            // skipped.
            int rNo = 0;
            foreach (PurchaseVouchersBodyData item in _bodyDataSource)
            {
                if (item.POQty > 0)
                {
                    if (item.Branch.Id.Equals(branch.Id))
                    {
                        if (item.vendor.Id.Equals(party.Id))
                        {
                            rNo++;
                            // The number is stored back on the row, so
                            // GetLinewiseOtherCostsDataXEle emits the same RNo as the ProductsData
                            // element.
                            item.RNo = rNo;
                            // MenuItemId is always the purchase order header value here, not
                            // _menuItemId. Agent and Transporter come from the header, and Date1
                            // to Date3 are all today's date as yyyy-MM-dd.
                            XElement xele = new XElement("ProductsData",
                                 new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseOrderHeader)),
                                 new XAttribute("TransId", _transId),
                                 new XAttribute("RNo", rNo),
                                 new XAttribute("PendingId", item.PendingId),
                                 new XAttribute("ProductId", item.Product.Id),
                                 new XAttribute("ContraAccountId", item.ContraAccount.Id),
                                 new XAttribute("UnitId", item.Unit.Id),
                                 new XAttribute("Qty", item.POQty),
                                 new XAttribute("CF", item.CF),
                                 new XAttribute("FreeUnitId", 0),
                                 new XAttribute("FreeQty", 0),
                                 new XAttribute("FreeCF", 0),
                                 new XAttribute("MRP", item.MRP),
                                 new XAttribute("MRPAmount", item.MRPAmount),
                                 new XAttribute("Rate", item.Rate),
                                 new XAttribute("Gross", item.Gross),
                                 new XAttribute("DiscRate", item.DiscRate),
                                 new XAttribute("Disc", item.Disc),
                                 new XAttribute("AddlDiscRate", 0.00),
                                 new XAttribute("AddlDisc", 0.00),
                                 new XAttribute("GrossMinusDisc", item.GrossMinusDisc),
                                 new XAttribute("AssVal", item.AssVal),
                                 new XAttribute("ServiceTaxRate", item.STRate),
                                 new XAttribute("ServiceTax", item.ST),
                                 new XAttribute("BEDRate", 0.00),
                                 new XAttribute("BED", 0.00),
                                 new XAttribute("EdCessRate", item.EdCessRate),
                                 new XAttribute("EdCess", item.EdCess),
                                 new XAttribute("SHEdCessRate", item.SHEdCessRate),
                                 new XAttribute("SHEdCess", item.SHEdCess),
                                 new XAttribute("CSTRate", item.CSTRate),
                                 new XAttribute("CST", item.CST),
                                 new XAttribute("VATRate", item.VATRate),
                                 new XAttribute("VAT", item.VAT),
                                 new XAttribute("Net", item.Net),
                                 new XAttribute("LocationId", item.Location.Id),
                                 new XAttribute("WarehouseId", 0),
                                 new XAttribute("AgentId", _headerData.Agent.Id),
                                 new XAttribute("TransporterId", _headerData.Transporter.Id),
                                 new XAttribute("ExecutiveId", item.Executive.Id),
                                 new XAttribute("DepartmentId", 0),
                                 new XAttribute("DivisionId", 0),
                                 new XAttribute("ProjectId", 0),
                                 new XAttribute("ProfitCentreId", 0),
                                 new XAttribute("CostCentreId", 0),
                                 new XAttribute("BinId", 0),
                                 new XAttribute("AreaId", 0),
                                 new XAttribute("BeatId", 0),
                                 new XAttribute("RouteId", 0),
                                 new XAttribute("LineInfo", item.LineInfo),
                                 new XAttribute("SizeId", item.Size.Id),
                                 new XAttribute("DueDate", item.DueDateAsString),
                                 new XAttribute("ColorId", item.Color.Id),
                                 new XAttribute("Narration1", item.Narration1),
                                 new XAttribute("Narration2", string.Empty),
                                 new XAttribute("Narration3", string.Empty),
                                 new XAttribute("Narration4", string.Empty),
                                 new XAttribute("Narration5", string.Empty),
                                 new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                                 new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                 new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                 new XAttribute("CustomsDutyRate", 0.00m),
                                 new XAttribute("CustomsDuty", 0.00m),
                                 new XAttribute("AddlDutyRate", 0.00m),
                                 new XAttribute("AddlDuty", 0.00m),
                                 new XAttribute("TypeId", 0),
                                 new XAttribute("SubTypeId", 0),
                                 new XAttribute("StyleId", 0),
                                 new XAttribute("VariantId", 0),
                                 new XAttribute("MarginRate",0.00m),
                                 new XAttribute("SDiscRate",0.00m),
                                 new XAttribute("RackId",0),
                                 new XAttribute("StyleNo", string.Empty),
                                 new XAttribute("UPLUG", 0)

                            );
                            productsDataXEle.Add(xele);
                        }
                    }
                }
            }
            // If no row passes the filters, the result is an empty Products element.
            return productsDataXEle;

        }

        /// <summary>
        /// Creates one pending record per included row with a fresh PendingId taken from the
        /// running _pendingId counter. Each call advances that counter, so calling it again for the
        /// same data produces new ids. Rows are filtered by branch and vendor, as the product rows
        /// are.
        /// </summary>
        public XElement GetPendingDataXElementForPOH(PendingType pendingType, CommonMstData branch, CommonMstData party)
        {
            // New pending ids come from _pendingId, which is shared across calls. Calling this for
            // several branch and vendor pairs in turn gives ids that never repeat within the view
            // model.
            XElement pendingDataXEle = new XElement("Pending");

            // RNo numbers the included rows in source order. BodyFillingValuesForRSRB matches
            // PendingData to ProductsData by this RNo together with TransId.
            int rNo = 0;
            foreach (PurchaseVouchersBodyData item in _bodyDataSource)
            {
                if (item.POQty > 0)
                {
                    if (item.Branch.Id.Equals(branch.Id) && item.Vendor.Id.Equals(party.Id))
                    {
                        rNo++;
                        // The counter is advanced before it is used, so the first record gets the
                        // previous value plus one.
                        _pendingId++;
                        XElement pendingData = new XElement("PendingData",
                                                        new XAttribute("PendingId", _pendingId),
                                                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseOrderHeader)),
                                                        new XAttribute("TransId", this._transId),
                                                        new XAttribute("RNo", rNo),
                                                        new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                                        new XAttribute("PendingBranchId", branch.Id),
                                                        new XAttribute("PendingBaseId", party.Id),
                                                        new XAttribute("PendingItemId", item.Product.Id),
                                                        new XAttribute("PendingValue", item.POQty),
                                                        new XAttribute("PendingToBranchId", 0)
                                                    );



                        pendingDataXEle.Add(pendingData);
                    }
                }

            }
            return pendingDataXEle;

        }

        /// <summary>
        /// Builds set-off records for rows that were loaded from an earlier pending entry. Only
        /// rows with a positive PendingId and a positive PendingPRQty are kept. The filter checks
        /// the vendor only, not the branch.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForPOH(CommonMstData party)
        {


            XElement pendingSetoffDataXEle = new XElement("PendingSetoff");
            int rNo = 0;
            foreach (PurchaseVouchersBodyData item in _bodyDataSource)
            {
                if (item.PendingId > 0 && item.PendingPRQty > 0)
                {
                    if (item.vendor.Id.Equals(party.Id))
                    {
                        // The RNo here counts only the set-off rows, so it need not equal the
                        // row's RNo in the Products block.
                        rNo++;
                        // The set-off reuses the row's existing PendingId. The value it records is
                        // POQty, not PendingPRQty.
                        XElement pendingSetoffData = new XElement("PendingSetoffData",
                                                                new XAttribute("PendingId", item.PendingId),
                                                                new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseOrderHeader)),
                                                                new XAttribute("TransId", this._transId),
                                                                new XAttribute("RNo", rNo),
                                                                new XAttribute("PendingSetoffValue", item.POQty)
                                                            );
                        pendingSetoffDataXEle.Add(pendingSetoffData);
                    }
                }
            }
            return pendingSetoffDataXEle;

        }


        /// <summary>
        /// Emits one VendorData element for each pair of product and vendor. A pair is kept when
        /// the row's product Id is positive and the entry's Party Id is positive.
        /// </summary>
        public XElement GetVendorDataXElementRowWise()
        {
            XElement vendorDataXEle = new XElement("Vendor");

            foreach (PurchaseVouchersBodyData item in _bodyDataSource)
            {
                // The counter is reset for each body row, so numbering restarts at 1 for every
                // product. After the inner loop, item.RNo holds the count of valid vendors for
                // that row. For example, two vendors give RNo 1 and 2, and item.RNo ends at 2.
                int rNo = 0;
                if (item.Product.Id > 0)
                {
                    foreach (PurchaseVouchersHeaderData item1 in item._vendorDataSource)
                    {
                        if (item1.Party.Id > 0)
                        {
                            // The due date is the header date plus this vendor's lead time. A
                            // LeadTime of 7 moves it seven days past the header date, formatted as
                            // yyyy-MM-dd.
                            string dueDate = _headerData.Date.AddDays(item1.LeadTime).ToString("yyyy-MM-dd");
                            rNo++;
                            item.RNo = rNo;
                            XElement vendorData = new XElement("VendorData",
                                                            new XAttribute("MenuItemId", this._menuItemId),
                                                            new XAttribute("TransId", this._transId),
                                                            new XAttribute("RNo", rNo),
                                                            new XAttribute("ProductId", item.Product.Id),
                                                            new XAttribute("VendorId", item1.Party.Id),
                                                            new XAttribute("LeadDays", item1.LeadTime),
                                                            new XAttribute("BranchId", _headerData.Branch.Id),
                                                            new XAttribute("DueDate", dueDate)
                                                        );
                            vendorDataXEle.Add(vendorData);
                        }

                    }
                }
            }

            return vendorDataXEle;
        }



        /// <summary>
        /// Writes the allocated-cost and landed-cost figures for each row that has a product with a
        /// positive Id and a positive Qty.
        /// </summary>
        public XElement GetLinewiseOtherCostsDataXEle()
        {
            XElement linewiseOtherCostsDataXEle = new XElement("LineWiseOtherCosts");

            int rNo = 0;

            foreach (PurchaseVouchersBodyData item in _bodyDataSource)
            {

                // Product is checked for null first, so a row without a product is skipped instead
                // of failing on the Id check.
                if (item.Product != null)
                {
                    if (item.Product.Id > 0 && item.Qty > 0)
                    {
                        rNo++;
                        // The emitted RNo is the one already stored on the row by an earlier
                        // builder or by the reload, not the local counter. So this method should
                        // run after the row numbers have been assigned.
                        XElement linewiseOtherCostsData = new XElement("LineWiseOtherCostsData",
                                                        new XAttribute("MenuItemId", this._menuItemId),
                                                        new XAttribute("TransId", this._transId),
                                                        new XAttribute("RNo", item.RNo),
                                                        new XAttribute("AlcTaxes", item.AllocatedTaxes),
                                                        new XAttribute("AlcTaxesInCC", item.AllocatedTaxesInCC),
                                                        new XAttribute("AlcCharges", item.AllocatedCharges),
                                                        new XAttribute("AlcChargesInCC", item.AllocatedChargesInCC),
                                                        new XAttribute("AlcDeduction", item.AllocatedDeduction),
                                                        new XAttribute("AlcDeductionInCC", item.AllocatedDeductionInCC),
                                                        new XAttribute("AlcOtherCost", item.AllocatedOtherCost),
                                                        new XAttribute("AlcOtherCostInCC", item.AllocatedOtherCostInCC),
                                                        new XAttribute("TotalValue", item.TotalValue),
                                                        new XAttribute("TotalValueInCC", item.TotalValueInCC),
                                                        new XAttribute("LCPerUnit", item.LandedCostPerUnit),
                                                        new XAttribute("LCPerUnitInCC", item.LandedCostPerUnitInCC)

                                                );
                        linewiseOtherCostsDataXEle.Add(linewiseOtherCostsData);
                    }
                }

            }
            return linewiseOtherCostsDataXEle;

        }

        /// <summary>
        /// Produces a single AddToCostValuesData element. It carries the by-value and by-quantity
        /// settings of the charges and deduction header and of the other-costs header.
        /// </summary>
        public XElement GetAddToCostValuesDataXEle()
        {
            XElement addToCostValuesXEle = new XElement("AddToCostValues");
            XElement addToCostValuesDataXEle = new XElement("AddToCostValuesData",
                                                            new XAttribute("MenuItemId", this._menuItemId),
                                                            new XAttribute("TransId", this._transId),
                                                            new XAttribute("CDByValue", this._chargesDeductionHeaderData.ByValue),
                                                            new XAttribute("CDByQty", this._chargesDeductionHeaderData.ByQty),
                                                            new XAttribute("OCByValue", this._otherCostsHeaderData.ByValue),
                                                            new XAttribute("OCByQty", this._otherCostsHeaderData.ByQty)


                                                        );
            addToCostValuesXEle.Add(addToCostValuesDataXEle);
            return addToCostValuesXEle;
        }

        /// <summary>
        /// Rebuilds the grid from an edited XML document whose direct children are named blocks.
        /// Header is passed on only when requiredClear is true, Pending and Voucher are always
        /// passed on, and Products is held back to drive the row rebuild. The editMode argument is
        /// not read here.
        /// </summary>
        public void FillingValuesForClientSystemsRSRB(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            XElement finalDataXEle = new XElement("Data");
            XElement productsXEle = null;
            // Each name is tested independently. If a block name appears more than once, every
            // Pending, Voucher and Header copy is kept, but only the last Products block is used.
            foreach (XElement blokXele in editedDataXEle.Elements())
            {
                if (blokXele.Name.ToString() == "Header")
                {
                    if (requiredClear)
                    {
                        // Without a full clear, no Header block reaches the rebuild, so TransitBin
                        // and TransferedLocation stay unset on the new rows.
                        finalDataXEle.Add(blokXele);
                    }
                }
                if (blokXele.Name.ToString() == "Products")
                {
                    productsXEle = blokXele;
                }

                if (blokXele.Name.ToString() == "Pending")
                {
                    finalDataXEle.Add(blokXele);
                }
                if (blokXele.Name.ToString() == "Voucher")
                {
                    finalDataXEle.Add(blokXele);
                }

            }
            // Lines are rebuilt once Pending and Voucher elements after Products are collected.
            if (productsXEle != null)
            {
                // finalDataXEle is passed as the pending source, so the rebuild looks up its
                // Voucher, Header and Pending children. If there is no Products block, the grid
                // and footer are left unchanged.
                this.BodyFillingValuesForRSRB(productsXEle, finalDataXEle, requiredClear);
                this.UpdateFooterData();
            }
        }
        /// <summary>
        /// Replaces rows in _bodyDataSource with one new row for each ProductsData element. Each
        /// new row is enriched from the Voucher, Header and Pending blocks, which are found as
        /// children of pendingXele.
        /// </summary>
        public void BodyFillingValuesForRSRB(XElement productsXEle, XElement pendingXele, bool clearingRequired)
        {

            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                // Without clearing, only the last row is removed, typically an empty trailing
                // entry row, and the rebuilt rows are appended after the remaining ones. This step
                // needs at least one row, since RemoveAt with index -1 throws on an empty list.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            foreach (XElement productsDataXEle in productsXEle.Elements())
            {
                if (productsDataXEle.Name.ToString() == "ProductsData")
                {
                    PurchaseVouchersBodyData PurchaseVouchersBodyDataObj = new PurchaseVouchersBodyData(this);

                    // The lookup parses ProductId from the XML and takes the first match in
                    // ProductList. If nothing matches, the list is empty rather than null, and the
                    // row keeps its default Product.
                    List<CommonMstData> productDataList = ProductList.Where(x => x.Id.Equals(Convert.ToInt64(productsDataXEle.Attribute("ProductId").Value))).ToList();
                    if (productDataList != null)
                    {
                        if (productDataList.Count > 0)
                        {
                            PurchaseVouchersBodyDataObj.Product = productDataList[0];
                        }
                    }

                    // TransId and RNo are the join keys for the blocks below. A missing or
                    // non-numeric attribute makes Convert throw.
                    long transId = Convert.ToInt64(productsDataXEle.Attribute("TransId").Value);
                    PurchaseVouchersBodyDataObj.RNo = Convert.ToInt32(productsDataXEle.Attribute("RNo").Value);
                    
                    if (pendingXele != null && pendingXele.HasElements)
                    {
                        foreach (XElement item in pendingXele.Elements())
                        {
                            if (item.Name.ToString() == "Voucher")
                            {
                                // Voucher entries are matched by TransId only. If several match,
                                // the last one sets PendingVNo, formed as VS, a space, then VN.
                                // For example, VS "A" and VN "7" give "A 7".
                                List<XElement> headerXElelist = item.Elements().Where(x => Convert.ToInt64(x.Attribute("TransId").Value).Equals(transId)).ToList();
                                if (headerXElelist != null && headerXElelist.Count > 0)
                                {
                                    foreach (XElement headerXEle in headerXElelist)
                                    {
                                        PurchaseVouchersBodyDataObj.PendingVNo = headerXEle.Attribute("VS").Value + " " + headerXEle.Attribute("VN").Value.ToString();

                                    }
                                }

                            }


                            if (item.Name.ToString() == "Header")
                            {
                                // Header entries are also matched by TransId only. RouteId becomes
                                // the row's TransitBin and LocationId becomes TransferedLocation,
                                // both resolved through lh.
                                List<XElement> headerXElelist = item.Elements().Where(x => Convert.ToInt64(x.Attribute("TransId").Value).Equals(transId)).ToList();
                                if (headerXElelist != null && headerXElelist.Count > 0)
                                {
                                    foreach (XElement headerXEle in headerXElelist)
                                    {

                                        PurchaseVouchersBodyDataObj.TransitBin = lh.GetCommonMstData(headerXEle.Attribute("RouteId").Value); ;
                                        PurchaseVouchersBodyDataObj.TransferedLocation = lh.GetCommonMstData(headerXEle.Attribute("LocationId").Value);

                                    }
                                }

                            }


                            if (item.Name.ToString() == "Pending")
                            {
                                // Pending entries must match both this row's RNo and its TransId.
                                // This is the same numbering that GetPendingDataXElementForPOH
                                // writes.
                                List<XElement> pendingXElelist = item.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(PurchaseVouchersBodyDataObj.RNo) && Convert.ToInt64(x.Attribute("TransId").Value).Equals(transId)).ToList();
                                if (pendingXElelist != null && pendingXElelist.Count > 0)
                                {
                                    foreach (XElement headerXEle in pendingXElelist)
                                    {
                                        // The matching record supplies PendingId and its original
                                        // quantity. If none matches, both keep whatever values the
                                        // new row starts with.
                                        PurchaseVouchersBodyDataObj.PendingId = Convert.ToInt64(headerXEle.Attribute("PendingId").Value);
                                        PurchaseVouchersBodyDataObj.PendingQty = Convert.ToDecimal(headerXEle.Attribute("PendingValue").Value);

                                    }
                                }

                            }

                        }

                    }



                    // Sums PendingSetoffValue over all records returned for this PendingId from
                    // the PendingSetoff.xml lookup. Sum of an empty sequence is 0, so a pending
                    // entry with no set-offs keeps its full quantity.
                    decimal pendingSetoffQty = tvH.GetXElementListDataByGivenTableNameandAttribute("PendingSetoff.xml", "PendingId", PurchaseVouchersBodyDataObj.PendingId.ToString()).Select(x => Convert.ToDecimal(x.Attribute("PendingSetoffValue").Value)).Sum();

                    // The balance is the remaining open quantity. For example, PendingQty 10 with
                    // set-offs of 3 and 2 gives a balance of 5.
                    PurchaseVouchersBodyDataObj.PendingBalanceQty = PurchaseVouchersBodyDataObj.PendingQty - pendingSetoffQty;

                    PurchaseVouchersBodyDataObj.Unit = lh.GetCommonMstData(productsDataXEle.Attribute("UnitId").Value);
                    // The line quantity is set to the open balance, not to the Qty stored in the
                    // ProductsData element, so only the remaining quantity is carried forward.
                    PurchaseVouchersBodyDataObj.Qty = PurchaseVouchersBodyDataObj.PendingBalanceQty;
                    PurchaseVouchersBodyDataObj.Executive = lh.GetCommonMstData(productsDataXEle.Attribute("ExecutiveId").Value);

                    // An executive Id of 0 means none was recorded on the line, so the header's
                    // executive is used instead.
                    if (PurchaseVouchersBodyDataObj.Executive.Id == 0)
                    {
                        PurchaseVouchersBodyDataObj.Executive = _headerData.Executive;

                    }

                    PurchaseVouchersBodyDataObj.LineInfo = productsDataXEle.Attribute("LineInfo").Value;

                    // Rows are appended in the order of the ProductsData elements. The caller,
                    // FillingValuesForClientSystemsRSRB, refreshes the footer afterwards.
                    _bodyDataSource.Add(PurchaseVouchersBodyDataObj);

                }
            }
        }


        /// <summary>
        /// For each row, TotalValue is the assessable value plus allocated charges, other costs and
        /// taxes, minus the allocated deduction. Landed cost per unit is that total divided by Qty.
        /// InCC figures multiply each result by the header ExchangeRate.
        /// </summary>
        public void GetTotalValuesOfOtherCostsAndLandedCostPerUnit()
        {
            foreach (PurchaseVouchersBodyData item in _bodyDataSource)
            {
                // For example, AssVal 100, charges 10, deduction 5, other cost 3 and taxes 12 give
                // a TotalValue of 120.
                item.TotalValue = item.AssVal + item.AllocatedCharges - item.AllocatedDeduction + item.AllocatedOtherCost + item.AllocatedTaxes;
                item.TotalValueInCC = _headerData.ExchangeRate * item.TotalValue;

                // Continuing the example, Qty 4 gives a landed cost of 30 per unit, and an
                // ExchangeRate of 2 gives 60 InCC. Rows with zero or negative Qty get 0 for both
                // values, which also avoids a decimal divide-by-zero exception.
                if (item.Qty > 0)
                {
                    item.LandedCostPerUnit = item.TotalValue / item.Qty;
                    item.LandedCostPerUnitInCC = _headerData.ExchangeRate * item.LandedCostPerUnit;
                }
                else
                {
                    item.LandedCostPerUnit = 0.00m;
                    item.LandedCostPerUnitInCC = 0.00m;
                }
            }

            // The footer is refreshed once, after all rows have their new totals.
            UpdateFooterData();


        }
    }
    #endregion
}
