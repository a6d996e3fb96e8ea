/*
 * Builds the XML fragments that a purchase voucher save hands on: accepted and rejected quantities
 * per bin, an inventory header, pending entries and pending set-off entries. Each method reads the
 * view model's shared state and returns a new root element, which is left empty when nothing
 * qualifies. _menuItemId and _transId stamp every row, _headerData and _footerData give the party,
 * branches and totals, and _bodyDataSource and _billsAdjustmentsDataSource supply the rows. The
 * pending builders share the _pendingId counter, so the order in which callers invoke them decides
 * which new ids each entry receives. Most row loops stop one short of the last body row, while the
 * RSRB and set-off builders walk every row.
 */
using System;
using System.Xml.Linq;
using TalleTor;

namespace PrivoLia.TransactionsModel
{
    public partial class PurchaseVouchersViewModel
    {
        /// <summary>
        /// Emits one AcceptedRejectedInfoData row per body row except the last, and takes the
        /// accepted and rejected bins from the header, so every row names the same two bins.
        /// </summary>
        public XElement GetAcceptedRejectedInfoDataXElement()
        {
            // The root is returned even when no rows are added, so callers always get an
            // AcceptedRejectedInfo element.
            XElement xmlResult = new XElement("AcceptedRejectedInfo");
            int i = 0;
            foreach (PurchaseVouchersBodyData b in _bodyDataSource)
            {
                // The counter is raised before the test below, so it is the 1-based position of
                // the current row and also serves as RNo.
                i = i + 1;
                // Because i is already 1-based, the last row fails this test: with Count 3, rows 1
                // and 2 are emitted and row 3 is skipped; with Count 1, nothing is emitted.
                if (i < _bodyDataSource.Count)
                {
                    // AcceptedQty and RejectedQty come from the row, while both bin ids come from
                    // _headerData, which must have AcceptedBin and RejectedBin set.
                    XElement xmlBody = new XElement("AcceptedRejectedInfoData", new XAttribute("MenuItemId", _menuItemId),
                                                                         new XAttribute("TransId", _transId),
                                                                         new XAttribute("RNo", i),
                                                                         new XAttribute("AcceptedBinId", _headerData.AcceptedBin.Id),
                                                                         new XAttribute("RejectedBinId", _headerData.RejectedBin.Id),
                                                                         new XAttribute("AcceptedQty", b.AcceptedQty),
                                                                         new XAttribute("RejectedQty", b.RejectedQty));
                    xmlResult.Add(xmlBody);
                }
            }
            return xmlResult;

        }
        /// <summary>
        /// Same walk and last-row skip as GetAcceptedRejectedInfoDataXElement, but the bins come
        /// from each body row: StorageBin as the accepted bin and TransitBin as the rejected bin.
        /// </summary>
        public XElement GetAcceptedRejectedInfoDataXElementForPVAMR()
        {
            XElement xmlResult = new XElement("AcceptedRejectedInfo");
            int i = 0;
            foreach (PurchaseVouchersBodyData b in _bodyDataSource)
            {
                i = i + 1;
                if (i < _bodyDataSource.Count)
                {
                    // Each body row must carry StorageBin and TransitBin, because their Id is read
                    // here for every emitted row.
                    XElement xmlBody = new XElement("AcceptedRejectedInfoData", new XAttribute("MenuItemId", _menuItemId),
                                                                         new XAttribute("TransId", _transId),
                                                                         new XAttribute("RNo", i),
                                                                         new XAttribute("AcceptedBinId", b.StorageBin.Id),
                                                                         new XAttribute("RejectedBinId", b.TransitBin.Id),
                                                                         new XAttribute("AcceptedQty", b.AcceptedQty),
                                                                         new XAttribute("RejectedQty", b.RejectedQty));
                    xmlResult.Add(xmlBody);
                }
            }
            return xmlResult;

        }

        /// <summary>
        /// Wraps a single DefineInventoryHeaderData row built only from header values: product
        /// category, sales days and stock days. The body rows are not read here.
        /// </summary>
        public XElement GetDefineInventoryHeaderDataXElement()
        {
            XElement xmlResult = new XElement("DefineInventoryHeader");
            XElement xmlBody = new XElement("DefineInventoryHeaderData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("TransId", _transId),
                                        new XAttribute("ProductCategoryId", _headerData.ProductCategory.Id),
                                        new XAttribute("SaleDays", _headerData.SalesDays),
                                        new XAttribute("StockDays", _headerData.StockDays));
            xmlResult.Add(xmlBody);
            return xmlResult;
        }

