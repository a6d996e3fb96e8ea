/*
 * Builds the XML fragments that record pending balances and pending set-offs for a production
 * sales transaction, from the view model's header, footer, body, charges and deductions, and bill
 * adjustment data. Each builder returns its root element ("Pending" or "PendingSetoff") even when
 * no row qualifies, so callers get an empty element rather than null. The builders that mint new
 * ids increment the shared _pendingId counter, so the order in which they are called decides which
 * ids each row receives. Balance builders emit at most one row; the body-based builders emit one
 * row per qualifying body line.
 */
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.FusilEnums;

namespace PrivoLia.ProductionModels
{
    public partial class ProductionSalesViewModel
    {
        /// <summary>
        /// Emits at most one row for the footer balance, and none when the party's master record is
        /// a cash or bank account. A positive balance selects PENDING_BALANCE_CREDIT and a negative
        /// one PENDING_BALANCE_DEBIT, and the value is stored as a magnitude. For example, a
        /// Balance of -250 gives a debit row with PendingValue 250, and a Balance of 0 returns the
        /// empty root.
        /// </summary>
        public XElement GetPendingBalanceDataXElement()
        {
            XElement PendingRootElement = new XElement("Pending");
            // The party's master type id decides whether a pending balance applies, so this lookup
            // runs before the balance is examined.
            PrivoLia.CommonMstData pb = lh.GetMasterDataFromDataBaseUsingMstId(_headerData.Party.Id.ToString());
            if (!pb.TypeId.Equals(Convert.ToInt32(MstTypeId.CASH_ACCOUNT)) && !pb.TypeId.Equals(Convert.ToInt32(MstTypeId.BANK_ACCOUNT)))
            {
                if (_footerData.Balance != 0)
                {
                    int pendingTpeId = 0;
                    if (_footerData.Balance > 0)
                    {
                        pendingTpeId = Convert.ToInt32(PendingType.PENDING_BALANCE_CREDIT);
                    }
                    else
                    {
                        pendingTpeId = Convert.ToInt32(PendingType.PENDING_BALANCE_DEBIT);
                    }
                    // The counter is advanced before use and stays advanced after the call, so
                    // this row takes the next id after any row created earlier on this view model.
                    _pendingId++;
                    // RNo is fixed at 1 and PendingItemId at 0 because the row stands for the
                    // whole balance rather than for a product line.
                    XElement PendingDataElement = new XElement("PendingData",
                                   new XAttribute("MenuItemId", _menuItemId),
                                   new XAttribute("TransId", _transId),
                                   new XAttribute("PendingId", _pendingId),
                                   new XAttribute("RNo", 1),
                                   new XAttribute("PendingTypeId", pendingTpeId),
                                   new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                   new XAttribute("PendingBaseId", _headerData.Party.Id),
                                   new XAttribute("PendingItemId", 0),
                                   new XAttribute("PendingValue", Math.Abs(_footerData.Balance)),
                                   new XAttribute("PendingToBranchId", 0));
                    PendingRootElement.Add(PendingDataElement);
                }
            }
            return PendingRootElement;
        }

        /// <summary>
        /// Applies only to FC-form transactions and uses the footer BillValue as it is, without
        /// Math.Abs. A positive value selects PENDING_FORM_CREDIT. For a negative value the type id
        /// keeps its initial 0 and the signed value is written.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForForms()
        {
            XElement PendingRootElement = new XElement("Pending");
            if (_headerData.FCForm)
            {
                if (_footerData.BillValue != 0)
                {
                    int pendingTpeId = 0;
                    if (_footerData.BillValue > 0)
                    {
                        pendingTpeId = Convert.ToInt32(PendingType.PENDING_FORM_CREDIT);
                    }
                    _pendingId++;
                    XElement PendingDataElement = new XElement("PendingData",
                                   new XAttribute("MenuItemId", _menuItemId),
                                   new XAttribute("TransId", _transId),
                                   new XAttribute("PendingId", _pendingId),
                                   new XAttribute("RNo", 1),
                                   new XAttribute("PendingTypeId", pendingTpeId),
                                   new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                   new XAttribute("PendingBaseId", _headerData.Party.Id),
                                   new XAttribute("PendingItemId", 0),
                                   new XAttribute("PendingValue", _footerData.BillValue),
                                   new XAttribute("PendingToBranchId", 0));
                    PendingRootElement.Add(PendingDataElement);
                }
            }
            return PendingRootElement;
        }

