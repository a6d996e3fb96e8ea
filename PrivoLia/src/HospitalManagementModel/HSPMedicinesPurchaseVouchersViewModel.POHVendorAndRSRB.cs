/*
 * Turns the voucher's body lines into XML blocks for saving purchase orders per branch and vendor:
 * products, pending entries, pending setoffs, vendor lead times, line-wise other costs and
 * add-to-cost flags. It also reloads body lines from an edited XML document, and recomputes landed
 * cost per unit. The row builders read the shared `_bodyDataSource`, `_transId` and header data.
 * Both `GetProductsDataXElementRowWiseForPOH` and `GetVendorDataXElementRowWise` overwrite each
 * line's `RNo`, and `GetLinewiseOtherCostsDataXEle` writes that stored `RNo`, so call order
 * decides the row numbers it emits. `_pendingId` keeps growing across calls on the same instance.
 */
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Linq;
using System;

using PrivoLia.TransactionsModel;
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesPurchaseVouchersViewModel
    {
        /// <summary>
        /// Builds one `ProductsData` element for each body line with a positive PO quantity whose
        /// branch and vendor ids equal the given branch and party ids. Each call numbers rows from
        /// 1. Example: three matching lines where the second has `POQty` 0 get `RNo` 1 and 2. Many
        /// columns are written as fixed zeros or empty strings, and `Date1`–`Date3` carry today's
        /// date as `yyyy-MM-dd`.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForPOH(CommonMstData branch, CommonMstData party)
        {
            XElement productsDataFXml = new XElement("Products");
            int rNo = 0;
            foreach (var item in _bodyDataSource)
            {
                if (item.POQty > 0)
                {
                    if (item.Branch.Id.Equals(branch.Id))
                    {
                        if (item.vendor.Id.Equals(party.Id))
                        {
                            rNo = rNo + 1;
                            // Storing the row number on the line is what later builders such as
                            // `GetLinewiseOtherCostsDataXEle` read back, so a second call with
                            // another branch or party renumbers only the lines it matches.
                            item.RNo = rNo;

                            // `PendingId` here is the line's existing pending id (set when lines
                            // are reloaded from pending data), not the new ids
                            // `GetPendingDataXElementForPOH` issues. Agent and transporter come
                            // from the header, not the line.
                            XElement eachProductData = new XElement("ProductsData",
                              new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.PurchaseOrder)),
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
                              new XAttribute("AddlDiscRate", 0),
                              new XAttribute("AddlDisc", 0),
                              new XAttribute("GrossMinusDisc", item.GrossMinusDisc),
                              new XAttribute("AssVal", item.AssVal),
                              new XAttribute("ServiceTaxRate", item.STRate),
                              new XAttribute("ServiceTax", item.ST),
                              new XAttribute("BEDRate", 0),
                              new XAttribute("BED", 0),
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
                              new XAttribute("CustomsDutyRate", 0),
                              new XAttribute("CustomsDuty", 0),
                              new XAttribute("AddlDutyRate", 0),
                              new XAttribute("AddlDuty", 0),
                              new XAttribute("TypeId", 0),
                              new XAttribute("SubTypeId", 0),
                              new XAttribute("StyleId", 0),
                              new XAttribute("VariantId", 0),
                              new XAttribute("MarginRate", 0),
                              new XAttribute("SDiscRate", 0),
                              new XAttribute("RackId", 0),
                              new XAttribute("StyleNo", string.Empty),
                              new XAttribute("UPLUG", 0));

                            productsDataFXml.Add(eachProductData);
                        }
                    }
                }
            }
            return productsDataFXml;
        }
        /// <summary>
        /// Builds `PendingData` rows recording the ordered quantity as an open pending value, keyed
        /// by the given branch and party, for the same kind of branch/vendor grouping as the
        /// product rows.
        /// </summary>
        public XElement GetPendingDataXElementForPOH(LandevelEnums.PendingType pendingType, CommonMstData branch, CommonMstData party)
        {
            XElement pendingDataFXml = new XElement("Pending");
            int rNo = 0;
            foreach (var item in _bodyDataSource)
            {
                if (item.POQty > 0)
                {
                    // Lines with no ordered quantity make no pending row. Only lines whose branch
                    // matches the branch argument are written.
                    if (item.Branch.Id.Equals(branch.Id) && item.Vendor.Id.Equals(party.Id))
                    {
                        // Row numbers restart at 1 on every call.
                        rNo = rNo + 1;
                        // `_pendingId` is an instance field, so ids keep rising across calls and
                        // across branch/party groups. Example: if it starts at 5 and two groups
                        // write two rows each, they get 6, 7, 8, 9.
                        _pendingId = _pendingId + 1;

                        XElement pendingData = new XElement("PendingData",
                        new XAttribute("PendingId", _pendingId),
                        new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.PurchaseOrder)),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                        new XAttribute("PendingBranchId", branch.Id),
                        new XAttribute("PendingBaseId", party.Id),
                        new XAttribute("PendingItemId", item.Product.Id),
                        new XAttribute("PendingValue", item.POQty),
                        new XAttribute("PendingToBranchId", 0));
                        pendingDataFXml.Add(pendingData);
                    }
                }
            }
            return pendingDataFXml;
        }
        /// <summary>
        /// Builds `PendingSetoffData` rows for lines already linked to a pending entry (`PendingId`
        /// &gt; 0) with a positive `PendingPRQty`, filtered by vendor only; there is no branch test
        /// here.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForPOH(CommonMstData party)
        {
            XElement pendingSetoffDataFXml = new XElement("PendingSetoff");
            int rNo = 0;
            foreach (var item in _bodyDataSource)
            {
                if (item.PendingId > 0 && item.PendingPRQty > 0)
                {
                    if (item.vendor.Id.Equals(party.Id))
                    {
                        rNo = rNo + 1;

                        // The setoff value written is the line's `POQty`. `RNo` counts only the
                        // rows written by this call.
                        XElement pAttributes = new XElement("PendingSetoffData",
                        new XAttribute("PendingId", item.PendingId),
                        new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.PurchaseOrder)),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("PendingSetoffValue", item.POQty));

                        pendingSetoffDataFXml.Add(pAttributes);
                    }
                }
            }
            return pendingSetoffDataFXml;
        }
        /// <summary>
        /// Emits one `VendorData` row per vendor with a positive party id, for each body line with
        /// a positive product id, including each vendor's lead days and expected due date.
        /// </summary>
        public XElement GetVendorDataXElementRowWise()
        {
            XElement vendorXele = new XElement("Vendor");

            foreach (var item in _bodyDataSource)
            {
                // The counter is reset per body line, so vendor rows are numbered 1, 2, … within
                // each product, and several products share the same `RNo` values.
                int rowNo = 0;
                if (item.Product.Id > 0)
                {
                    foreach (var vw in item._vendorDataSource)
                    {
                        if (vw.Party.Id > 0)
                        {
                            // The due date is the header date plus the vendor's lead time in days;
                            // a lead time of 5 gives a date five days after the header date.
                            var dateForToBe = _headerData.Date.AddDays(vw.LeadTime);
                            var _dateForToBe = dateForToBe.ToString("yyyy-MM-dd");
                            rowNo = rowNo + 1;
                            // After the inner loop the line's `RNo` equals the number of vendors
                            // written for it, which replaces any value set by the products
                            // builder.
                            item.RNo = rowNo;
                            XElement vendorData = new XElement("VendorData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", rowNo),
                            new XAttribute("ProductId", item.Product.Id),
                            new XAttribute("VendorId", vw.Party.Id),
                            new XAttribute("LeadDays", vw.LeadTime),
                            new XAttribute("BranchId", _headerData.Branch.Id),
                            new XAttribute("DueDate", _dateForToBe)
                            );
                            vendorXele.Add(vendorData);
                        }
                    }
                }
            }
            return vendorXele;
        }
        /// <summary>
        /// Writes the allocated taxes, charges, deductions and other costs, each in voucher and
        /// company currency, plus total value and landed cost per unit, for each line with a
        /// product and positive `Qty`. The figures come from fields filled by
        /// `GetTotalValuesOfOtherCostsAndLandedCostPerUnit`, so that should run first.
        /// </summary>
        public XElement GetLinewiseOtherCostsDataXEle()
        {
            XElement otherCostsDataxml = new XElement("LineWiseOtherCosts");

            int i = 0;
            foreach (var item in _bodyDataSource)
            {
                if (item.Product != null && item.Product.Id > 0 && item.Qty > 0)
                {
                    i = i + 1;

                    XElement otherCostsData = new XElement("LineWiseOtherCostsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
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
                    new XAttribute("LCPerUnitInCC", item.LandedCostPerUnitInCC));
                    otherCostsDataxml.Add(otherCostsData);

                }
            }
            return otherCostsDataxml;
        }
        /// <summary>
        /// Produces a single row holding the header-level by-value and by-quantity choices for
        /// charges/deductions and for other costs.
        /// </summary>
        public XElement GetAddToCostValuesDataXEle()
        {
            XElement addToCostValuesDataxml = new XElement("AddToCostValues");
            XElement addToCostValuesData = new XElement("AddToCostValuesData",
                 new XAttribute("MenuItemId", _menuItemId),
                 new XAttribute("TransId", _transId),
                 new XAttribute("CDByValue", _chargesDeductionHeaderData.ByValue),
                new XAttribute("CDByQty", _chargesDeductionHeaderData.ByQty),
                new XAttribute("OCByValue", _otherCostsHeaderData.ByValue),
                new XAttribute("OCByQty", _otherCostsHeaderData.ByQty));

            addToCostValuesDataxml.Add(addToCostValuesData);
            return addToCostValuesDataxml;
        }
        /// <summary>
        /// Reloads body lines from an edited document. It gathers the Pending and Voucher children,
        /// and the Header child only when `requiredClear` is true, into a temporary `Data` element,
        /// then rebuilds rows from the Products child.
        /// </summary>
        public void FillingValuesForClientSystemsRSRB(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            XElement header = new XElement("Data");
            XElement products = null;
            foreach (var item in editedDataXEle.Elements())
            {
                if (item.Name.ToString() == "Header")
                {
                    if (requiredClear)
                    {
                        // Without the header block, `BodyFillingValuesForRSRB` finds no Header
                        // element, so `TransitBin` and `TransferedLocation` stay unset on rebuilt
                        // rows.
                        header.Add(item);
                    }
                }
                else if (item.Name.ToString() == "Products")
                {
                    // Body lines are reloaded after every element has been read, so Pending and
                    // Voucher elements that come after Products are already collected.
                    products = item;
                }
                else if (item.Name.ToString() == "Pending")
                {
                    header.Add(item);
                }
                else if (item.Name.ToString() == "Voucher")
                {
                    header.Add(item);
                }
            }
            // If the document has no Products element, nothing changes: the body is not cleared
            // and footers are not updated.
            if (products != null)
            {
                BodyFillingValuesForRSRB(products, header, requiredClear);
                // Footer totals are refreshed after the rebuild so they reflect the new lines.
                UpdateFooterData();
            }
        }
        /// <summary>
        /// Rebuilds body rows from `ProductsData` elements. Each row is enriched from the voucher,
        /// header and pending entries that share its `TransId` (pending also by `RNo`), then gets a
        /// quantity equal to what is still open on its pending entry.
        /// </summary>
        public void BodyFillingValuesForRSRB(XElement productsXEle, XElement pendingXele, bool clearingRequired)
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                // When not clearing, only the last body row is removed before new rows are
                // appended; on an empty list `RemoveAt(-1)` throws `ArgumentOutOfRangeException`.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            foreach (XElement productsDataXEle in productsXEle.Elements())
            {
                if (productsDataXEle.Name.ToString() == "ProductsData")
                {
                    MedicinesPurchaseVouchersBodyData newRow = new MedicinesPurchaseVouchersBodyData(this);
                    // The product is matched by id against `ProductList`; with no match the row
                    // keeps whatever `Product` its constructor gave it.
                    var productsList = ProductList.Where(x => x.Id.Equals(Convert.ToInt64(productsDataXEle.Attribute("ProductId").Value))).ToList();
                    if (productsList != null)
                    {
                        if (productsList.Count > 0)
                        {
                            newRow.Product = productsList[0];
                        }
                    }
                    // Every `ProductsData` must carry `TransId`, `RNo`, `ProductId`, `UnitId`,
                    // `ExecutiveId` and `LineInfo`, because `.Value` on a missing attribute
                    // throws.
                    long transId = Convert.ToInt64(productsDataXEle.Attribute("TransId").Value);
                    newRow.RNo = Convert.ToInt32(productsDataXEle.Attribute("RNo").Value);

                    //filling for voucherType number
                    if (pendingXele != null)
                    {
                        if (pendingXele.HasElements)
                        {
                            foreach (XElement item in pendingXele.Elements())
                            {
                                if (item.Name.ToString() == "Voucher")
                                {
                                    // Voucher entries match on `TransId` alone; if several match,
                                    // the last one's series and number win, joined by a space.
                                    var pendingVouchers = item.Elements().Where(x => Convert.ToInt64(x.Attribute("TransId").Value).Equals(transId)).ToList();
                                    if (pendingVouchers != null)
                                    {
                                        if (pendingVouchers.Count > 0)
                                        {
                                            foreach (XElement item3 in pendingVouchers)
                                            {
                                                newRow.PendingVNo = item3.Attribute("VS").Value + " " + item3.Attribute("VN").Value.ToString();
                                            }
                                        }
                                    }
                                }
                                if (item.Name.ToString() == "Header")
                                {
                                    // Header entries also match on `TransId`; the last match sets
                                    // the transit bin from `RouteId` and the transferred location
                                    // from `LocationId`.
                                    var pendingHeaders = item.Elements().Where(x => Convert.ToInt64(x.Attribute("TransId").Value).Equals(transId)).ToList();
                                    if (pendingHeaders != null)
                                    {
                                        if (pendingHeaders.Count > 0)
                                        {
                                            foreach (XElement item3 in pendingHeaders)
                                            {
                                                newRow.TransitBin = lh.GetCommonMstData(item3.Attribute("RouteId").Value);
                                                newRow.TransferedLocation = lh.GetCommonMstData(item3.Attribute("LocationId").Value);
                                            }
                                        }
                                    }
                                }
                                if (item.Name.ToString() == "Pending")
                                {
                                    // Pending entries must match both the row's `RNo` and
                                    // `TransId`; with several matches the last one's id and value
                                    // are kept. With none, `PendingId` and `PendingQty` keep their
                                    // defaults.
                                    var pendingData = item.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(newRow.RNo) && Convert.ToInt64(x.Attribute("TransId").Value).Equals(transId)).ToList();
                                   
                                    if (pendingData != null)
                                    {
                                        if (pendingData.Count > 0)
                                        {
                                            foreach (XElement item3 in pendingData)
                                            {
                                                newRow.PendingId = Convert.ToInt64(item3.Attribute("PendingId").Value);
                                                newRow.PendingQty = Convert.ToDecimal(item3.Attribute("PendingValue").Value);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Sums every `PendingSetoffValue` returned for this pending id from
                    // `PendingSetoff.xml`; no setoffs gives 0. Example: pending 10, setoffs 3 and
                    // 4, so the balance is 3.
                    var releasedQty = tvH.GetXElementListDataByGivenTableNameandAttribute("PendingSetoff.xml", "PendingId", newRow.PendingId.ToString()).Select(x => Convert.ToDecimal(x.Attribute("PendingSetoffValue").Value)).Sum();
                    newRow.PendingBalanceQty = newRow.PendingQty - releasedQty;

                    newRow.Unit = lh.GetCommonMstData(productsDataXEle.Attribute("UnitId").Value);
                    // The reloaded quantity is the open balance, so a fully set-off line comes
                    // back with quantity 0.
                    newRow.Qty = newRow.PendingBalanceQty;
                    newRow.Executive = lh.GetCommonMstData(productsDataXEle.Attribute("ExecutiveId").Value);
                    // An executive id of 0 in the row falls back to the header's executive.
                    if (newRow.Executive.Id == 0)
                    {
                        newRow.Executive = _headerData.Executive;
                    }

                    newRow.LineInfo = productsDataXEle.Attribute("LineInfo").Value;
                    _bodyDataSource.Add(newRow);
                }
            }
        }
        /// <summary>
        /// Recomputes each line's total value and landed cost per unit in both currencies, then
        /// refreshes footers. Example: AssVal 1000, charges 50, deduction 20, other cost 30, taxes
        /// 100 give 1160. With exchange rate 2 this is 2320 in company currency; with Qty 4 it is
        /// 290 per unit, or 580 in company currency.
        /// </summary>
        public void GetTotalValuesOfOtherCostsAndLandedCostPerUnit()
        {
            foreach (var item in _bodyDataSource)
            {
                item.TotalValue = item.AssVal + item.AllocatedCharges - item.AllocatedDeduction + item.AllocatedOtherCost + item.AllocatedTaxes;
                item.TotalValueInCC = _headerData.ExchangeRate * item.TotalValue;
                // Lines with zero or negative quantity get a landed cost of 0 instead of dividing
                // by zero, which for `decimal` would throw.
                if (item.Qty > 0)
                {
                    item.LandedCostPerUnit = item.TotalValue / item.Qty;
                    item.LandedCostPerUnitInCC = _headerData.ExchangeRate * item.LandedCostPerUnit;
                }
                else
                {
                    item.LandedCostPerUnit = 0;
                    item.LandedCostPerUnitInCC = 0;
                }
            }
            UpdateFooterData();
        }
    }
}