        /// <summary>
        /// Emits at most one PendingData row for the footer balance. It does so only when the party
        /// type is none of suppliers, customers or others, and the balance is non-zero.
        /// </summary>
        public XElement GetPendingBalanceDataXElement()
        {
            XElement xmlResult = new XElement("Pending");
            // Party.TypeId is compared with each of the three enum values after conversion to int,
            // so a party of any of those types yields an empty Pending element.
            if (!_headerData.Party.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.PartyTypeSuppliers)) && !_headerData.Party.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.PartyTypeCustomers)) && !_headerData.Party.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.PartyTypeOthers)))
            {

                // A zero balance leaves nothing outstanding, so the empty root is returned.
                if (_footerData.Balance != 0)
                {
                    //2012011 -> Receivable
                    //2012012 -> Payable
                    int pendingTypeId = 0;
                    // The sign chooses the type, and the value is stored unsigned: Balance 250
                    // gives Payable with PendingValue 250, and Balance -250 gives Receivable with
                    // PendingValue 250.
                    if (_footerData.Balance > 0)
                    {
                        pendingTypeId = Convert.ToInt32(LandevelEnums.PendingType.Payable);
                    }
                    else
                    {
                        pendingTypeId = Convert.ToInt32(LandevelEnums.PendingType.Recievable); //Receivable
                    }

                    long newPendingId = 0;
                    // A stored FooterPendingId is reused, so a voucher that already has a pending
                    // entry keeps it. Zero means none exists yet and a new id is drawn from the
                    // shared counter.
                    if (_footerData.FooterPendingId == 0)
                    {
                        // Advances the shared counter: with _pendingId 40 this entry gets 41, and
                        // the next builder that needs a new id gets 42. Nothing here writes the id
                        // back to the footer, so calling the method again with FooterPendingId
                        // still 0 draws another number.
                        _pendingId = _pendingId + 1;
                        newPendingId = _pendingId;
                    }
                    else
                        newPendingId = _footerData.FooterPendingId;

                    // The footer entry is always RNo 1, with PendingItemId and PendingToBranchId
                    // 0, because it is a balance against the party rather than against a product
                    // or a target branch.
                    XElement xmlBody = new XElement("PendingData", new XAttribute("PendingId", newPendingId),
                                                                       new XAttribute("MenuItemId", _menuItemId),
                                                                       new XAttribute("TransId", _transId),
                                                                       new XAttribute("RNo", 1),
                                                                       new XAttribute("PendingTypeId", pendingTypeId),
                                                                       new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                                       new XAttribute("PendingBaseId", _headerData.Party.Id),
                                                                       new XAttribute("PendingItemId", 0),
                                                                       new XAttribute("PendingValue", Math.Abs(_footerData.Balance)),
                                                                       new XAttribute("PendingToBranchId", 0));

                    xmlResult.Add(xmlBody);
                }
            }
            return xmlResult;
        }

        /// <summary>
        /// Emits at most one PendingData row for the bill value. It does so only when the header's
        /// FCForm flag equals 1 and BillValue is non-zero, and it keeps its own id in
        /// FooterPendingIdforCForm.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForForms()
        {
            XElement xmlResult = new XElement("Pending");
            // Any FCForm value other than 1 returns the empty Pending root.
            if (_headerData.FCForm == 1)
            {
                if (_footerData.BillValue != 0)
                {
                    //2012020 -> Cform
                    int pendingTypeId = 0;
                    // BillValue is known to be non-zero here. A positive value gives the CForm
                    // type, and a negative value leaves pendingTypeId at 0.
                    if (_footerData.BillValue > 0)
                    {
                        pendingTypeId = Convert.ToInt32(LandevelEnums.PendingType.CForm);
                    }
             
                    long newPendingId = 0;
                    // A separate footer field is used, so the CForm entry's id does not collide
                    // with the balance entry held in FooterPendingId.
                    if (_footerData.FooterPendingIdforCForm == 0)
                    {
                        _pendingId = _pendingId + 1;
                        newPendingId = _pendingId;
                    }
                    else
                        newPendingId = _footerData.FooterPendingIdforCForm;

                    // PendingValue is BillValue as it stands, not its absolute value, so its sign
                    // passes through unchanged.
                    XElement xmlBody = new XElement("PendingData",
                                                                       new XAttribute("MenuItemId", _menuItemId),
                                                                       new XAttribute("TransId", _transId),
                                                                       new XAttribute("PendingId", newPendingId),
                                                                       new XAttribute("RNo", 1),
                                                                       new XAttribute("PendingTypeId", pendingTypeId),
                                                                       new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                                       new XAttribute("PendingBaseId", _headerData.Party.Id),
                                                                       new XAttribute("PendingItemId", 0),
                                                                       new XAttribute("PendingValue", _footerData.BillValue),
                                                                       new XAttribute("PendingToBranchId", 0));

                    xmlResult.Add(xmlBody);
                }

            }
            return xmlResult;
        }
        /// <summary>
        /// Same gate, id handling and unsigned value as GetPendingBalanceDataXElement, but with the
        /// sign mapping reversed for purchase returns.
        /// </summary>
        public XElement GetPendingBalanceDataXElementPurchaseReturns()
        {
            XElement xmlResult = new XElement("Pending");
            if (!_headerData.Party.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.PartyTypeSuppliers)) && !_headerData.Party.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.PartyTypeCustomers)) && !_headerData.Party.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.PartyTypeOthers)))
            {

                if (_footerData.Balance != 0)
                {
                    //2012011 -> Receivable
                    //2012012 -> Payable
                    int pendingTypeId = 0;
                    // Balance 250 gives Receivable and Balance -250 gives Payable, both with
                    // PendingValue 250. This is the reverse of GetPendingBalanceDataXElement.
                    if (_footerData.Balance > 0)
                    {
                        pendingTypeId = Convert.ToInt32(LandevelEnums.PendingType.Recievable);
                    }
                    else
                    {
                        pendingTypeId = Convert.ToInt32(LandevelEnums.PendingType.Payable);
                    }

                    long newPendingId = 0;
                    if (_footerData.FooterPendingId == 0)
                    {
                        _pendingId = _pendingId + 1;
                        newPendingId = _pendingId;
                    }
                    else
                        newPendingId = _footerData.FooterPendingId;

                    // The attributes are the same set as in the other balance builder, listed in a
                    // different order, with PendingItemId and PendingToBranchId 0.
                    XElement xmlBody = new XElement("PendingData", 
                                                                       new XAttribute("MenuItemId", _menuItemId),
                                                                       new XAttribute("PendingId", newPendingId),
                                                                       new XAttribute("TransId", _transId),
                                                                       new XAttribute("RNo", 1),
                                                                       new XAttribute("PendingTypeId", pendingTypeId),
                                                                       new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                                       new XAttribute("PendingBaseId", _headerData.Party.Id),
                                                                       new XAttribute("PendingItemId", 0),
                                                                        new XAttribute("PendingToBranchId", 0),
                                                                       new XAttribute("PendingValue", Math.Abs(_footerData.Balance)));

                    xmlResult.Add(xmlBody);
                }
            }
            return xmlResult;
        }
        /// <summary>
        /// Emits one PendingData row per body row except the last, with the caller's pending type,
        /// the product and the base quantity. PendingToBranchId is 0.
        /// </summary>
        public XElement GetPendingDataXElementForMaterialReturns(LandevelEnums.PendingType pendingType)
        {
            XElement xmlResult = new XElement("Pending");
            int i = 0;
            foreach (PurchaseVouchersBodyData b in _bodyDataSource)
            {
                // The test runs before the increment, against Count - 1. With Count 3, i values 0
                // and 1 pass (RNo 1 and 2) and the third row is skipped; with Count 0 or 1,
                // nothing is emitted.
                if (i < _bodyDataSource.Count - 1)
                {
                    i = i + 1;

                    long newPendingId = 0;
                    // Each row keeps its own BodyPendingId if it has one. Only rows without one
                    // take a fresh number, so with _pendingId 100 and two new rows, the ids are
                    // 101 and 102.
                    if (b.BodyPendingId == 0)
                    {
                        _pendingId = _pendingId + 1;
                        newPendingId = _pendingId;
                    }
                    else
                        newPendingId = b.BodyPendingId;

                    // PendingValue is the row's QtyInBase, so the pending amount here is a
                    // quantity, not money. The pending type is converted from the enum to its int
                    // value.
                    XElement xmlBody = new XElement("PendingData",  new XAttribute("MenuItemId", _menuItemId),
                                                                    new XAttribute("TransId", _transId),
                                                                    new XAttribute("PendingId", newPendingId),
                                                                    new XAttribute("RNo", i),
                                                                    new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                                                    new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                                    new XAttribute("PendingBaseId", _headerData.Party.Id),
                                                                    new XAttribute("PendingItemId", b.Product.Id),
                                                                    new XAttribute("PendingValue", b.QtyInBase),
                                                                    new XAttribute("PendingToBranchId", 0));
                    xmlResult.Add(xmlBody);
                }
            }
            return xmlResult;
        }
        /// <summary>
        /// Always emits exactly one PendingData row, with no condition on party type or values. It
        /// uses the footer's bill value, the caller's pending type and the header's FromBranch as
        /// the target branch.
        /// </summary>
        public XElement GetPendingDataXElementForAuthorization(LandevelEnums.PendingType pendingType)
        {
            XElement xmlResult = new XElement("Pending");
           
                long newPendingId = 0;
                // Authorization keeps its id in its own footer field, FooterPendingIdForAuth,
                // apart from the balance and CForm entries. A zero value draws a new id from the
                // shared counter.
                if (_footerData.FooterPendingIdForAuth == 0)
                {
                    _pendingId = _pendingId + 1;
                    newPendingId = _pendingId;
                }
                else
                    newPendingId = _footerData.FooterPendingIdForAuth;

                // Convert.ToInt32(true) is 1, so PendingItemId is always 1 for this row.
                // PendingValue is BillValue with its sign unchanged.
                XElement xmlBody = new XElement("PendingData", new XAttribute("PendingId", newPendingId),
                                                               new XAttribute("MenuItemId", _menuItemId),
                                                               new XAttribute("TransId", _transId),
                                                               new XAttribute("RNo", 1),
                                                               new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                                               new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                               new XAttribute("PendingBaseId", _headerData.Party.Id),
                                                               new XAttribute("PendingItemId", Convert.ToInt32(true)),
                                                               new XAttribute("PendingValue", _footerData.BillValue),
                                                               new XAttribute("PendingToBranchId",  _headerData.FromBranch.Id));
                xmlResult.Add(xmlBody);

            return xmlResult;
        }

        /// <summary>
        /// Same walk, last-row skip and per-row id reuse as
        /// GetPendingDataXElementForMaterialReturns. The only difference is that PendingToBranchId
        /// is the header's FromBranch instead of 0.
        /// </summary>
        public XElement GetPendingDataXElement(LandevelEnums.PendingType pendingType)
        {
            XElement xmlResult = new XElement("Pending");
            int i = 0;
            foreach (PurchaseVouchersBodyData b in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count - 1)
                {
                    i = i + 1;

                    long newPendingId = 0;
                    if (b.BodyPendingId == 0)
                    {
                        _pendingId = _pendingId + 1;
                        newPendingId = _pendingId;
                    }
                    else
                        newPendingId = b.BodyPendingId;

                    // _headerData.FromBranch must be set, because its Id is read for every emitted
                    // row.
                    XElement xmlBody = new XElement("PendingData", new XAttribute("MenuItemId", _menuItemId),
                                                                       new XAttribute("TransId", _transId),
                                                                       new XAttribute("PendingId", newPendingId),
                                                                       new XAttribute("RNo", i),
                                                                       new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                                                       new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                                       new XAttribute("PendingBaseId", _headerData.Party.Id),
                                                                       new XAttribute("PendingItemId", b.Product.Id),
                                                                       new XAttribute("PendingValue", b.QtyInBase),
                                                                       new XAttribute("PendingToBranchId", _headerData.FromBranch.Id));
                    xmlResult.Add(xmlBody);
                }
            }
            return xmlResult;
        }
        /// <summary>
        /// Same as GetPendingDataXElement, but RNo is each row's own RNo rather than the position
        /// counter. The counter still limits output to the first Count - 1 rows.
        /// </summary>
        public XElement GetPendingDataXElementForMR(LandevelEnums.PendingType pendingType)
        {
            XElement xmlResult = new XElement("Pending");
            int i = 0;
            foreach (PurchaseVouchersBodyData b in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count - 1)
                {
                    i = i + 1;

                    long newPendingId = 0;
                    if (b.BodyPendingId == 0)
                    {
                        _pendingId = _pendingId + 1;
                        newPendingId = _pendingId;
                    }
                    else
                        newPendingId = b.BodyPendingId;

                    // Because RNo comes from b.RNo, gaps or repeats in the rows' numbering pass
                    // straight into the XML.
                    XElement xmlBody = new XElement("PendingData", new XAttribute("MenuItemId", _menuItemId),
                                                                       new XAttribute("TransId", _transId),
                                                                       new XAttribute("PendingId", newPendingId),
                                                                       new XAttribute("RNo", b.RNo),
                                                                       new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                                                       new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                                       new XAttribute("PendingBaseId", _headerData.Party.Id),
                                                                       new XAttribute("PendingItemId", b.Product.Id),
                                                                       new XAttribute("PendingValue", b.QtyInBase),
                                                                       new XAttribute("PendingToBranchId", _headerData.FromBranch.Id));
                    xmlResult.Add(xmlBody);
                }
            }
            return xmlResult;
        }
        /// <summary>
        /// Like GetPendingDataXElement, but the loop bound is Count rather than Count - 1, so every
        /// body row is emitted, including the last.
        /// </summary>
        public XElement GetPendingDataXElementForRSRB(LandevelEnums.PendingType pendingType)
        {
            XElement xmlResult = new XElement("Pending");
            int i = 0;
            foreach (PurchaseVouchersBodyData b in _bodyDataSource)
            {
                // With Count 3, i values 0, 1 and 2 all pass, giving RNo 1, 2 and 3. An empty
                // source gives an empty root.
                if (i < _bodyDataSource.Count)
                {
                    i = i + 1;

                    long newPendingId = 0;
                    if (b.BodyPendingId == 0)
                    {
                        _pendingId = _pendingId + 1;
                        newPendingId = _pendingId;
                    }
                    else
                        newPendingId = b.BodyPendingId;

                    XElement xmlBody = new XElement("PendingData", new XAttribute("MenuItemId", _menuItemId),
                                                                       new XAttribute("TransId", _transId),
                                                                       new XAttribute("PendingId", newPendingId),
                                                                       new XAttribute("RNo", i),
                                                                       new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                                                       new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                                       new XAttribute("PendingBaseId", _headerData.Party.Id),
                                                                       new XAttribute("PendingItemId", b.Product.Id),
                                                                       new XAttribute("PendingValue", b.QtyInBase),
                                                                       new XAttribute("PendingToBranchId", _headerData.FromBranch.Id));
                    xmlResult.Add(xmlBody);
                }
            }
            return xmlResult;
        }
        /// <summary>
        /// Same walk, last-row skip and id reuse as GetPendingDataXElement, but PendingToBranchId
        /// is the header's ToBranch instead of FromBranch.
        /// </summary>
        public XElement GetPendingDataXElementForRSHO(LandevelEnums.PendingType pendingType)
        {
            XElement xmlResult = new XElement("Pending");
            int i = 0;
            foreach (PurchaseVouchersBodyData b in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count - 1)
                {
                    i = i + 1;

                    long newPendingId = 0;
                    if (b.BodyPendingId == 0)
                    {
                        _pendingId = _pendingId + 1;
                        newPendingId = _pendingId;
                    }
                    else
                        newPendingId = b.BodyPendingId;

                    // _headerData.ToBranch must be set, because its Id is read for every emitted
                    // row.
                    XElement xmlBody = new XElement("PendingData", new XAttribute("MenuItemId", _menuItemId),
                                                                       new XAttribute("TransId", _transId),
                                                                       new XAttribute("PendingId", newPendingId),
                                                                       new XAttribute("RNo", i),
                                                                       new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                                                       new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                                       new XAttribute("PendingBaseId", _headerData.Party.Id),
                                                                       new XAttribute("PendingItemId", b.Product.Id),
                                                                       new XAttribute("PendingValue", b.QtyInBase),
                                                                       new XAttribute("PendingToBranchId", _headerData.ToBranch.Id));
                    xmlResult.Add(xmlBody);
                }
            }
            return xmlResult;
        }
        /// <summary>
        /// Collects set-off rows from two sources into one PendingSetoff element: body rows that
        /// settle an existing pending id, then bill adjustments. Every body row is examined,
        /// including the last.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            XElement xmlResult = new XElement("PendingSetoff");
            int i = 0;
            foreach (PurchaseVouchersBodyData b in _bodyDataSource)
            {
                // Only rows linked to an earlier pending entry (PendingId > 0) and carrying a
                // positive base quantity settle anything. Rows with zero or negative quantity are
                // skipped.
                if (b.PendingId > 0 && b.QtyInBase > 0)
                {
                    i = i + 1;

                    // RNo is the body row's own RNo, so the row numbers match the voucher lines
                    // even when some lines are filtered out.
                    XElement xmlBody = new XElement("PendingSetoffData", new XAttribute("PendingId", b.PendingId),
                                                                         new XAttribute("MenuItemId", _menuItemId),
                                                                         new XAttribute("TransId", _transId),
                                                                         new XAttribute("RNo", b.RNo),
                                                                         new XAttribute("PendingSetoffValue", b.QtyInBase));
                    xmlResult.Add(xmlBody);

                }
            }
            //Bills Adjustment
            i = 0;
            // The counter was reset just above, so adjustment rows are numbered from 1 on their
            // own. Their RNo values can therefore equal those of the body rows before them in the
            // same element.
            foreach (BillsAdjustmentsData b in _billsAdjustmentsDataSource)
            {
                // Only positive adjustments are set off. Zero or negative entries produce no row,
                // and they do not advance the numbering.
                if (b.Adjustments > 0)
                {
                    i = i + 1;

                    XElement xmlBody = new XElement("PendingSetoffData", new XAttribute("PendingId", b.PendingId),
                                                                         new XAttribute("MenuItemId", _menuItemId),
                                                                         new XAttribute("TransId", _transId),
                                                                         new XAttribute("RNo", i),
                                                                         new XAttribute("PendingSetoffValue", b.Adjustments));
                    xmlResult.Add(xmlBody);
                }
            }


            return xmlResult;
        }
        /// <summary>
        /// Same two passes and filters as GetPendingSetoffDataXElement. The difference is that body
        /// rows here are numbered by the counter instead of by their own RNo.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForPurchaseReturns()
        {
            XElement xmlResult = new XElement("PendingSetoff");
            int i = 0;
            foreach (PurchaseVouchersBodyData b in _bodyDataSource)
            {
                if (b.PendingId > 0 && b.QtyInBase > 0)
                {
                    // The counter is raised only for rows that pass the filter. If only body rows
                    // 2 and 5 qualify, they are emitted as RNo 1 and 2.
                    i = i + 1;

                    XElement xmlBody = new XElement("PendingSetoffData", new XAttribute("PendingId", b.PendingId),
                                                                         new XAttribute("MenuItemId", _menuItemId),
                                                                         new XAttribute("TransId", _transId),
                                                                         new XAttribute("RNo", i),
                                                                         new XAttribute("PendingSetoffValue", b.QtyInBase));
                    xmlResult.Add(xmlBody);

                }
            }
            //Bills Adjustment
            i = 0;
            // The counter restarts at 1 for adjustments, as in GetPendingSetoffDataXElement, so
            // the two groups can share RNo values.
            foreach (BillsAdjustmentsData b in _billsAdjustmentsDataSource)
            {
                // Only positive adjustments produce a PendingSetoffData row, which carries the
                // adjustment's PendingId and amount.
                if (b.Adjustments > 0)
                {
                    i = i + 1;

                    XElement xmlBody = new XElement("PendingSetoffData", new XAttribute("PendingId", b.PendingId),
                                                                         new XAttribute("MenuItemId", _menuItemId),
                                                                         new XAttribute("TransId", _transId),
                                                                         new XAttribute("RNo", i),
                                                                         new XAttribute("PendingSetoffValue", b.Adjustments));
                    xmlResult.Add(xmlBody);
                }
            }


            return xmlResult;
        }
        
    }
}