        /// <summary>
        /// Builds the form pending row for one group of body lines that share the first line's
        /// RefBillNo, so filterList must hold at least one element. The amount is the sum of Net,
        /// plus charges, minus deductions, rounded to a whole number. For example, Net totals of
        /// 1000.40 with charges of 50 and deductions of 20 give 1030.40, which rounds to 1030. The
        /// party comes from the first body line, not from the header.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForForms(List<ProductionSalesBodyData> filterList)
        {
            XElement PendingRootElement = new XElement("Pending");
            if (_headerData.FCForm)
            {
                //Charges & Deductions
                decimal chargeSum = 0; decimal deductionSum = 0;
                // Only charge and deduction rows for the same reference bill, and with a real
                // account (id above 0), contribute to the sums.
                var chargesDeductionData = _chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList();
                if (chargesDeductionData != null)
                {
                    if (chargesDeductionData.Count > 0)
                    {
                        chargeSum = chargesDeductionData.Sum(x => x.Charges);
                        deductionSum = chargesDeductionData.Sum(x => x.Deductions);
                    }
                }
                decimal balance = 0;
                balance = filterList.Sum(x => x.Net) + chargeSum - deductionSum;
                // AwayFromZero rounds 12.5 to 13 and -12.5 to -13. Any result between -0.5 and
                // 0.5, exclusive, becomes 0 and produces no row.
                decimal pending = decimal.Round(balance, 0, MidpointRounding.AwayFromZero);

                if (pending != 0)
                {
                    int pendingTpeId = 0;
                    // As in the parameterless overload, a negative rounded amount leaves the type
                    // id at 0 and keeps its sign in PendingValue.
                    if (pending > 0)
                    {
                        pendingTpeId = Convert.ToInt32(PendingType.PENDING_FORM_CREDIT);
                    }
                    _pendingId++;
                    XElement PendingDataElement = new XElement("PendingData",
                                   new XAttribute("MenuItemId", _menuItemId),
                                   new XAttribute("TransId", _transId),
                                   new XAttribute("PendingId", _pendingId),
                                   new XAttribute("RNo", 1),
                                   new XAttribute("PendingTypeId", pendingTpeId),
                                   new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                   new XAttribute("PendingBaseId", filterList[0].Party.Id),
                                   new XAttribute("PendingItemId", 0),
                                   new XAttribute("PendingValue", pending),
                                   new XAttribute("PendingToBranchId", 0));
                    PendingRootElement.Add(PendingDataElement);
                }
            }
            return PendingRootElement;
        }

        /// <summary>
        /// Mirrors the sales balance builder with the directions swapped. A positive balance here
        /// selects PENDING_BALANCE_DEBIT and a negative one PENDING_BALANCE_CREDIT. For example, a
        /// Balance of 400 gives a debit row with PendingValue 400. Cash and bank parties are
        /// skipped in the same way.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForSalesReturns()
        {
            XElement PendingRootElement = new XElement("Pending");
            PrivoLia.CommonMstData pb = lh.GetMasterDataFromDataBaseUsingMstId(_headerData.Party.Id.ToString());
            if (!pb.TypeId.Equals(Convert.ToInt32(MstTypeId.CASH_ACCOUNT)) && !pb.TypeId.Equals(Convert.ToInt32(MstTypeId.BANK_ACCOUNT)))
            {
                if (_footerData.Balance != 0)
                {
                    int pendingTpeId = 0;
                    if (_footerData.Balance > 0)
                    {
                        pendingTpeId = Convert.ToInt32(PendingType.PENDING_BALANCE_DEBIT);
                    }
                    else
                    {
                        pendingTpeId = Convert.ToInt32(PendingType.PENDING_BALANCE_CREDIT);
                    }
                    _pendingId++;
                    XElement PendingDataElement = new XElement("PendingData",
                                   new XAttribute("MenuItemId", _menuItemId),
                                   new XAttribute("TransId", _transId),
                                   new XAttribute("PendingId", _pendingId),
                                   new XAttribute("RNo", 1),
                                   new XAttribute("PendingTypeId", pendingTpeId),
                                   new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                   new XAttribute("PendingBaseId", _headerData.Party.Id),
                                   new XAttribute("PendingItemId", 0),
                                   new XAttribute("PendingValue", Math.Abs(_footerData.Balance)),
                                   new XAttribute("PendingToBranchId", 0));
                    PendingRootElement.Add(PendingDataElement);
                }
            }
            return PendingRootElement;
        }

        /// <summary>
        /// Emits one row per body line, with the product id as the item and the quantity in base
        /// units as the value. Every row gets a fresh id from _pendingId. The pending type comes
        /// from the LandevelEnums enum and is written as its integer value.
        /// </summary>
        public XElement GetPendingDataXElement(TalleTor.LandevelEnums.PendingType pendingType)
        {
            XElement PendingRootElement = new XElement("Pending");
            int rNo = 0;
            foreach (var item in _bodyDataSource)
            {
                if (rNo < (_bodyDataSource.Count - 1))
                {
                    rNo++;
                    _pendingId++;
                    XElement PendingDataElement = new XElement("PendingData",
                                   new XAttribute("MenuItemId", _menuItemId),
                                   new XAttribute("TransId", _transId),
                                   new XAttribute("PendingId", _pendingId),
                                   new XAttribute("RNo", rNo),
                                   new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                   new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                   new XAttribute("PendingBaseId", _headerData.Party.Id),
                                   new XAttribute("PendingItemId", item.Product.Id),
                                   new XAttribute("PendingValue", item.QtyInBase),
                                   new XAttribute("PendingToBranchId", 0));
                    PendingRootElement.Add(PendingDataElement);
                }
            }
            return PendingRootElement;
        }

