/*
 * Builds XML fragments that record open (pending) quantities or amounts, and set-offs against
 * them, for the purchase document held in this view model. Each method starts a new "Pending" or
 * "PendingSetoff" root and adds one child per qualifying header, footer or body row. It fills the
 * child from the class's _headerData, _footerData, _bodyDataSource or _billsAdjustmentsDataSource
 * fields and returns the root. Most methods increment the shared _pendingId counter once per new
 * child, so the order in which they run during one save decides which ids each entry receives. The
 * set-off methods reuse ids already stored on rows and leave the counter untouched.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.ObjectModel;
using System.Xml.Linq;

namespace PrivoLia.ProductionModels
{
    public partial class ProductionPurchaseViewModel
    {

        /// <summary>
        /// Helper instance used only to fetch the party master record, so the balance methods can
        /// check the party's type before emitting anything.
        /// </summary>
        TalleTor.Helpers.ListHelper lh = new TalleTor.Helpers.ListHelper();

        /// <summary>
        /// Emits at most one entry, for the footer balance of a non-cash, non-bank party. A
        /// positive balance is typed SalesReturns and a negative one Sales, and the stored value is
        /// always the absolute amount. For example, Balance -250 gives PendingTypeId Sales with
        /// PendingValue 250. If no entry is written, the caller still gets an empty "Pending" root
        /// rather than null.
        /// </summary>
        public XElement GetPendingBalanceDataXElement()
        {
            XElement xelement = new XElement("Pending");
            // The lookup result and its BaseData are dereferenced without a null check, so an
            // unknown party id fails here rather than producing an empty root.
            PartyMstData partyMstData = lh.GetPartyMstData(_headerData.Party.Id);
            // Cash and Bank parties settle at once, so only other party types get an outstanding
            // balance entry.
            if (!partyMstData.BaseData.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.Cash)) && !partyMstData.BaseData.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.Bank)))
            {
                // A zero balance leaves nothing outstanding, and the returned root has no
                // children.
                if (_footerData.Balance != 0)
                {
                    int pendingTypeId = 0;
                    if (_footerData.Balance > 0)
                    {
                        pendingTypeId = Convert.ToInt32(LandevelEnums.PendingType.SalesReturns);
                    }
                    else
                    {
                        pendingTypeId = Convert.ToInt32(LandevelEnums.PendingType.Sales);
                    }
                    // The counter is incremented before use, so if _pendingId was 7 this entry
                    // gets PendingId 8 and the field stays at 8 for the next method.
                    _pendingId++;
                    // RNo is fixed at 1 and PendingItemId at 0 because the entry belongs to the
                    // whole document, not to a body row.
                    XElement xel = new XElement("PendingData",
                            new XAttribute("PendingId", _pendingId),
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", 1),
                            new XAttribute("PendingTypeId", pendingTypeId),
                            new XAttribute("PendingBranchId", _headerData.Branch.Id),
                            new XAttribute("PendingBaseId", _headerData.Party.Id),
                            new XAttribute("PendingItemId", 0),
                            new XAttribute("PendingValue", Math.Abs(_footerData.Balance)),
                            new XAttribute("PendingToBranchId", 0));

                    xelement.Add(xel);
                }
            }
            return xelement;
        }

        /// <summary>
        /// Emits one entry for the footer bill value, but only when the header's FCForm flag is
        /// set. The stored value is the signed BillValue, not its absolute value.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForForms()
        {
            XElement xelement = new XElement("Pending");
            if (_headerData.FCForm == true)
            {
                if (_footerData.BillValue != 0)
                {
                    // Only a positive bill value is mapped to CheckIn. A negative bill value still
                    // passes the != 0 check and is written with PendingTypeId 0 and its negative
                    // amount.
                    int pendingTypeId = 0;
                    if (_footerData.BillValue > 0)
                    {
                        pendingTypeId = Convert.ToInt32(LandevelEnums.PendingType.CheckIn);
                    }
                    // This method shares the _pendingId counter with the other builders, so
                    // calling it changes the ids later calls hand out.
                    _pendingId++;
                    XElement xel = new XElement("PendingData",
                          new XAttribute("MenuItemId", _menuItemId),
                          new XAttribute("TransId", _transId),
                          new XAttribute("PendingId", _pendingId),
                          new XAttribute("RNo", 1),
                          new XAttribute("PendingTypeId", pendingTypeId),
                          new XAttribute("PendingBranchId", _headerData.Branch.Id),
                          new XAttribute("PendingBaseId", _headerData.Party.Id),
                          new XAttribute("PendingItemId", 0),
                          new XAttribute("PendingValue", _footerData.BillValue),
                          new XAttribute("PendingToBranchId", 0));

                    xelement.Add(xel);
                }
            }
            return xelement;
        }

        /// <summary>
        /// Mirrors GetPendingBalanceDataXElement with the type mapping reversed: here a positive
        /// balance becomes Sales and a negative one SalesReturns. The value is again the absolute
        /// balance. Attribute order differs only in the written XML.
        /// </summary>
        public XElement GetPendingBalanceDataXElementPurchaseReturns()
        {
            XElement xelement = new XElement("Pending");
            PartyMstData partyMstData = lh.GetPartyMstData(_headerData.Party.Id);
            if (!partyMstData.BaseData.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.Cash)) && !partyMstData.BaseData.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.Bank)))
            {
                // As in the purchase version, a zero balance or a cash or bank party yields an
                // empty root.
                if (_footerData.Balance != 0)
                {
                    int pendingTypeId = 0;
                    if (_footerData.Balance > 0)
                    {
                        pendingTypeId = Convert.ToInt32(LandevelEnums.PendingType.Sales);
                    }
                    else
                    {
                        pendingTypeId = Convert.ToInt32(LandevelEnums.PendingType.SalesReturns);
                    }
                    _pendingId++;
                    XElement xel = new XElement("PendingData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("PendingId", _pendingId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", 1),
                            new XAttribute("PendingTypeId", pendingTypeId),
                            new XAttribute("PendingBranchId", _headerData.Branch.Id),
                            new XAttribute("PendingBaseId", _headerData.Party.Id),
                            new XAttribute("PendingItemId", 0),
                            new XAttribute("PendingToBranchId", 0),
                            new XAttribute("PendingValue", Math.Abs(_footerData.Balance)));

                    xelement.Add(xel);
                }
            }
            return xelement;
        }

        /// <summary>
        /// Writes one entry per body row, with the caller's pending type, the row's base-unit
        /// quantity as the value, and the header's FromBranch as the destination branch.
        /// </summary>
        public XElement GetPendingDataXElement(LandevelEnums.PendingType pendingType)
        {
            XElement xelement = new XElement("Pending");
            int rno = 0;
            foreach (ProductioPurchaseBodyData product in _bodyDataSource)
            {
                // rno counts emitted rows, and the test compares it with Count - 1 before
                // incrementing, so the final row of the source is never emitted. With 3 rows, RNo
                // 1 and 2 are written; with 1 row, nothing is.
                if (rno < _bodyDataSource.Count - 1)
                {
                    rno = rno + 1;
                    // Each emitted row consumes a fresh id from the shared counter, so n emitted
                    // rows advance _pendingId by n.
                    _pendingId++;
                    XElement xel = new XElement("PendingData",
                          new XAttribute("MenuItemId", _menuItemId),
                          new XAttribute("TransId", _transId),
                          new XAttribute("PendingId", _pendingId),
                          new XAttribute("RNo", rno),
                          new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                          new XAttribute("PendingBranchId", _headerData.Branch.Id),
                          new XAttribute("PendingBaseId", _headerData.Party.Id),
                          new XAttribute("PendingItemId", product.Product.Id),
                          new XAttribute("PendingValue", product.QtyInBase),
                          new XAttribute("PendingToBranchId", _headerData.FromBranch.Id));

                    xelement.Add(xel);
                }
            }
            return xelement;
        }

        /// <summary>
        /// Same row loop and last-row skip as GetPendingDataXElement. The only difference is that
        /// PendingToBranchId is the document's own Branch rather than FromBranch.
        /// </summary>
        public XElement GetPendingDataXElementForMould(LandevelEnums.PendingType pendingType)
        {
            XElement xelement = new XElement("Pending");
            int rno = 0;
            foreach (ProductioPurchaseBodyData product in _bodyDataSource)
            {
                if (rno < _bodyDataSource.Count - 1)
                {
                    rno = rno + 1;
                    _pendingId++;
                    XElement xel = new XElement("PendingData",
                          new XAttribute("MenuItemId", _menuItemId),
                          new XAttribute("TransId", _transId),
                          new XAttribute("PendingId", _pendingId),
                          new XAttribute("RNo", rno),
                          new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                          new XAttribute("PendingBranchId", _headerData.Branch.Id),
                          new XAttribute("PendingBaseId", _headerData.Party.Id),
                          new XAttribute("PendingItemId", product.Product.Id),
                          new XAttribute("PendingValue", product.QtyInBase),
                          new XAttribute("PendingToBranchId", _headerData.Branch.Id));

                    xelement.Add(xel);
                }
            }
            return xelement;
        }

        /// <summary>
        /// Same row loop as GetPendingDataXElement, except that a row already linked to an earlier
        /// pending entry keeps that entry's id instead of taking a new one.
        /// </summary>
        public XElement GetPendingDataXElementByPVPendingData(LandevelEnums.PendingType pendingType)
        {
            XElement xelement = new XElement("Pending");
            int rno = 0;
            foreach (ProductioPurchaseBodyData product in _bodyDataSource)
            {
                // The same Count - 1 guard applies, so the final row is skipped here too.
                if (rno < _bodyDataSource.Count - 1)
                {
                    rno = rno + 1;
                    // A positive PVPendingId is reused as PendingId and the shared counter is not
                    // advanced for that row.
                    if (product.PVPendingId > 0)
                    {
                        XElement xel = new XElement("PendingData",
                          new XAttribute("MenuItemId", _menuItemId),
                          new XAttribute("TransId", _transId),
                          new XAttribute("PendingId", product.PVPendingId),
                          new XAttribute("RNo", rno),
                          new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                          new XAttribute("PendingBranchId", _headerData.Branch.Id),
                          new XAttribute("PendingBaseId", _headerData.Party.Id),
                          new XAttribute("PendingItemId", product.Product.Id),
                          new XAttribute("PendingValue", product.QtyInBase),
                          new XAttribute("PendingToBranchId", _headerData.FromBranch.Id));
                        xelement.Add(xel);
                    }
                    else
                    {
                        // Rows without a prior link take the next counter value. For example, with
                        // _pendingId at 10, a linked row keeps its id and the next unlinked row
                        // gets 11.
                        _pendingId++;
                        XElement xel = new XElement("PendingData",
                          new XAttribute("MenuItemId", _menuItemId),
                          new XAttribute("TransId", _transId),
                          new XAttribute("PendingId", _pendingId),
                          new XAttribute("RNo", rno),
                          new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                          new XAttribute("PendingBranchId", _headerData.Branch.Id),
                          new XAttribute("PendingBaseId", _headerData.Party.Id),
                          new XAttribute("PendingItemId", product.Product.Id),
                          new XAttribute("PendingValue", product.QtyInBase),
                          new XAttribute("PendingToBranchId", _headerData.FromBranch.Id));
                        xelement.Add(xel);
                    }
                }
            }
            return xelement;
        }

        /// <summary>
        /// Emits enquiry-typed entries per body row using the entered Qty rather than QtyInBase,
        /// with no destination branch. The last row is skipped by the same Count - 1 guard.
        /// </summary>
        public XElement GetPendingDataXElementForPurchaseEnquiry()
        {
            XElement xelement = new XElement("Pending");
            int rno = 0;
            foreach (ProductioPurchaseBodyData product in _bodyDataSource)
            {
                if (rno < _bodyDataSource.Count - 1)
                {
                    rno = rno + 1;
                    _pendingId++;
                    XElement xel = new XElement("PendingData",
                          new XAttribute("MenuItemId", _menuItemId),
                          new XAttribute("TransId", _transId),
                          new XAttribute("PendingId", _pendingId),
                          new XAttribute("RNo", rno),
                          new XAttribute("PendingTypeId", Convert.ToInt32(LandevelEnums.PendingType.PurchaseEnquiry)),
                          new XAttribute("PendingBranchId", _headerData.Branch.Id),
                          new XAttribute("PendingBaseId", _headerData.Party.Id),
                          new XAttribute("PendingItemId", product.Product.Id),
                          new XAttribute("PendingValue", product.Qty),
                          new XAttribute("PendingToBranchId", 0));

                    xelement.Add(xel);
                }
            }
            return xelement;
        }

        /// <summary>
        /// Unlike the enquiry builder, this loop has no guard, so every body row is emitted with
        /// RNo 1..n and one counter increment each.
        /// </summary>
        public XElement GetPendingDataXElementForPurchaseQuotation()
        {
            XElement xelement = new XElement("Pending");
            int rno = 0;
            foreach (ProductioPurchaseBodyData product in _bodyDataSource)
            {
                rno = rno + 1;
                _pendingId++;
                XElement xel = new XElement("PendingData",
                      new XAttribute("MenuItemId", _menuItemId),
                      new XAttribute("TransId", _transId),
                      new XAttribute("PendingId", _pendingId),
                      new XAttribute("RNo", rno),
                      new XAttribute("PendingTypeId", Convert.ToInt32(LandevelEnums.PendingType.PurchaseQuotation)),
                      new XAttribute("PendingBranchId", _headerData.Branch.Id),
                      new XAttribute("PendingBaseId", _headerData.Party.Id),
                      new XAttribute("PendingItemId", product.Product.Id),
                      new XAttribute("PendingValue", product.Qty),
                      new XAttribute("PendingToBranchId", 0));

                xelement.Add(xel);
            }
            return xelement;
        }

        /// <summary>
        /// Only rows whose ConfirmOrder equals 1 produce entries. RNo counts confirmed rows only,
        /// so three rows with only the second confirmed give a single entry with RNo 1.
        /// </summary>
        public XElement GetPendingDataXElementForPurchaseCompareQuotation()
        {
            XElement xelement = new XElement("Pending");
            int rno = 0;
            foreach (ProductioPurchaseBodyData product in _bodyDataSource)
            {
                if (product.ConfirmOrder == 1)
                {
                    rno = rno + 1;
                    _pendingId++;
                    XElement xel = new XElement("PendingData",
                          new XAttribute("MenuItemId", _menuItemId),
                          new XAttribute("TransId", _transId),
                          new XAttribute("PendingId", _pendingId),
                          new XAttribute("RNo", rno),
                          new XAttribute("PendingTypeId", Convert.ToInt32(LandevelEnums.PendingType.PurchaseQuotationCompareRef)),
                          new XAttribute("PendingBranchId", _headerData.Branch.Id),
                          new XAttribute("PendingBaseId", product.PartyAccount.Id), //Vendor as Base
                          new XAttribute("PendingItemId", product.Product.Id),
                          new XAttribute("PendingValue", product.Qty),
                          new XAttribute("PendingToBranchId", 0));

                    xelement.Add(xel);
                }
            }
            return xelement;
        }

        //Pending Balance Xel for Disbursement [Payment] while Adding Bill Discounts
        public XElement GetPendingBalanceDataXElementForAdditionalDiscAndPurchase()
        {
            // Produces one AdditionalDiscountsReceived entry per body row whose discount
            // components sum above zero. The entry is keyed to the header Location rather than the
            // party.
            XElement xelement = new XElement("Pending");
            int rno = 0;
            foreach (ProductioPurchaseBodyData product in _bodyDataSource)
            {
                // Adds the twelve per-row discount fields. For example, QtyDisc 5, SpecialDisc 2.5
                // and all others 0 give a value of 7.5.
                decimal billDiscountValue = (product.QtyDisc + product.MouQtrlyDisc + product.MouYearlyDisc + product.ULBDisc +
                    product.RegionalDisc + product.SpecialDisc + product.MonthlyDisc + product.QuaterlyDisc + product.YearlyDisc +
                    product.LoyaltyBonus + product.AddTradeDisc + product.OtherDisc);

                // Rows whose total is zero or negative are skipped and do not consume an RNo or a
                // pending id.
                if (billDiscountValue > 0)
                {
                    rno = rno + 1;
                    // The assigned RNo is also written back onto the body row, so this method
                    // changes the row objects as well as building XML. Later code reading
                    // product.RNo sees the numbering from the most recent call.
                    product.RNo = rno;
                    _pendingId++;
                    XElement xel = new XElement("PendingData",
                          new XAttribute("MenuItemId", _menuItemId),
                          new XAttribute("TransId", _transId),
                          new XAttribute("PendingId", _pendingId),
                          new XAttribute("RNo", rno),
                          new XAttribute("PendingTypeId", Convert.ToInt32(LandevelEnums.PendingType.AdditionalDiscountsReceived)),
                          new XAttribute("PendingBranchId", _headerData.Branch.Id),
                          new XAttribute("PendingBaseId", _headerData.Location.Id),
                          new XAttribute("PendingItemId", product.Product.Id),
                          new XAttribute("PendingValue", billDiscountValue),
                          new XAttribute("PendingToBranchId", 0));


                    xelement.Add(xel);
                }
            }
            return xelement;
        }

        /// <summary>
        /// Always emits one header-level entry first, then enquiry entries per body row. So even an
        /// empty body produces one child.
        /// </summary>
        public XElement GetPendingDataXElementForPurchaseEnquiryNoIsEmpty()
        {
            XElement xelement = new XElement("Pending");
            // The header entry takes the first counter value. With _pendingId at 4, it gets 5 and
            // the row entries continue from 6.
            _pendingId++;
            XElement xel = new XElement("PendingData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("PendingId", _pendingId),
                            new XAttribute("RNo", 1),
                            new XAttribute("PendingTypeId", Convert.ToInt32(LandevelEnums.PendingType.AdditionalDiscountsReceived)),
                            new XAttribute("PendingBranchId", _headerData.Branch.Id),
                            new XAttribute("PendingBaseId", _headerData.Party.Id),
                            new XAttribute("PendingItemId", 0),
                            new XAttribute("PendingValue", 1), //Pending Value as 1 for Single Reference Entry
                            new XAttribute("PendingToBranchId", 0));
            xelement.Add(xel);
            // Row numbering restarts at 0 here, so the first row entry also carries RNo 1, the
            // same as the header entry, though the two have different PendingTypeId values.
            int rno = 0;
            foreach (ProductioPurchaseBodyData product in _bodyDataSource)
            {
                // The Count - 1 guard applies again, so the final body row is not emitted.
                if (rno < _bodyDataSource.Count - 1)
                {
                    rno = rno + 1;
                    _pendingId++;
                    XElement xel1 = new XElement("PendingData",
                          new XAttribute("MenuItemId", _menuItemId),
                          new XAttribute("TransId", _transId),
                          new XAttribute("PendingId", _pendingId),
                          new XAttribute("RNo", rno),
                          new XAttribute("PendingTypeId", Convert.ToInt32(LandevelEnums.PendingType.PurchaseEnquiry)),
                          new XAttribute("PendingBranchId", _headerData.Branch.Id),
                          new XAttribute("PendingBaseId", _headerData.Party.Id),
                          new XAttribute("PendingItemId", product.Product.Id),
                          new XAttribute("PendingValue", product.Qty),
                          new XAttribute("PendingToBranchId", 0));

                    xelement.Add(xel1);
                }
            }
            return xelement;
        }

        /// <summary>
        /// Builds set-off records that consume existing pending entries with each row's total bill
        /// discount. The pending id is taken from the row, so the shared counter is not changed.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForAdditionalDiscReceived()
        {
            XElement xelement = new XElement("PendingSetoff");
            int rno = 0;
            foreach (ProductioPurchaseBodyData productionPurchase in _bodyDataSource)
            {
                // Same twelve-field sum as in the additional-discount pending builder, so the
                // set-off value matches the value that method records for the row.
                decimal billDiscountValue = (productionPurchase.QtyDisc + productionPurchase.MouQtrlyDisc + productionPurchase.MouYearlyDisc + productionPurchase.ULBDisc +
                    productionPurchase.RegionalDisc + productionPurchase.SpecialDisc + productionPurchase.MonthlyDisc + productionPurchase.QuaterlyDisc + productionPurchase.YearlyDisc +
                    productionPurchase.LoyaltyBonus + productionPurchase.AddTradeDisc + productionPurchase.OtherDisc);
                // A row needs both an existing pending link and a positive discount total. Rows
                // lacking either are skipped without using an RNo.
                if ((productionPurchase.PendingId > 0) && (billDiscountValue > 0))
                {
                    rno = rno + 1;
                    XElement XEL = new XElement("PendingSetoffData",
                        new XAttribute("PendingId", productionPurchase.PendingId),
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rno),
                        new XAttribute("PendingSetoffValue", billDiscountValue));
                    xelement.Add(XEL);
                }
            }
            return xelement;
        }

        /// <summary>
        /// Builds one set-off root from two sources: body rows that consume an earlier pending
        /// entry by their base quantity, and bill adjustments with a positive amount.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            XElement xelement = new XElement("PendingSetoff");
            int rno = 0;
            foreach (ProductioPurchaseBodyData product in _bodyDataSource)
            {
                // Rows without a pending link, or with zero or negative base quantity, contribute
                // nothing.
                if ((product.PendingId > 0) && product.QtyInBase > 0)
                {
                    rno = rno + 1;
                    XElement XEL = new XElement("PendingSetoffData",
                          new XAttribute("PendingId", product.PendingId),
                          new XAttribute("MenuItemId", _menuItemId),
                          new XAttribute("TransId", _transId),
                          new XAttribute("RNo", rno),
                          new XAttribute("PendingSetoffValue", product.QtyInBase));
                    xelement.Add(XEL);
                }
            }
            // Adjustments use their own RNo sequence starting again at 1. With two qualifying rows
            // and one adjustment, the root holds RNo 1, 2 and then 1 again.
            int rno1 = 0;
            foreach (BillsAdjustmentsData billAdjustment in _billsAdjustmentsDataSource)
            {
                // Only positive adjustment amounts become set-offs, and the adjustment's PendingId
                // is written as it stands without a check that it is positive.
                if (billAdjustment.Adjustments > 0)
                {
                    rno1 = rno1 + 1;
                    XElement XEL = new XElement("PendingSetoffData",
                          new XAttribute("PendingId", billAdjustment.PendingId),
                          new XAttribute("MenuItemId", _menuItemId),
                          new XAttribute("TransId", _transId),
                          new XAttribute("RNo", rno1),
                          new XAttribute("PendingSetoffValue", billAdjustment.Adjustments));
                    xelement.Add(XEL);
                }
            }
            return xelement;
        }
    }
}