        /// <summary>
        /// Follows the same rules as GetPendingDataXElement, including skipping the last body line.
        /// The difference is that a line already linked to an SI pending record reuses that id
        /// instead of minting one. For example, lines with SIPendingId 0, 17 and 0, followed by a
        /// trailing line, produce ids _pendingId+1, 17 and _pendingId+2.
        /// </summary>
        public XElement GetPendingDataXElementBySIPendingData(TalleTor.LandevelEnums.PendingType pendingType)
        {
            XElement PendingRootElement = new XElement("Pending");
            int rNo = 0;
            foreach (var item in _bodyDataSource)
            {
                if (rNo < (_bodyDataSource.Count - 1))
                {
                    rNo++;
                    //Reference to SI Pending Id
                    if (item.SIPendingId > 0)
                    {
                        // The counter is not advanced on this branch, so reused ids leave no gaps
                        // in the ids minted for the other lines.
                        XElement PendingDataElement = new XElement("PendingData",
                                       new XAttribute("MenuItemId", _menuItemId),
                                       new XAttribute("TransId", _transId),
                                       new XAttribute("PendingId", item.SIPendingId),
                                       new XAttribute("RNo", rNo),
                                       new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                       new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                       new XAttribute("PendingBaseId", _headerData.Party.Id),
                                       new XAttribute("PendingItemId", item.Product.Id),
                                       new XAttribute("PendingValue", item.QtyInBase),
                                       new XAttribute("PendingToBranchId", 0));
                        PendingRootElement.Add(PendingDataElement);
                    }
                    else
                    {
                        _pendingId++;
                        XElement PendingDataElement = new XElement("PendingData",
                                       new XAttribute("MenuItemId", _menuItemId),
                                       new XAttribute("TransId", _transId),
                                       new XAttribute("PendingId", _pendingId),
                                       new XAttribute("RNo", rNo),
                                       new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                       new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                       new XAttribute("PendingBaseId", _headerData.Party.Id),
                                       new XAttribute("PendingItemId", item.Product.Id),
                                       new XAttribute("PendingValue", item.QtyInBase),
                                       new XAttribute("PendingToBranchId", 0));
                        PendingRootElement.Add(PendingDataElement);
                    }
                }
            }
            return PendingRootElement;
        }

        /// <summary>
        /// Produces set-off rows against pending ids that already exist and never touches
        /// _pendingId. The first pass covers body lines that carry a PendingId and a positive base
        /// quantity. This pass includes the last body line, unlike the pending builders. The second
        /// pass covers bill adjustments with a positive amount.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            XElement PendingSetoffRootElement = new XElement("PendingSetoff");
            int i = 0;
            foreach (var data in _bodyDataSource)
            {
                // Lines with no PendingId, or with a zero or negative quantity, have nothing to
                // set off and are left out.
                if (data.PendingId > 0 && data.QtyInBase > 0)
                {
                    i++;
                    XElement PendingSetoffDataElement = new XElement("PendingSetoffData",
                                           new XAttribute("PendingId", data.PendingId),
                                           new XAttribute("MenuItemId", _menuItemId),
                                           new XAttribute("TransId", _transId),
                                           new XAttribute("RNo", i),
                                           new XAttribute("PendingSetoffValue", data.QtyInBase));
                    PendingSetoffRootElement.Add(PendingSetoffDataElement);
                }
            }
            // RNo restarts at 1 for the adjustment rows, so it is unique only within each source,
            // not across the whole PendingSetoff element.
            i = 0;
            foreach (var data in _billsAdjustmentsDataSource)
            {
                // Only the adjustment amount is checked here, so an adjustment row is emitted with
                // whatever PendingId it carries.
                if (data.Adjustments > 0)
                {
                    i++;
                    XElement PendingSetoffDataElement = new XElement("PendingSetoffData",
                                           new XAttribute("PendingId", data.PendingId),
                                           new XAttribute("MenuItemId", _menuItemId),
                                           new XAttribute("TransId", _transId),
                                           new XAttribute("RNo", i),
                                           new XAttribute("PendingSetoffValue", data.Adjustments));
                    PendingSetoffRootElement.Add(PendingSetoffDataElement);
                }
            }
            return PendingSetoffRootElement;
        }
    }
}
